using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	/// <summary>
	/// A small borderless window under the search box that shows the part of the screen read by OCR.
	/// </summary>
	public class SelectImageView : Form
	{
		private const int MAX_WIDTH = 300;
		private const int MAX_HEIGHT = 100;
		public PictureBox pictureBox;

		public SelectImageView()
		{
			pictureBox = new PictureBox();
			pictureBox.Dock = DockStyle.Fill;
			pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			this.Controls.Add(pictureBox);
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "選択画像";
		}

		/// <summary>
		/// Shows the image shrunk (never enlarged) to fit MAX_WIDTH x MAX_HEIGHT, keeping its shape.
		/// For example, 600x100 gives 300x50.
		/// </summary>
		public void ReSize(Image image)
		{
			double scale = Math.Min(1.0, Math.Min((double)MAX_WIDTH / image.Width, (double)MAX_HEIGHT / image.Height));
			this.ClientSize = new Size(Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
			pictureBox.Image = image;
		}

		/// <summary>
		/// pictureBox is cleared once the window is gone, which is how callers know to make a new one.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			pictureBox = null;
		}
	}
}
