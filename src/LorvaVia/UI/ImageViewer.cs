using System.Drawing;
using System.Windows.Forms;

namespace LorvaVia.UI
{
	public class ImageViewer : Control
	{
		public Image Image { get; set; }
		public object Render { get; set; }
		public object RenderingData { get; set; }
		public void Initialize(object renderingData, object render) { RenderingData = renderingData; Render = render; }
	}
}
