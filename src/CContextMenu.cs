/*
 * Builds the right-click menu for the body pane, wiring copy, select-all and print to the browser
 * wrapper and the bookmark entry to the main menu. The search submenu's entries all share one
 * click handler. It reads the command string each entry carries in its Tag and passes it to
 * WebBrowserCommand.
 */
using System;
using System.Windows.Forms;

using DorvoTor.CS.Properties;

namespace DorvoTor.CS
{
	/// <summary>
	/// 表示部(本文ページ)のコンテキストメニュー
	/// </summary>
	public class CContextMenu
	{
		private Main	m_Main;

		public ContextMenuStrip init_Data( Main Main_Form )
		{
			m_Main	= Main_Form;

			ContextMenuStrip	Menu	= new ContextMenuStrip();

			Menu.Items.Add( Resources.STR_MENU_COPY, null, Copy_Clicked );
			Menu.Items.Add( Resources.STR_MENU_SELECTALL, null, SelectAll_Clicked );
			Menu.Items.Add( Resources.STR_MENU_SEPA );

			//選択語で検索(一致モードごと)
			ToolStripMenuItem	Search	= new ToolStripMenuItem( Resources.STR_MENU_SELECTIONSEARCH );
			AddSearchItem( Search, Resources.STR_MENU_AI, "SelectionSearchAI" );
			AddSearchItem( Search, Resources.STR_MENU_PERFECT, "SelectionSearchPerfect" );
			AddSearchItem( Search, Resources.STR_MENU_PREFIX, "SelectionSearchPrefix" );
			AddSearchItem( Search, Resources.STR_MENU_SUFFIX, "SelectionSearchSuffix" );
			AddSearchItem( Search, Resources.STR_MENU_FTS, "SelectionSearchText" );
			// The flag is read once while the menu is built, so the extra search entry appears
			// only if it was already set at that time.
			if( m_Main.m_fHasMedKatsuyo )
			{
				AddSearchItem( Search, "用例/例文検索(&E)", "SelectionSearchExlp" );
			}
			Menu.Items.Add( Search );
			Menu.Items.Add( Resources.STR_MENU_SEPA );

			Menu.Items.Add( Resources.STR_MENU_ADDBOOKMARK, null, AddBookMark_Clicked );
			Menu.Items.Add( Resources.STR_MENU_SEPA );
			Menu.Items.Add( Resources.STR_MENU_PRINT, null, Print_Clicked );

			return Menu;
		}

		private void AddSearchItem( ToolStripMenuItem Parent, string strText, string strCmd )
		{
			// The Tag string is passed unchanged to WebBrowserCommand when this entry is clicked.
			ToolStripItem	Item	= Parent.DropDownItems.Add( strText, null, SelectionSearch_Clicked );
			Item.Tag	= strCmd;
		}

		private void Copy_Clicked( object sender, EventArgs e )
		{
			m_Main.m_CWebBrowser.WebBrowserCommand( "Copy" );
		}

		private void SelectAll_Clicked( object sender, EventArgs e )
		{
			m_Main.m_CWebBrowser.WebBrowserCommand( "SelectAll" );
		}

		private void SelectionSearch_Clicked( object sender, EventArgs e )
		{
			// The sender is the clicked entry, and its Tag, set in AddSearchItem, names the
			// command; for example, the exact-match entry sends "SelectionSearchPerfect".
			m_Main.m_CWebBrowser.WebBrowserCommand( (string)( (ToolStripItem)sender ).Tag );
		}

		private void AddBookMark_Clicked( object sender, EventArgs e )
		{
			m_Main.m_CMenu.AddBookMark();
		}

		private void Print_Clicked( object sender, EventArgs e )
		{
			m_Main.m_CWebBrowser.WebBrowserCommand( "Print" );
		}
	}
}
