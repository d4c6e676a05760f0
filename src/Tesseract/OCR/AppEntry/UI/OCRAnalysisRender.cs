using System.Drawing;

namespace Tesseract.OCR.AppEntry.UI
{
	/// <summary>
	/// Draws the boxes of the recognised words held in the viewer's rendering data.
	/// </summary>
	public class OCRAnalysisRender
	{
		private LorvaVia.UI.ImageViewer m_Viewer;

		public OCRAnalysisRender(LorvaVia.UI.ImageViewer viewer)
		{
			m_Viewer = viewer;
		}

		public void Draw(Graphics g)
		{
			OCRRenderingData data = m_Viewer.RenderingData;
			if (data == null || data.WordList == null)
			{
				return;
			}
			using (Pen p = new Pen(Color.Red, 1))
			{
				foreach (tesseract.Word word in data.WordList)
				{
					g.DrawRectangle(p, word.Left, word.Top, word.Right - word.Left, word.Bottom - word.Top);
				}
			}
		}
	}
}
