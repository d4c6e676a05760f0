namespace Tesseract.OCR.AppEntry.UI
{
	public class OCRAnalysisRender
	{
		public OCRAnalysisRender(LorvaVia.UI.ImageViewer viewer) { }
	}
}
