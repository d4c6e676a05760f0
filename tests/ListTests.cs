/*
 * Checks the history, result and bookmark lists, the Edit menu acting on the search box,
 * incremental search, index font size and recent files. Each test starts the program, works on its
 * single window through handlers and fields, and calls App.Pump so queued UI work runs before
 * lists are read. Some tests restart with App.Start(false), after which stored bookmarks and files
 * must still be there.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DorvoTor.CS;
using Xunit;

namespace DorvoTor.Tests
{
	public class ListTests
	{
		[Fact]
		public void HistoryListsSearchesNewestFirstAndIsCleared()
		{
			App.Start();
			Main main = App.Windows().Single();
			App.Search(main, "alpha");
			App.Search(main, "beta");
			main.m_Tab.SelectedTab = main.m_TabPage_History;
			// The list is read only after pumping, so any work queued by selecting the tab has run
			// first.
			App.Pump();
			ListView list = main.m_CHistory.m_ListView;
			Assert.Equal(2, list.Items.Count);
			// "beta" was searched last, so it is row 0.
			Assert.StartsWith("beta", list.Items[0].Text);
			// Selecting the older row puts its word back into the search box and returns to tab 0.
			list.Items[1].Selected = true;
			App.Pump();
			Assert.Equal("alpha", main.m_CTextBox.m_Textbox.Text);
			Assert.Equal(0, main.m_Tab.SelectedIndex);
			App.Invoke(main.m_CMenu, "ToolsDeleteHistory_Clicked", null, EventArgs.Empty);
			Assert.Empty(list.Items);
			App.CloseAll();
		}

		[Fact]
		public void ResultListFillsAndChoosingRowOpensEntry()
		{
			App.Start();
			Main main = App.Windows().Single();
			ListView list = main.m_CSearchList.m_ListView;
			App.Search(main, "heart");
			// The row count must equal the SDK's hit count for this window's form ID, with the
			// rows in SDK order.
			Assert.Equal(main.m_SDK.RSDicSDKDLL_GetListNum(main.m_nFormID), (uint)list.Items.Count);
			Assert.Equal(SearchTests.Titles(main), list.Items.Cast<ListViewItem>().Select(i => i.Text));
			Assert.True(list.Items[0].Selected);
			list.Items.Cast<ListViewItem>().First(i => i.Text == "heart failure").Selected = true;
			App.Pump();
			Assert.Equal("heart failure", main.m_CWebBrowser.m_TabPage_DataArr[0].Text.Trim());
			Assert.Equal(main.GetDicName(5251072), main.m_CStatusBar.m_StatusBar.Text);
			App.Search(main, "zzzz");
			// With no hits, one placeholder row holding the not-found message is left.
			Assert.Equal(new[] { "該当する単語が見つかりませんでした" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
			App.CloseAll();
		}

		[Fact]
		public void BookmarksAreAddedListedOpenedDeletedAndKept()
		{
			App.Start();
			Main main = App.Windows().Single();
			App.Search(main, "tachycardia");
			main.m_CMenu.AddBookMark();
			App.CloseAll();
			// The bookmark added before closing must still be listed after this restart.
			App.Start(false);
			main = App.Windows().Single();
			// Opening a different entry first makes the later row selection prove that the
			// bookmark reopens tachycardia.
			App.Search(main, "anemia");
			main.m_Tab.SelectedTab = main.m_TabPage_BookMark;
			App.Pump();
			ListView list = main.m_CBookMark.m_ListView;
			Assert.StartsWith("tachycardia", list.Items.Cast<ListViewItem>().Single().Text);
			list.Items[0].Selected = true;
			App.Pump();
			Assert.Equal("tachycardia", main.m_CWebBrowser.m_TabPage_DataArr[0].Text.Trim());
			// The reopened tab holds dictionary 5251072, key 7.
			Assert.Equal(new[] { "5251072", "7" }, new[] { main.m_DataTabItems[0].m_DictionaryID, main.m_DataTabItems[0].m_KeyID });
			main.m_CMenu.BookmarkDelete_Clicked(null, EventArgs.Empty);
			Assert.Empty(list.Items);
			// The open bookmark tab (index 3 beside the contents tab) shows a new one at once.
			main.m_CWebBrowser.m_WebBrowserArr[0].ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text.StartsWith("ブックマークに追加")).PerformClick();
			Assert.Single(list.Items);
			// ViewBookMark toggles the tab: the first call removes it and the second brings it
			// back.
			main.m_CMenu.ViewBookMark_Clicked(null, EventArgs.Empty);
			Assert.DoesNotContain(main.m_TabPage_BookMark, main.m_Tab.TabPages.Cast<TabPage>());
			main.m_CMenu.ViewBookMark_Clicked(null, EventArgs.Empty);
			Assert.Contains(main.m_TabPage_BookMark, main.m_Tab.TabPages.Cast<TabPage>());
			App.CloseAll();
		}

		[Fact]
		public void EditMenuCutPasteUndoAndClearActOnSearchBox()
		{
			App.Start();
			Main main = App.Windows().Single();
			TextBox box = main.m_CTextBox.m_Textbox;
			box.Text = "blood";
			box.SelectAll();
			App.Invoke(main.m_CMenu, "EditCut_Clicked", null, EventArgs.Empty);
			Assert.Equal("", box.Text);
			App.Invoke(main.m_CMenu, "EditPaste_Clicked", null, EventArgs.Empty);
			// Two pastes of the cut "blood" give "bloodblood", and Undo takes back only the last
			// paste.
			App.Invoke(main.m_CMenu, "EditPaste_Clicked", null, EventArgs.Empty);
			Assert.Equal("bloodblood", box.Text);
			App.Invoke(main.m_CMenu, "EditUndo_Clicked", null, EventArgs.Empty);
			Assert.Equal("blood", box.Text);
			App.Invoke(main.m_CMenu, "EditClear_Clicked", null, EventArgs.Empty);
			Assert.Equal("", box.Text);
			App.CloseAll();
		}

		[Fact]
		public void IncrementalSearchRunsOnlyWhenSwitchedOn()
		{
			App.Start();
			Main main = App.Windows().Single();
			main.m_CTextBox.m_Textbox.Text = "gamma";
			// With incremental search off, a timer tick after typing records no history.
			App.Invoke(main, "MainTimer_Tick", null, EventArgs.Empty);
			Assert.Equal(0, main.m_db.GetItemCount(Main.DB_SEARCH_HISTORY));
			// The last search-menu item named OPTION switches incremental search on.
			MenuItem item = App.Field<MenuItem[]>(main.m_CMenu, "m_MenuSearchArr").Last(m => m.Name == "OPTION");
			item.PerformClick();
			Assert.True(item.Checked);
			App.Invoke(main, "MainTimer_Tick", null, EventArgs.Empty);
			// Now the same tick runs a search, giving one history row, and clears m_fTextChanged.
			Assert.Equal(1, main.m_db.GetItemCount(Main.DB_SEARCH_HISTORY));
			Assert.False(main.m_fTextChanged);
			App.CloseAll();
		}

		[Fact]
		public void IndexSizeChangesAllListsAndStopsAtLimits()
		{
			App.Start();
			Main main = App.Windows().Single();
			// Item 0 enlarges, item 1 shrinks and item 2 resets. Example: the default 3 becomes 4,
			// thirty shrinks stop at 0, and a reset gives 3 with the first font size back.
			MenuItem[] items = main.m_CMenu.m_MenuView_IndexSizeArr;
			float size = main.m_CSearchList.m_ListView.Font.Size;
			items[0].PerformClick();
			Assert.Equal(4, main.m_nIndexFontSize);
			Assert.True(main.m_CHistory.m_ListView.Font.Size > size);
			// All three lists share one font.
			Assert.Equal(main.m_CSearchList.m_ListView.Font, main.m_CBookMark.m_ListView.Font);
			for (int i = 0; i < 30; i++)
			{
				items[1].PerformClick();
			}
			Assert.Equal(0, main.m_nIndexFontSize);
			items[2].PerformClick();
			Assert.Equal(3, main.m_nIndexFontSize);
			Assert.Equal(size, main.m_CBookMark.m_ListView.Font.Size);
			App.CloseAll();
		}

		[Fact]
		public void BrowsedFileIsRecordedAndHandedToShell()
		{
			App.Start();
			Main main = App.Windows().Single();
			string file = System.IO.Path.Combine(Environment.CurrentDirectory, "Dictionary", "Example.pdf");
			App.When(f =>
			{
				// The Open dialog's empty combo box receives the full path before Open is pressed.
				f.Controls.OfType<ComboBox>().Single(c => c.Text == "").Text = file;
				f.Controls.OfType<Button>().Single(c => c.Text == "Open").PerformClick();
			});
			// Mono's shell can't open a document: the start fails after the file is recorded.
			Exception e = Record.Exception(() => main.m_CToolBar.DropDownFileOpen_Click(null, EventArgs.Empty));
			Assert.IsType<System.ComponentModel.Win32Exception>(e);
			// The first column of the history row is skipped, and the rest must be the full path
			// and then the file name.
			Assert.Equal(new[] { file, "Example.pdf" }, main.m_db.Select_Item(Main.DB_FILE_HISTORY).Single().Skip(1));
			App.CloseAll();
		}

		[Fact]
		public void RecentFilesMenuListsNewestNineAndSurvivesRestart()
		{
			App.Start();
			Main main = App.Windows().Single();
			// Eleven files are added, but the recent-files menu (File item 7) shows nine, newest
			// first, so "file10.txt" comes first.
			for (int i = 0; i < 11; i++)
			{
				main.m_db.ADDFileName("/tmp/file" + i + ".txt", "file" + i + ".txt");
			}
			App.CloseAll();
			App.Start(false);
			main = App.Windows().Single();
			main.m_CMenu.CFileMenu_Popup(null, EventArgs.Empty);
			Menu.MenuItemCollection recent = main.m_CMenu.m_MenuFileArr[7].MenuItems;
			Assert.Equal(9, recent.Count);
			Assert.Equal("file10.txt", recent[0].Text);
			App.CloseAll();

			// Disabled while the table is empty, enabled again as soon as a file is recorded.
			App.Start();
			main = App.Windows().Single();
			main.m_CMenu.CFileMenu_Popup(null, EventArgs.Empty);
			Assert.False(main.m_CMenu.m_MenuFileArr[7].Enabled);
			main.m_db.ADDFileName("/tmp/file.txt", "file.txt");
			main.m_CMenu.CFileMenu_Popup(null, EventArgs.Empty);
			Assert.True(main.m_CMenu.m_MenuFileArr[7].Enabled);
			App.CloseAll();
		}
	}
}
