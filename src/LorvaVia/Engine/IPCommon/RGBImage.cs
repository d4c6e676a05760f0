using System;
using System.Drawing;

namespace LorvaVia.Engine.IPCommon
{
	/// <summary>
	/// A colour image held as a bitmap.
	/// </summary>
	public class RGBImage : IImage
	{
		private Bitmap m_Bitmap = null;

		/// <summary>
		/// Load: input[0] is the file path. ToImage: output[0] gets a copy the caller owns.
		/// </summary>
		public void DoCommand(string name, object[] input, ref object[] output)
		{
			switch (name)
			{
				case SupportedImageActions.Load:
					// Copied so the file is not kept open.
					using (Image image = Image.FromFile((string)input[0]))
					{
						m_Bitmap = new Bitmap(image);
					}
					break;
				case SupportedImageActions.ToImage:
					output = new object[] { new Bitmap(m_Bitmap) };
					break;
				default:
					throw new NotSupportedException(name);
			}
		}
	}
}
