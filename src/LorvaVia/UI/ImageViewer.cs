using System.Drawing;
using System.Windows.Forms;
using Tesseract.OCR.AppEntry.UI;

namespace LorvaVia.UI
{
	/// <summary>
	/// Shows an image at its own size (the control takes the image's size) with the render's
	/// marks drawn over it.
	/// </summary>
	public class ImageViewer : Control
	{
		private Image m_Image = null;

		public OCRAnalysisRender Render { get; set; }

		public OCRRenderingData RenderingData { get; set; }

		public ImageViewer()
		{
			this.DoubleBuffered = true;
		}

		public Image Image
		{
			get { return m_Image; }
			set
			{
				m_Image = value;
				if (m_Image != null)
				{
					this.Size = m_Image.Size;
				}
				this.Invalidate();
			}
		}

		public void Initialize(OCRRenderingData renderingData, OCRAnalysisRender render)
		{
			this.RenderingData = renderingData;
			this.Render = render;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_Image != null)
			{
				e.Graphics.DrawImage(m_Image, 0, 0, m_Image.Width, m_Image.Height);
			}
			if (this.Render != null)
			{
				this.Render.Draw(e.Graphics);
			}
		}
	}
}
