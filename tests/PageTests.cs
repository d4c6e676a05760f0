/*
 * Runs every page command and context-menu item after a search, checks that no dialog appears, and
 * then checks how the image toggle and the rebuilt context menu follow their flags.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DorvoTor.CS;
using Xunit;

namespace DorvoTor.Tests
{
	public class PageTests
	{
		[Fact]
		public void PageCommandsAndContextMenuWithoutLoadedPageDoNotThrow()
		{
			BrowserMain bm = App.Start();
			Main main = App.Window(bm);
			App.Search(main, "word");
			CWebBrowser wb = main.m_CWebBrowser;
			ContextMenuStrip cm = wb.m_WebBrowserArr[wb.GetCurTabId()].ContextMenuStrip;
			ToolStripMenuItem search = cm.Items.OfType<ToolStripMenuItem>().Single(i => i.DropDownItems.Count > 0);
			// The search submenu has six items when m_fHasMedKatsuyo is set and five otherwise.
			Assert.Equal(main.m_fHasMedKatsuyo ? 6 : 5, search.DropDownItems.Count);
			Form shown = null;
			// Any form that opens is recorded and closed, so shown staying null proves that no
			// dialog appeared.
			Timer t = App.When(f => { shown = f; f.Close(); });

			// Starting at 1, the flag must be 0 after all the items have been clicked.
			main.m_CBookMark.ShowFlag = 1;
			foreach (ToolStripItem i in cm.Items.Cast<ToolStripItem>().Concat(search.DropDownItems.Cast<ToolStripItem>()))
			{
				i.PerformClick();
			}
			Assert.Equal(0, main.m_CBookMark.ShowFlag);

			// Focus goes to the data tabs so the Edit and File commands act on the page rather
			// than the search box.
			wb.m_TabControl_Data.Focus();
			Assert.False(main.m_CTextBox.m_Textbox.Focused);
			foreach (string h in new[] { "EditCopy_Clicked", "EditSelectAll_Clicked", "EditFind_Clicked", "FilePrint_Clicked", "FilePrintPreview_Clicked" })
			{
				App.Invoke(main.m_CMenu, h, null, EventArgs.Empty);
			}
			foreach (MenuItem mi in main.m_CMenu.m_MenuView_DataSizeArr)
			{
				main.m_CMenu.ViewDataSize_Clicked(mi, EventArgs.Empty);
			}
			bool image = main.m_fInlineImage;
			main.m_CMenu.ViewImage_Clicked(null, EventArgs.Empty);
			Assert.Equal(!image, main.m_fInlineImage);
			Assert.Equal(!image, main.Menu.MenuItems[5].MenuItems[2].Checked);
			// DocumentCompleted is raised with null event arguments.
			App.Invoke(wb, "newBrowser_DocumentCompleted", wb.m_WebBrowserArr[0], null);
			App.Pump();
			t.Stop();
			Assert.Null(shown);

			// Flips the flag, rebuilds the menu with init_Data, checks that the item count
			// follows, and then restores the flag.
			main.m_fHasMedKatsuyo = !main.m_fHasMedKatsuyo;
			ToolStripMenuItem other = main.m_CContextMenu.init_Data(main).Items.OfType<ToolStripMenuItem>().Single(i => i.DropDownItems.Count > 0);
			Assert.Equal(main.m_fHasMedKatsuyo ? 6 : 5, other.DropDownItems.Count);
			main.m_fHasMedKatsuyo = !main.m_fHasMedKatsuyo;
			App.CloseAll();
		}
	}
}
