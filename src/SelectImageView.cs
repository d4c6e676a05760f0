using System;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	public class SelectImageView : Form
	{
		public PictureBox pictureBox = new PictureBox();
		public void ReSize(System.Drawing.Image image) { }
	}
}
