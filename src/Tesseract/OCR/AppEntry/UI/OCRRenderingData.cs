using System.Collections.Generic;

namespace Tesseract.OCR.AppEntry.UI
{
	/// <summary>
	/// The recognition results the viewer draws over the image.
	/// </summary>
	public class OCRRenderingData
	{
		public List<tesseract.Word> WordList = null;

		public tesseract.BlockList Blocks = null;

		public void ClearData()
		{
			WordList = null;
			Blocks = null;
		}
	}
}
