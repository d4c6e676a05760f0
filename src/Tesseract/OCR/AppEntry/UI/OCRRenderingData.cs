using System.Collections.Generic;

namespace Tesseract.OCR.AppEntry.UI
{
	public class OCRRenderingData
	{
		public List<tesseract.Word> WordList;
		public tesseract.BlockList Blocks;
		public void ClearData() { WordList = null; Blocks = null; }
	}
}
