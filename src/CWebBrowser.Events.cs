using System;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	public partial class CWebBrowser
	{
		private void newBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) { }
	}
}
