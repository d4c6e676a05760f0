/*
 * An image runs a command by name, with object arrays in and out.
 */
namespace LorvaVia.Engine.IPCommon
{
	public interface IImage
	{
		void DoCommand(string name, object[] input, ref object[] output);
	}
}
