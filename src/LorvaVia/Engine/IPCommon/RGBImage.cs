namespace LorvaVia.Engine.IPCommon
{
	public class RGBImage : IImage
	{
		public void DoCommand(string name, object[] input, ref object[] output) { }
	}
}
