/*
 * Builds the main window's menu bar for a dictionary viewer and handles its commands. InitMenu
 * takes the shared Main form, its database and its dictionary SDK wrapper, fills one MenuItem
 * array per top-level menu and attaches the result to the form. The dictionary menu is built
 * before the Search, View and Help menus because enumerating dictionaries sets the Main flags and
 * the PDF count those builders read. Click handlers mostly forward to Main, its web browser
 * wrapper, text box, list views and database tables. Popup handlers rebuild the recent-file list
 * and enable or disable items just before a menu opens. Search mode and dictionary choice are kept
 * as radio-style checks that the handlers keep in step with Main's fields and the SDK's match
 * mode.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime;

using DorvoTor.CS.Properties;
using RSDicSDKWrap;


namespace DorvoTor.CS
{
	/// <summary>
	/// Nearly all handlers act through the Main form stored by InitMenu, so InitMenu must run
	/// before any menu event fires. The arrays below keep references to the built items so that
	/// handlers and popups can change their Checked and Enabled states later.
	/// </summary>
	public class CMenu
	{
		/// <summary>
		/// One recent-file entry as GetFileItem reads it from the sdcs_file_history table: column 0
		/// is parsed into nIndex, column 1 goes to strFilePath and column 2 to strFileName.
		/// </summary>
		public class CFileList
		{
			public string	strFileName;
			public string	strFilePath;
			public int		nIndex;
		}

		//メニューを格納する配列
	
		/* ファイルメニュー */
		private const int	m_nFileMaxNum = 10;	//ファイルメニューの数

		/// <summary>
		/// References copied from the Main form in InitMenu; m_db is taken from Main again before
		/// the search history is cleared.
		/// </summary>
		public Main							m_Main;
		public DB							m_db;
		public CWebBrowser					m_CWebBrowser;
		/// <summary>
		/// SDK wrapper from Main, used to enumerate dictionaries and to receive match-mode changes.
		/// </summary>
		private CSDKWrap					SDK;
	
		/// <summary>
		/// Filled only by GetFileItem; the recent-files submenu is rebuilt straight from the
		/// database by FileFileCleate, not from this array.
		/// </summary>
		private CFileList[]					m_CFileList;

		/// <summary>
		/// Dictionary menu items laid out by SetDicMenu: slot 0 is the all-dictionaries item and
		/// slot 1 a separator, followed by the dictionaries. One more separator slot is added when
		/// grouped and ungrouped dictionaries are both present.
		/// </summary>
		private MenuItem[]					m_DicItemArray;
		/// <summary>
		/// Dictionary count from the SDK, or zero when Main is not activated; it bounds every loop
		/// over Main's m_DicList.
		/// </summary>
		public uint					m_nObjectNum;

		/// <summary>
		/// Search menu items: 12 long when m_fHasMedKatsuyo is set and 11 otherwise. The difference
		/// shifts the two OPTION items down by one index.
		/// </summary>
		private MenuItem[]					m_MenuSearchArr;
		
		/// <summary>
		/// File menu items; slot 7 is the recent-files parent whose children FileFileCleate
		/// rebuilds.
		/// </summary>
		public MenuItem[]					m_MenuFileArr;
		private MenuItem[]					m_MenuEditArr;
		
		/// <summary>
		/// About items under View, one for each dictionary with a PDF file; the array is sized by
		/// m_nPDFNum.
		/// </summary>
		private MenuItem[]					m_MenuViewContentsArray;
		/// <summary>
		/// Zoom, shrink and reset items for content and index text. The size handlers find the
		/// clicked item's position in these arrays to choose the action, so the order must stay
		/// zoom, shrink, reset.
		/// </summary>
		public MenuItem[]					m_MenuView_DataSizeArr;
		public MenuItem[]					m_MenuView_IndexSizeArr;

		private MenuItem[]					m_MenuBookmarkArr;

		/// <summary>
		/// Children of the recent-files submenu, replaced each time the File menu opens.
		/// </summary>
		private MenuItem[]					m_MenuFile_FileArr;
		
		private MenuItem[]					m_MenuViewArr;

		private MenuItem[]					m_MenuToolsArr;
		
		private MenuItem[]					m_MenuHelpArr;

		/// <summary>
		/// Function-key shortcuts: F2 goes to the all-dictionaries item and F3 through F12 go to
		/// the first ten dictionaries in SDK order, because dictionary i takes entry i+1.
		/// </summary>
		private Shortcut[]		m_StrShoutCutArr = {
																Shortcut.F2,
																Shortcut.F3,
																Shortcut.F4,
																Shortcut.F5,
																Shortcut.F6,
																Shortcut.F7,
																Shortcut.F8,
																Shortcut.F9,
																Shortcut.F10,
																Shortcut.F11,
																Shortcut.F12		
														};	
		/// <summary>
		/// Menu bar built by InitMenu and assigned to Main.Menu.
		/// </summary>
		private MainMenu				m_MenuMain = new MainMenu();
		/// <summary>
		/// Count of dictionaries found with a PDF file during SetDicMenu. It sizes
		/// m_MenuViewContentsArray, so it must be final before SetViewMenu runs.
		/// </summary>
		private int						m_nPDFNum;


		////////////////////////////////////////////////////////////////////////////////
		// メニューの初期化
		////////////////////////////////////////////////////////////////////////////////		
		public void InitMenu(Main Main_Form)
		{
			// Shared objects are copied from Main first because every Set*Menu call below uses
			// them.
			m_Main			= Main_Form;
			m_db			= m_Main.m_db;
			m_CWebBrowser	= m_Main.m_CWebBrowser;
			 SDK			= m_Main.m_SDK;
			//メニューの割り当て
			SetFileMenu();
			// Each array is built just before it is added. The Add order fixes the top-level
			// positions: 0 File, 1 Edit, 2 Dictionary, 3 Search, 4 Bookmark, 5 View, 6 Tool, 7
			// Help.
			m_MenuMain.MenuItems.Add( Resources.STR_MENU_FILE, m_MenuFileArr );
			SetEditMenu();
			m_MenuMain.MenuItems.Add( Resources.STR_MENU_EDIT, m_MenuEditArr );
			// SetDicMenu must run before SetSearchMenu, SetViewMenu and SetHelpMenu. It sets
			// Main's m_fHasMedKatsuyo and m_fHasStedman6 flags, fills m_DicList and counts
			// m_nPDFNum, and those builders read all of them.
			SetDicMenu();
			m_MenuMain.MenuItems.Add( Resources.STR_MENU_DIC, m_DicItemArray );
			SetSearchMenu();
			m_MenuMain.MenuItems.Add( Resources.STR_MENU_SEARCH, m_MenuSearchArr);
			SetBookmarkMenu();
			m_MenuMain.MenuItems.Add( Resources.STR_MENU_BOOKMARK, m_MenuBookmarkArr);
			SetViewMenu();
			m_MenuMain.MenuItems.Add( Resources.STR_MENU_VIEW, m_MenuViewArr);
			SetToolMenu();
			m_MenuMain.MenuItems.Add( Resources.STR_MENU_TOOL, m_MenuToolsArr);
			SetHelpMenu();
			m_MenuMain.MenuItems.Add( Resources.STR_MENU_HELP, m_MenuHelpArr );
			// Indices 0, 1 and 4 are File, Edit and Bookmark because of the Add order above;
			// reordering the Add calls would attach these refresh handlers to the wrong menus.
			m_MenuMain.MenuItems[0].Popup += new EventHandler( CFileMenu_Popup );
			m_MenuMain.MenuItems[1].Popup += new EventHandler( CEditMenu_Popup );
			m_MenuMain.MenuItems[4].Popup += new EventHandler( BookmarkMenu_Popup );

			// Assigning the finished MainMenu makes it the form's menu bar.
			m_Main.Menu = m_MenuMain;

			ReSetEditMenu( 0 );
		}

		////////////////////////////////////////////////////////////////////////////////
		// Fileメニュー
		////////////////////////////////////////////////////////////////////////////////
		public void GetFileItem()
		{
			string[][]	database;
			int			num;

			// Rows come back as string arrays, read here as column 0 ID, column 1 path and column
			// 2 display name.
			database	= m_Main.m_db.Select_Item( "sdcs_file_history" );

			// The count is read separately from the rows, and the loop indexes database[i] up to
			// num-1 on the assumption that the two agree.
			num		= m_Main.m_db.GetItemCount( "sdcs_file_history" );
	
			this.m_CFileList	= new CFileList[num];

			for( uint i = 0; i < num; i++ )
			{
				this.m_CFileList[i]				= new CFileList();
				this.m_CFileList[i].strFileName	= database[i][2];
				this.m_CFileList[i].strFilePath	= database[i][1];
				// int.Parse throws FormatException if column 0 is not an integer string.
				this.m_CFileList[i].nIndex		= int.Parse( database[i][0] );
			}
		}
		/// <summary>
		/// Handles a click on a recent-file item. FileFileCleate stored the row's column 0 value in
		/// the item's Name, so the table is read again and the column 1 path of each row whose
		/// column 0 equals that Name is started as a new process.
		/// </summary>
		public void FileFile_Clicked( object s, EventArgs e )
		{
			MenuItem		mi	= (MenuItem)s;
			string			tagName				= mi.Name;
			int				num;
			string[][]		database;
			string			FilePath;
			Process			pr;
	
			num		= m_Main.m_db.GetItemCount( "sdcs_file_history" );

			database	= m_Main.m_db.Select_Item( "sdcs_file_history" );
	
			for( uint i = 0; i < num; i++ )
			{
				// Compares strings, not numbers; if several rows share the value, each of them is
				// started.
				if( tagName == database[i][0] )
				{
					FilePath	= database[i][1];
		            
					pr	= new Process();
		            
					pr.StartInfo.FileName = FilePath;
					pr.Start();            
				}
			
			}
		}
		/*-------------その他------------*/

		public void FileFileCleate()
		{
			//すでにあるのでクリアする
			m_MenuFileArr[7].MenuItems.Clear();

			//各メニューの作成
			uint	num;
			
			// Rebuilds the submenu from the current table on every popup, after the Clear above,
			// so entries added since the last popup appear.
			num		= (uint)m_Main.m_db.GetItemCount( "sdcs_file_history" );
			
			m_MenuFile_FileArr	= new MenuItem[num];
	
			if( num != 0 )
			{
				string[][]		database;
				database	= m_Main.m_db.Select_Item( "sdcs_file_history" );
				m_MenuFileArr[7].Enabled	= true;
				
				for( uint i = 0; i < num; i++ )
				{
					// Caps the submenu at nine entries: with 12 history rows, items are made for
					// rows 0 through 8 and the loop breaks when i reaches 9.
					if( i == 9 )
						break;
					m_MenuFile_FileArr[i]		= new MenuItem();
					m_MenuFile_FileArr[i].Text	= database[i][2];
					// Name carries the row's ID so that FileFile_Clicked can find the row again.
					m_MenuFile_FileArr[i].Name	= database[i][0];
					m_MenuFile_FileArr[i].Click	+= new EventHandler( FileFile_Clicked );
					m_MenuFileArr[7].MenuItems.Add( m_MenuFile_FileArr[i] );
				}
			}
			else
			{
				// With no history rows the parent item is disabled rather than showing an empty
				// submenu.
				m_MenuFileArr[7].Enabled	= false;
			}
		}
		
		/// <summary>
		/// Attached to the File menu's Popup, so the recent-files list is rebuilt each time File
		/// opens.
		/// </summary>
		public void CFileMenu_Popup( object sender, EventArgs e )
		{
			FileFileCleate();
		}

		////////////////////////////////////////////////////////////////////////////////
		//ファイルメニューの設定
		////////////////////////////////////////////////////////////////////////////////
		public void SetFileMenu()
		{
			//ファイルメニューの作成
			m_MenuFileArr		= new MenuItem[ (int)m_nFileMaxNum ];
			
			// Items are created in display order. Slot 7 has no handler and becomes the
			// recent-files parent, and slots 1, 4, 6 and 8 use the separator resource.
			m_MenuFileArr[0]	= new MenuItem( Resources.STR_MENU_NEWWINDOW, new EventHandler( FileNew_Clicked ), Shortcut.CtrlN );
			m_MenuFileArr[1]	= new MenuItem( Resources.STR_MENU_SEPA );
			m_MenuFileArr[2]	= new MenuItem( Resources.STR_MENU_PRINT, new EventHandler( FilePrint_Clicked ), Shortcut.CtrlP );
			m_MenuFileArr[3]	= new MenuItem( Resources.STR_MENU_PRINTPREVIEW, new EventHandler( FilePrintPreview_Clicked ) );
			m_MenuFileArr[4]	= new MenuItem( Resources.STR_MENU_SEPA );
			m_MenuFileArr[5]	= new MenuItem( Resources.STR_MENU_FILE_OCR, new EventHandler( OCR_Clicked ) );
			m_MenuFileArr[6]	= new MenuItem( Resources.STR_MENU_SEPA );
			m_MenuFileArr[7]	= new MenuItem( Resources.STR_MENU_FILEFILE );
			m_MenuFileArr[8]	= new MenuItem( Resources.STR_MENU_SEPA );
			m_MenuFileArr[9]	= new MenuItem( Resources.STR_MENU_EXIT, new EventHandler( FileExit_Clicked ) );
		}

		////////////////////////////////////////////////////////////////////////////////
		//編集メニューの設定
		////////////////////////////////////////////////////////////////////////////////
		public void SetEditMenu()
		{
			//編集メニューの作成
			m_MenuEditArr	= new MenuItem[ (int)m_nFileMaxNum ];

			// Uses the same count constant as the File menu because both have ten items. Slot 9 is
			// page find, which CEditMenu_Popup enables only while the browser has data.
			m_MenuEditArr[0]	= new MenuItem( Resources.STR_MENU_UNDO, new EventHandler( EditUndo_Clicked ), Shortcut.CtrlZ );
			m_MenuEditArr[1]	= new MenuItem( Resources.STR_MENU_SEPA );
			m_MenuEditArr[2]	= new MenuItem( Resources.STR_MENU_CUT, new EventHandler( EditCut_Clicked ), Shortcut.CtrlX );
			m_MenuEditArr[3]	= new MenuItem( Resources.STR_MENU_COPY, new EventHandler( EditCopy_Clicked ), Shortcut.CtrlC );
			m_MenuEditArr[4]	= new MenuItem( Resources.STR_MENU_PASTE, new EventHandler( EditPaste_Clicked ), Shortcut.CtrlV );
			m_MenuEditArr[5]	= new MenuItem( Resources.STR_MENU_CLEAR, new EventHandler( EditClear_Clicked ), Shortcut.CtrlDel );
			m_MenuEditArr[6]	= new MenuItem( Resources.STR_MENU_SEPA );
			m_MenuEditArr[7]	= new MenuItem( Resources.STR_MENU_SELECTALL, new EventHandler( EditSelectAll_Clicked ), Shortcut.CtrlA );
			m_MenuEditArr[8]	= new MenuItem( Resources.STR_MENU_SEPA );
			m_MenuEditArr[9]	= new MenuItem( Resources.STR_MENU_PAGESEARCH, new EventHandler( EditFind_Clicked ), Shortcut.CtrlF );
		}

		////////////////////////////////////////////////////////////////////////////////
		//Dicメニューの設定
		////////////////////////////////////////////////////////////////////////////////
		public void SetDicMenu()
		{
			bool	fFlag = false,fGroupFlag=false;
			string				strName;
			
			// Reads the dictionary and group counts from the SDK. When Main is not activated both
			// are forced to zero, which leaves only the all item and a separator.
			m_nObjectNum	= SDK.RSDicSDKDLL_GetObjectNum();
			
			uint	nGNum	= SDK.RSDicSDKDLL_CountDictionaryGroup();
					
			if( !m_Main.m_fActivation )
			{
				m_nObjectNum	= 0;
				nGNum	= 0;
			}

			// Grouping applies only when there is at least one group dictionary and at least one
			// dictionary after the group. With 5 dictionaries and nGNum 2 the flag is set, while
			// nGNum 0 or nGNum of 5 or more clears it.
			if( nGNum == 0 || nGNum >= m_nObjectNum )
			{
			    fGroupFlag=false;
			}
			else
			{
			    fGroupFlag=true;
			}

			// Main prepares m_DicList for m_nObjectNum entries before the loop writes
			// m_DicList[i].
			m_Main.DictionaryListCleate( m_nObjectNum );

			if( fGroupFlag )
			{
				// The extra slot holds the separator between grouped and ungrouped dictionaries.
				m_DicItemArray	= new MenuItem[ m_nObjectNum + 3 ];	//辞書数+"検索対象辞書［すべて］"+"シャドウ+"グループ表示辞書の挿入箇所
			}
			else
			{
				m_DicItemArray	= new MenuItem[ m_nObjectNum + 2 ];	//辞書数+"検索対象辞書［すべて］"+"シャドウ"
			}
		
			
			//①［すべて］
			m_DicItemArray[0]	= new MenuItem( Resources.STR_MENU_ALLDIC, new EventHandler( DicAll_Clicked ), m_StrShoutCutArr[0] );
			
			//②-1セパレーター
			m_DicItemArray[1]	= new MenuItem( Resources.STR_MENU_SEPA );

			// Counts ungrouped dictionaries to build access-key suffixes; it stays 0 when grouping
			// is off.
			int		nIndex = 0;
			
			for( uint i = 0; i < m_nObjectNum; i++ )
		    {
		        // When the loop reaches the first ungrouped dictionary, slot nGNum+2 gets a
		        // separator, which is why later dictionaries move up one slot.
		        if( i == nGNum )
                {
		            if( fGroupFlag == true )
                    {
		                m_DicItemArray[i+2] = new MenuItem(Resources.STR_MENU_SEPA);//グループ表示辞書とそれ以外の辞書双方を持つとき
                    }
                }
				
				// DictionaryItemCleate is called for each index before m_DicList[i] is written
				// below.
				m_Main.DictionaryItemCleate(i);

                RSDicSDKWrap.CobjectWrap	Object=new RSDicSDKWrap.CobjectWrap();
	
				// EnumObject fills Object for dictionary i in SDK order.
				SDK.RSDicSDKDLL_EnumObject( i, ref Object);

				// These two object IDs set the Main flags that choose the Search, View and Help
				// layouts and branch several handlers.
				if( Object.m_dwObjectID == 5262592u )
					m_Main.m_fHasMedKatsuyo		= true;
				else
				if( Object.m_dwObjectID == 5251072u )
					m_Main.m_fHasStedman6		= true;

				uint	nPos;
				// Worked layout with 5 dictionaries and nGNum 2: dictionaries 0 and 1 go to slots
				// 2 and 3, and slot 4 is the separator. Dictionaries 2, 3 and 4 go to slots 5, 6
				// and 7 with nIndex 1, 2 and 3.
				if( fGroupFlag == true && i >= nGNum )
                {
		            nPos = i + 3; //グループ表示辞書がある場合
		            nIndex++;
                }
                else
                {
		            nPos = i + 2;
                }

				// nIndex 1 to 8 give the suffixes (&1) to (&8), and 9 gives (&0). An nIndex of 0,
				// or of 10 and more, gives no suffix, so the tenth ungrouped dictionary has no
				// access key.
				if( nIndex == 9 )
					strName	= "(&0)";
				else
				if( nIndex < 9 && nIndex != 0 )
					strName	= string.Format( "(&{0:D})", nIndex );
				else
					strName	= "";

				m_DicItemArray[nPos] = new MenuItem(Object.m_wstrName + strName);
		
        		// The stored name includes the suffix, so it equals the menu text exactly;
        		// DicMenuState and OpenContents both find dictionaries by comparing against this
        		// text.
        		m_Main.m_DicList[i].strDicName		= (string)(Object.m_wstrName + strName);
	        	m_Main.m_DicList[i].nDicID			= Object.m_dwObjectID;
			    m_Main.m_DicList[i].nLangID			= Object.m_dwLangID;
            
     			m_DicItemArray[nPos].Click	+= new EventHandler( DicDic_Clicked );
     
				// Only ten dictionaries get shortcuts: i from 0 to 9 take entries 1 to 10, which
				// are F3 to F12.
				if( i + 1 < m_StrShoutCutArr.Length )
					m_DicItemArray[nPos].Shortcut	= m_StrShoutCutArr[i+1];
     
				//PDFファイル付きの辞書かチェックしてリストに入れとく
				if( m_Main.m_SDK.RSDicSDKDLL_HasPDFFile(Object.m_dwObjectID) == true )
				{
					// The file name is read from the SDK field right after HasPDFFile returns
					// true. A non-null strPDFFile is what SetViewMenu later tests for.
					m_Main.m_DicList[i].strPDFFile		= m_Main.m_SDK.m_strPDFFileName;
					m_nPDFNum++;
				}

				// The item whose ID matches Main's current dictionary ID gets the radio check; if
				// none matches, the all item is checked below.
				if( Object.m_dwObjectID == m_Main.m_nCurDicID )
				{
					m_DicItemArray[nPos].Checked = true;
					m_DicItemArray[nPos].RadioCheck = true;
					fFlag = true;
				}
			}

			if( fFlag == false )
			{
				m_DicItemArray[0].Checked = true;
				m_DicItemArray[0].RadioCheck = true;
			}
		}
		////////////////////////////////////////////////////////////////////////////////
		//Searchメニューの設定
		////////////////////////////////////////////////////////////////////////////////
		public void SetSearchMenu()
		{
			// The example-search item at slot 5 appears only when m_fHasMedKatsuyo is set, and it
			// pushes the separators and OPTION items one slot down. AddCheckToMenu indexes these
			// items by position, so both layouts must stay in step with it.
			if( m_Main.m_fHasMedKatsuyo )
			{
				m_MenuSearchArr		= new MenuItem[12];
			
				m_MenuSearchArr[0]	= new MenuItem( Resources.STR_MENU_AI, new EventHandler( SearchAI_Clicked), Shortcut.Alt1 );
				m_MenuSearchArr[1]	= new MenuItem( Resources.STR_MENU_PERFECT, new EventHandler( SearchPerfect_Clicked), Shortcut.Alt2  );
				m_MenuSearchArr[2]	= new MenuItem( Resources.STR_MENU_PREFIX, new EventHandler( SearchPrefix_Clicked), Shortcut.Alt3 );
				m_MenuSearchArr[3]	= new MenuItem( Resources.STR_MENU_SUFFIX, new EventHandler( SearchSuffix_Clicked), Shortcut.Alt4 );
				m_MenuSearchArr[4]	= new MenuItem( Resources.STR_MENU_FTS, new EventHandler( SearchText_Clicked), Shortcut.Alt5 );
				m_MenuSearchArr[5]	= new MenuItem( "用例/例文検索(&E)", new EventHandler( SearchExlp_Clicked), Shortcut.Alt6 );
				m_MenuSearchArr[6]	= new MenuItem( Resources.STR_MENU_SEPA );
				m_MenuSearchArr[7]	= new MenuItem( Resources.STR_MENU_IGNORE, new EventHandler( SearchIgnoreCase_Clicked), Shortcut.Alt9 );
				// The Name OPTION marks toggle items that SearchMenuState leaves alone when a
				// match-mode item is chosen.
				m_MenuSearchArr[7].Name	= "OPTION";
				m_MenuSearchArr[8]	= new MenuItem( Resources.STR_MENU_SEPA );
				m_MenuSearchArr[9]	= new MenuItem( Resources.STR_MENU_INCLEMENTAL, new EventHandler( SearchInclemental_Clicked) );
				m_MenuSearchArr[9].Name	= "OPTION";
				m_MenuSearchArr[10]	= new MenuItem( Resources.STR_MENU_SEPA );
				m_MenuSearchArr[11]	= new MenuItem( Resources.STR_MENU_DOSEARCH, new EventHandler( SearchSearch_Clicked), Shortcut.CtrlW );
			}
			else
			{
				m_MenuSearchArr		= new MenuItem[11];
				
				m_MenuSearchArr[0]	= new MenuItem( Resources.STR_MENU_AI, new EventHandler( SearchAI_Clicked), Shortcut.Alt1 );
				m_MenuSearchArr[1]	= new MenuItem( Resources.STR_MENU_PERFECT, new EventHandler( SearchPerfect_Clicked), Shortcut.Alt2  );
				m_MenuSearchArr[2]	= new MenuItem( Resources.STR_MENU_PREFIX, new EventHandler( SearchPrefix_Clicked), Shortcut.Alt3 );
				m_MenuSearchArr[3]	= new MenuItem( Resources.STR_MENU_SUFFIX, new EventHandler( SearchSuffix_Clicked), Shortcut.Alt4 );
				m_MenuSearchArr[4]	= new MenuItem( Resources.STR_MENU_FTS, new EventHandler( SearchText_Clicked), Shortcut.Alt5 );
				m_MenuSearchArr[5]	= new MenuItem( Resources.STR_MENU_SEPA );
				m_MenuSearchArr[6]	= new MenuItem( Resources.STR_MENU_IGNORE, new EventHandler( SearchIgnoreCase_Clicked), Shortcut.Alt9 );
				m_MenuSearchArr[6].Name	= "OPTION";
				m_MenuSearchArr[7]	= new MenuItem( Resources.STR_MENU_SEPA );
				m_MenuSearchArr[8]	= new MenuItem( Resources.STR_MENU_INCLEMENTAL, new EventHandler( SearchInclemental_Clicked) );
				m_MenuSearchArr[8].Name	= "OPTION";
				m_MenuSearchArr[9]	= new MenuItem( Resources.STR_MENU_SEPA );
				m_MenuSearchArr[10]	= new MenuItem( Resources.STR_MENU_DOSEARCH, new EventHandler( SearchSearch_Clicked), Shortcut.CtrlW );
			}

			// Once the array exists, this sets the initial checks and the SDK match mode from
			// Main's saved settings.
			AddCheckToMenu();
		}

		////////////////////////////////////////////////////////////////////////////////
		//Bookmarkメニューの設定
		////////////////////////////////////////////////////////////////////////////////
		public void SetBookmarkMenu()
		{
			// Slot 0 adds a bookmark and slot 1 deletes one; BookmarkMenu_Popup enables them by
			// these positions.
			m_MenuBookmarkArr		= new MenuItem[2];
			
			m_MenuBookmarkArr[0]	= new MenuItem( Resources.STR_MENU_ADD, new EventHandler( BookmarkAdd_Clicked) );
			m_MenuBookmarkArr[1]	= new MenuItem( Resources.STR_MENU_DELETE, new EventHandler( BookmarkDelete_Clicked) );
		}

		////////////////////////////////////////////////////////////////////////////////
		//Viewメニューの設定
		////////////////////////////////////////////////////////////////////////////////
		public void SetViewMenu()
		{
			// Both branches build the same first five items. Only when m_fHasStedman6 is set are a
			// separator and two extra PDF items added at slots 5 to 7.
			if( !m_Main.m_fHasStedman6 )
			{
				m_MenuViewArr		= new MenuItem[5];
		
				//インデックスサイズ取得
				m_MenuView_IndexSizeArr			= new MenuItem[3];
			
				m_MenuView_IndexSizeArr[0]		= new MenuItem( Resources.STR_MENU_VIEWZOOM, new EventHandler( ViewIndexSize_Clicked), Shortcut.CtrlShiftI );
				m_MenuView_IndexSizeArr[1]		= new MenuItem( Resources.STR_MENU_VIEWDOWN, new EventHandler( ViewIndexSize_Clicked), Shortcut.CtrlShiftD );
				m_MenuView_IndexSizeArr[2]		= new MenuItem( Resources.STR_MENU_VIEW_RESET, new EventHandler( ViewIndexSize_Clicked), Shortcut.CtrlShift0 );
			
				m_MenuViewArr[0]				= new MenuItem( Resources.STR_MENU_INDEXSIZE, m_MenuView_IndexSizeArr );		
				
				//内容サイズ取得
				m_MenuView_DataSizeArr		= new MenuItem[3];
			
				m_MenuView_DataSizeArr[0]	= new MenuItem( Resources.STR_MENU_VIEWZOOM, new EventHandler( ViewDataSize_Clicked), Shortcut.CtrlI );
				m_MenuView_DataSizeArr[1]	= new MenuItem( Resources.STR_MENU_VIEWDOWN, new EventHandler( ViewDataSize_Clicked), Shortcut.CtrlD );
				m_MenuView_DataSizeArr[2]	= new MenuItem( Resources.STR_MENU_VIEW_RESET, new EventHandler( ViewDataSize_Clicked), Shortcut.Ctrl0 );
			
				m_MenuViewArr[1]			= new MenuItem( Resources.STR_MENU_DATASIZE, m_MenuView_DataSizeArr  );

				m_MenuViewArr[2]			= new MenuItem( Resources.STR_MENU_VIEWIMAGE, new EventHandler( ViewImage_Clicked ) );
				m_MenuViewArr[2].Checked	= m_Main.m_fInlineImage;

				//辞書のこの辞書について
				m_MenuViewContentsArray	= new MenuItem[m_nPDFNum];
				// The array is sized by m_nPDFNum from SetDicMenu. nCount advances once for each
				// m_DicList entry, in dictionary order, whose strPDFFile was set there.
				int nCount = 0;
				for( uint i = 0; i < m_nObjectNum; i++ )
				{
					if( m_Main.m_DicList[i].strPDFFile != null )
					{
						//TESTして略語をはめる
						if( m_Main.m_DicList[i].strDicName == "【英→日】 医学英語活用辞典"  )
						{
							// Three exact dictionary names are shown without their bracketed
							// prefix. OpenContents puts the prefix back to find the entry, so
							// these strings must match the ones there.
							m_MenuViewContentsArray[nCount]	= new MenuItem( "医学英語活用辞典" );
						}
						else
						if( m_Main.m_DicList[i].strDicName == "【英→日】 ステッドマン医学略語辞典"  )
						{
							m_MenuViewContentsArray[nCount]	= new MenuItem( "ステッドマン医学略語辞典" );
						}
						else
						if( m_Main.m_DicList[i].strDicName == "【英→日】 ステッドマン医学大辞典　改訂第6版"  )
						{
							m_MenuViewContentsArray[nCount]	= new MenuItem( "ステッドマン医学大辞典　改訂第6版" );
						}
						else
						{
							m_MenuViewContentsArray[nCount]	= new MenuItem( m_Main.m_DicList[i].strDicName );
						}
						// All about items share one handler, which tells them apart by the clicked
						// sender.
						m_MenuViewContentsArray[nCount].Click		+= new EventHandler( DicContet_Clicked );
						nCount++;
					}
				}
				// The about submenu is built from the array even when it holds no items.
				m_MenuViewArr[3]		= new MenuItem( "この辞書について", m_MenuViewContentsArray );
			
				//ブックマーク
				m_MenuViewArr[4]		= new MenuItem( Resources.STR_MENU_VIEW_BOOKMARK, new EventHandler( ViewBookMark_Clicked ) );
				// Checked mirrors Main's bookmark flag; ViewBookMark_Clicked keeps the two in
				// step.
				m_MenuViewArr[4].Checked	= m_Main.m_fBookMark;
			}
			else
			{
				// Eight slots: the five common items, then a separator and two PDF items whose
				// handlers derive their paths from the PDF file of object ID 5251072.
				m_MenuViewArr		= new MenuItem[8];
		
				//インデックスサイズ取得
				m_MenuView_IndexSizeArr			= new MenuItem[3];
			
				m_MenuView_IndexSizeArr[0]		= new MenuItem( Resources.STR_MENU_VIEWZOOM, new EventHandler( ViewIndexSize_Clicked), Shortcut.CtrlShiftI );
				m_MenuView_IndexSizeArr[1]		= new MenuItem( Resources.STR_MENU_VIEWDOWN, new EventHandler( ViewIndexSize_Clicked), Shortcut.CtrlShiftD );
				m_MenuView_IndexSizeArr[2]		= new MenuItem( Resources.STR_MENU_VIEW_RESET, new EventHandler( ViewIndexSize_Clicked), Shortcut.CtrlShift0 );
			
				m_MenuViewArr[0]				= new MenuItem( Resources.STR_MENU_INDEXSIZE, m_MenuView_IndexSizeArr );		
				
				//内容サイズ取得
				m_MenuView_DataSizeArr		= new MenuItem[3];
			
				m_MenuView_DataSizeArr[0]	= new MenuItem( Resources.STR_MENU_VIEWZOOM, new EventHandler( ViewDataSize_Clicked), Shortcut.CtrlI );
				m_MenuView_DataSizeArr[1]	= new MenuItem( Resources.STR_MENU_VIEWDOWN, new EventHandler( ViewDataSize_Clicked), Shortcut.CtrlD );
				m_MenuView_DataSizeArr[2]	= new MenuItem( Resources.STR_MENU_VIEW_RESET, new EventHandler( ViewDataSize_Clicked), Shortcut.Ctrl0 );
			
				m_MenuViewArr[1]			= new MenuItem( Resources.STR_MENU_DATASIZE, m_MenuView_DataSizeArr  );

				m_MenuViewArr[2]			= new MenuItem( Resources.STR_MENU_VIEWIMAGE, new EventHandler( ViewImage_Clicked ) );
				m_MenuViewArr[2].Checked	= m_Main.m_fInlineImage;

				//辞書のこの辞書について
				m_MenuViewContentsArray	= new MenuItem[m_nPDFNum];
				int nCount = 0;
				for( uint i = 0; i < m_nObjectNum; i++ )
				{
					if( m_Main.m_DicList[i].strPDFFile != null )
					{
						//TESTして略語をはめる
						if( m_Main.m_DicList[i].strDicName == "【英→日】 医学英語活用辞典"  )
						{
							m_MenuViewContentsArray[nCount]	= new MenuItem( "医学英語活用辞典" );
						}
						else
						if( m_Main.m_DicList[i].strDicName == "【英→日】 ステッドマン医学略語辞典"  )
						{
							m_MenuViewContentsArray[nCount]	= new MenuItem( "ステッドマン医学略語辞典" );
						}
						else
						if( m_Main.m_DicList[i].strDicName == "【英→日】 ステッドマン医学大辞典　改訂第6版"  )
						{
							m_MenuViewContentsArray[nCount]	= new MenuItem( "ステッドマン医学大辞典　改訂第6版" );
						}
						else
						{
							m_MenuViewContentsArray[nCount]	= new MenuItem( m_Main.m_DicList[i].strDicName );
						}
						m_MenuViewContentsArray[nCount].Click		+= new EventHandler( DicContet_Clicked );
						nCount++;
					}
				}
				m_MenuViewArr[3]		= new MenuItem( "この辞書について", m_MenuViewContentsArray );
			
				//ブックマーク
				m_MenuViewArr[4]		= new MenuItem( Resources.STR_MENU_VIEW_BOOKMARK, new EventHandler( ViewBookMark_Clicked ) );
				m_MenuViewArr[4].Checked	= m_Main.m_fBookMark;

				//セパレータ
				m_MenuViewArr[5]		= new MenuItem( Resources.STR_MENU_SEPA );
				
				//ステッドマンカラー解剖図PDF
				m_MenuViewArr[6]		= new MenuItem( "カラー解剖図PDF", new EventHandler( View_anatomyPDF_Clicked ) );

				//ステッドマン巻末付録PDF
				m_MenuViewArr[7]		= new MenuItem( "巻末付録PDF", new EventHandler( View_appendixPDF_Clicked ) );
			}

		}


		////////////////////////////////////////////////////////////////////////////////
		//ツールメニューの設定
		////////////////////////////////////////////////////////////////////////////////
		public void SetToolMenu()
		{
			m_MenuToolsArr		= new MenuItem[2];
			
			m_MenuToolsArr[0]	= new MenuItem( Resources.STR_MENU_OPTION, new EventHandler( ToolsOption_Clicked ) );			
			m_MenuToolsArr[1]	= new MenuItem( Resources.STR_MENU_HISTRYCLEAR, new EventHandler( ToolsDeleteHistory_Clicked ) );			
		}


		////////////////////////////////////////////////////////////////////////////////
		//ヘルプメニューの設定
		////////////////////////////////////////////////////////////////////////////////
		public void SetHelpMenu()
		{
			// Without m_fHasMedKatsuyo the menu has six items, including the user-registration
			// item. With it the menu has five items and a different about caption.
			if( !m_Main.m_fHasMedKatsuyo )
			{
				m_MenuHelpArr		= new MenuItem[6];
			
				m_MenuHelpArr[0]	= new MenuItem( Resources.STR_MENU_HELPCONTENTS, new EventHandler( HelpContents_Clicked ) );
				m_MenuHelpArr[1]	= new MenuItem( Resources.STR_MENU_SEPA );
				m_MenuHelpArr[2]	= new MenuItem( Resources.STR_MENU_HELSUPPORT, new EventHandler( HelpSupport_Clicked ) );
				m_MenuHelpArr[3]	= new MenuItem( Resources.STR_MENU_HELUSER, new EventHandler( HelpUser_Clicked ) );
				m_MenuHelpArr[4]	= new MenuItem( Resources.STR_MENU_SEPA );
				m_MenuHelpArr[5]	= new MenuItem( Resources.STR_MENU_HELABOUT, new EventHandler( HelpAbout_Clicked ) );				
			}
			else
			{
				m_MenuHelpArr		= new MenuItem[5];
			
				m_MenuHelpArr[0]	= new MenuItem( Resources.STR_MENU_HELPCONTENTS, new EventHandler( HelpContents_Clicked ) );
				m_MenuHelpArr[1]	= new MenuItem( Resources.STR_MENU_SEPA );
				m_MenuHelpArr[2]	= new MenuItem( Resources.STR_MENU_HELSUPPORT, new EventHandler( HelpSupport_Clicked ) );
				m_MenuHelpArr[3]	= new MenuItem( Resources.STR_MENU_SEPA );
				m_MenuHelpArr[4]	= new MenuItem( "ステッドマンEXついて(&A)", new EventHandler( HelpAbout_Clicked ) );				
			}
		}

		/// <summary>
		/// All three index-size items share this handler; IndexSizeState picks the action from the
		/// sender's position.
		/// </summary>
		public void ViewIndexSize_Clicked( object sender, EventArgs e )
		{
			IndexSizeState( sender );
		}

		/// <summary>
		/// Runs as the Bookmark menu opens. Delete is enabled only while the selected tab is named
		/// BookmarkTab, and add only while the browser reports data.
		/// </summary>
		public void BookmarkMenu_Popup( object sender, EventArgs e )
		{
			TabPage		Page = new TabPage();
			Page	= m_Main.m_Tab.SelectedTab;
			if( Page.Name != "BookmarkTab" )
			{
				m_MenuBookmarkArr[1].Enabled	= false;				
			}
			else
			{
				m_MenuBookmarkArr[1].Enabled	= true;
			}
			
			if( !m_Main.m_CWebBrowser.HasData() )
			{
				m_MenuBookmarkArr[0].Enabled	= false;
			}
			else
			{
				m_MenuBookmarkArr[0].Enabled	= true;
			}
		}

		/// <summary>
		/// Runs each time Edit opens and enables page find only while the browser has data.
		/// </summary>
		public void CEditMenu_Popup( object sender, EventArgs e )
		{
			if( !m_Main.m_CWebBrowser.HasData() )
			{
				m_MenuEditArr[9].Enabled	= false;
			}
			else
			{
				m_MenuEditArr[9].Enabled	= true;
			}
		}

		/// <summary>
		/// Finds the sender's position in m_MenuView_IndexSizeArr: 0 zooms, 1 shrinks and anything
		/// else resets. It does nothing when m_nIndexFontSize is already 23 for zoom, 0 for shrink
		/// or 3 for reset. Otherwise it records the direction in Main.m_eIndexSizeType and calls
		/// ChangeFontSize on the search list, bookmark and history views.
		/// </summary>
		public void IndexSizeState( object sender )
		{
			int			num			= 0;
			
			foreach( MenuItem mi in m_MenuView_IndexSizeArr )
			{
				if( mi == (MenuItem)sender )
				{
					if( num == 0 )	//拡大
					{
						if( m_Main.m_nIndexFontSize == 23 )
							break;
						
						m_Main.m_eIndexSizeType		= Main.m_eIndexSizeChengeType.eIndexZoom;
						m_Main.m_CSearchList.ChangeFontSize();
						m_Main.m_CBookMark.ChangeFontSize();
						m_Main.m_CHistory.ChangeFontSize();
					}
					else
					if( num == 1 )	//縮小
					{
						if( m_Main.m_nIndexFontSize == 0 )
							break;

						m_Main.m_eIndexSizeType		= Main.m_eIndexSizeChengeType.eIndexReduction;
						m_Main.m_CSearchList.ChangeFontSize();
						m_Main.m_CBookMark.ChangeFontSize();
						m_Main.m_CHistory.ChangeFontSize();
					}
					else		//リセット
					{
						if( m_Main.m_nIndexFontSize == 3 )
							break;
						
						m_Main.m_eIndexSizeType		= Main.m_eIndexSizeChengeType.eIndexReset;
						m_Main.m_CSearchList.ChangeFontSize();
						m_Main.m_CBookMark.ChangeFontSize();
						m_Main.m_CHistory.ChangeFontSize();
					}
					
					// Leaves the loop after the matched item so that num stops counting.
					break;
				}
				num++;
			}
			
		}

		/// <summary>
		/// Adds or removes the bookmark tab page according to the flag before the flag is toggled,
		/// then mirrors the new flag in the View check.
		/// </summary>
		public void ViewBookMark_Clicked( object sender, EventArgs e )
		{
			if( m_Main.m_fBookMark )
			{				
				m_Main.m_Tab.Controls.Remove( m_Main.m_TabPage_BookMark );
			}
			else
			{				
				m_Main.m_Tab.Controls.Add( m_Main.m_TabPage_BookMark );
			}
			
			m_Main.m_fBookMark			= !m_Main.m_fBookMark;
			m_MenuViewArr[4].Checked	= m_Main.m_fBookMark;
		}

		public void ViewDataSize_Clicked( object sender, EventArgs e )
		{
			DataSizeState( sender );
		}

		/// <summary>
		/// Takes the PDF path for object ID 5251072 and replaces the literal main file name in it
		/// with anatomy.pdf, so the sibling file in the same directory is opened. If the literal is
		/// absent, the path is unchanged.
		/// </summary>
		public void View_anatomyPDF_Clicked( object sender, EventArgs e )
		{
			string	strFileName;
			strFileName = m_Main.GetPDFFileName( 5251072u );
			strFileName = strFileName.Replace( "Stedman6.pdf", "anatomy.pdf" );
			Process pr = new Process();          
		    pr.StartInfo.FileName = (string)strFileName;
		    pr.Start();            
		}

		/// <summary>
		/// Same derivation as the anatomy item, but the file name becomes appendix.pdf.
		/// </summary>
		public void View_appendixPDF_Clicked( object sender, EventArgs e )
		{
			string	strFileName;
			strFileName = m_Main.GetPDFFileName( 5251072u );
			strFileName = strFileName.Replace( "Stedman6.pdf", "appendix.pdf" );
			Process pr = new Process();          
			pr.StartInfo.FileName = (string)strFileName;
			pr.Start();            
		}

		/// <summary>
		/// Uses the same position-based dispatch as IndexSizeState, with m_nDataFontSize and the
		/// same limits of 23, 0 and 3, but only the web browser is asked to apply the change.
		/// </summary>
		public void DataSizeState( object sender )
		{
			int			num			= 0;
		
			foreach( MenuItem mi in m_MenuView_DataSizeArr )
			{
				if( mi == (MenuItem)sender )
				{
					if( num == 0 )	//拡大
					{
						if( m_Main.m_nDataFontSize == 23 )
							break;
						
						m_Main.m_eDataSizeType		= Main.m_eDataSizeChengeType.eDataZoom;
						m_Main.m_CWebBrowser.ChangeFontSize();
					}
					else
					if( num == 1 )	//縮小
					{
						if( m_Main.m_nDataFontSize == 0 )
							break;

						m_Main.m_eDataSizeType		= Main.m_eDataSizeChengeType.eDataReduction;
						m_Main.m_CWebBrowser.ChangeFontSize();
					}
					else		//リセット
					{
						if( m_Main.m_nDataFontSize == 3 )
							break;
						
						m_Main.m_eDataSizeType		= Main.m_eDataSizeChengeType.eDataReset;
						m_Main.m_CWebBrowser.ChangeFontSize();
					}
					
					break;
				}
				num++;
			}

		}

		public void ViewImage_Clicked( object sender, EventArgs e )
		{
			// The flag is flipped before ChangeInlineImege is called, and the View check at slot 2
			// mirrors the new value.
			m_Main.m_fInlineImage		= !m_Main.m_fInlineImage;
			m_MenuViewArr[2].Checked	= m_Main.m_fInlineImage;
			m_Main.m_CWebBrowser.ChangeInlineImege();
		}

		//以下ナビゲーションメニュー

		public void ViewMoveOld_Clicked( object sender, EventArgs e )
		{
		}

		public void ViewMoveNew_Clicked( object sender, EventArgs e )
		{
		}

		public void ViewMovePrev_Clicked( object sender, EventArgs e )
		{
		}

		public void ViewMoveNext_Clicked( object sender, EventArgs e )
		{
		}

		public void ViewMovePrevSection_Clicked( object sender, EventArgs e )
		{
		}

		public void ViewMoveNextSection_Clicked( object sender, EventArgs e )
		{
		}

		public void ViewMovePrevDic_Clicked( object sender, EventArgs e )
		{
		}

		public void ViewMoveNextDic_Clicked( object sender, EventArgs e )
		{
		}

		/// <summary>
		/// All about items route here; OpenContents identifies the dictionary from the sender.
		/// </summary>
		public void DicContet_Clicked( object sender, EventArgs e )
		{
			OpenContents( sender );
		}

		/// <summary>
		/// About items may show shortened names. The text is set back to the full dictionary name
		/// so that it equals an m_DicList strDicName, that entry's PDF file is started, and the
		/// short caption is then restored.
		/// </summary>
		public void OpenContents( object sender )
		{

			foreach( MenuItem mi in m_MenuViewContentsArray )
			{
				if( mi == (MenuItem)sender )
				{
					if( mi.Text == "医学英語活用辞典" )
					{
						mi.Text	= "【英→日】 医学英語活用辞典";
					}
					if( mi.Text == "ステッドマン医学大辞典　改訂第6版" )
					{
						mi.Text	= "【英→日】 ステッドマン医学大辞典　改訂第6版";
					}
					if( mi.Text == "ステッドマン医学略語辞典" )
					{
						mi.Text	= "【英→日】 ステッドマン医学略語辞典";
					}
					// Only the first m_nObjectNum entries are searched, and the first match wins;
					// if no name matches, nothing is started.
					for( uint i = 0; i < m_nObjectNum; i++ )
					{
						if( m_Main.m_DicList[i].strDicName == mi.Text  ) 
						{
							string	strFileName;
							strFileName = m_Main.m_DicList[i].strPDFFile;
							Process pr = new Process();          
				            pr.StartInfo.FileName = (string)strFileName;
				            pr.Start();            

							break;
						}
					}
					// Restores the short caption, so the menu looks the same after the click.
					if( mi.Text == "【英→日】 医学英語活用辞典"  )
					{
						 mi.Text = "医学英語活用辞典";
					}
					if( mi.Text == "【英→日】 ステッドマン医学大辞典　改訂第6版"  )
					{
						 mi.Text = "ステッドマン医学大辞典　改訂第6版";
					}
					if( mi.Text == "【英→日】 ステッドマン医学略語辞典"  )
					{
						 mi.Text = "ステッドマン医学略語辞典";;
					}
				}
			}

		}

		public void FileNew_Clicked( object sender, EventArgs e )
		{
			m_Main.NewWindow();
		}

		/// <summary>
		/// Print and print preview are sent to the browser wrapper as command names.
		/// </summary>
		private void FilePrint_Clicked( object sender, EventArgs e )
		{
			m_Main.m_CWebBrowser.WebBrowserCommand("Print");
		}

		private void FilePrintPreview_Clicked( object sender, EventArgs e )
		{
			m_Main.m_CWebBrowser.WebBrowserCommand("PrintPreview");
		}

		private void FileExit_Clicked( object sender, EventArgs e )
		{
			m_Main.Close();
		}
		
		private void OCR_Clicked( object sender, EventArgs e )
		{
			// Disposes the current OCR object and creates a new one, sets m_OCRFlag to 1, and
			// saves the form's window state in m_WindowState before minimizing the form.
			m_Main.m_OCR.Dispose();

			m_Main.m_OCR	= new OCR();

			m_Main.m_OCRFlag	= 1;
			
			m_Main.m_WindowState	= m_Main.WindowState;
			
			m_Main.WindowState		= FormWindowState.Minimized;
		}

		private void EditUndo_Clicked( object sender, EventArgs e )
		{
			m_Main.m_CTextBox.TextBox_Undo();
		}

		private void EditCut_Clicked( object sender, EventArgs e )
		{
			m_Main.m_CTextBox.TextBox_Cut();
		}

		/// <summary>
		/// Copy goes to the text box only when the text box has focus; otherwise the browser runs
		/// its Copy command. Select All follows the same rule.
		/// </summary>
		private void EditCopy_Clicked( object sender, EventArgs e )
		{
			if( m_Main.m_CTextBox.m_Textbox.Focused == true )
			{
				m_Main.m_CTextBox.TextBox_Copy();
			}
			else
			{
				m_Main.m_CWebBrowser.WebBrowserCommand("Copy");
			}
		}

		private void EditPaste_Clicked( object sender, EventArgs e )
		{
			m_Main.m_CTextBox.TextBox_Paste();
		}

		private void EditDelete_Clicked( object sender, EventArgs e )
		{
		}

		private void EditClear_Clicked( object sender, EventArgs e )
		{
			m_Main.m_CTextBox.m_Textbox.Clear();
		}

		private void EditSelectAll_Clicked( object sender, EventArgs e )
		{
			if( m_Main.m_CTextBox.m_Textbox.Focused == true )
			{
				m_Main.m_CTextBox.TextBox_SelectAll();
			}
			else
			{
				m_Main.m_CWebBrowser.WebBrowserCommand("SelectAll");
			}
		}

		private void EditFind_Clicked( object sender, EventArgs e )
		{
			m_Main.m_CWebBrowser.WebBrowserCommand("Find");
		}

		/// <summary>
		/// Setting the ID to 0 first means the all item ends with ID 0, because DicMenuState
		/// overwrites the ID only when the clicked text equals a dictionary name.
		/// </summary>
		private void DicAll_Clicked( object sender, EventArgs e )
		{
			m_Main.m_nCurDicID	= 0;
			DicMenuState( sender );
		}

		/// <summary>
		/// Clears Main's stored previous search word before the new selection is applied.
		/// </summary>
		private void DicDic_Clicked( object sender, EventArgs e )
		{
			m_Main.m_strOldSearchWord = "";
			DicMenuState( sender );
		}

		/// <summary>
		/// Gives the clicked item the radio check and clears it from every other item, separators
		/// included, then looks up the clicked text in m_DicList to set m_nCurDicID. The title is
		/// refreshed afterward, and so is the contents tab state when m_fHasMedKatsuyo is set.
		/// </summary>
		private void DicMenuState( object sender )
		{
			foreach( MenuItem mi in m_DicItemArray )
			{
				if( mi == (MenuItem)sender )
				{
					mi.Checked		= true;
					mi.RadioCheck	= true;
					uint	num;
					for( num = 0; num < m_nObjectNum; num++ )
					{
						if( m_Main.m_DicList[num].strDicName == mi.Text  ) 
						{
							m_Main.m_nCurDicID	= (int)( m_Main.m_DicList[num].nDicID );
							break;
						}
					}
				}
				else
				{
					mi.Checked		= false;
					mi.RadioCheck	= false;
				}
			}

			m_Main.SetTitle();
			if( m_Main.m_fHasMedKatsuyo )
			{
				m_Main.ContentsTabState();
			}
		}

		/// <summary>
		/// Each match-mode handler stores Main's numeric code (here 3, fuzzy), sends the matching
		/// SDK mode, moves the radio check and refreshes the title. AddCheckToMenu uses the same
		/// codes: 0 perfect, 1 prefix, 2 suffix, 3 fuzzy, 4 full text and 5 example.
		/// </summary>
		private void SearchAI_Clicked( object sender, EventArgs e )
		{
			m_Main.m_nMatchMode		= 3;
			
			//一致モード変更
			CeRSMatchMode		MatchMode = CeRSMatchMode.RS_DIC_PERFECT;
			MatchMode			= CeRSMatchMode.RS_DIC_FUZZY;
			SDK.RSDicSDKDLL_ChangeMatchMode( ref MatchMode );

			SearchMenuState( sender, false );
			m_Main.SetTitle();
		}

		private void SearchPerfect_Clicked( object sender, EventArgs e )
		{
			m_Main.m_nMatchMode		= 0;

			//一致モード変更
			CeRSMatchMode		MatchMode = CeRSMatchMode.RS_DIC_PERFECT;
			MatchMode			= CeRSMatchMode.RS_DIC_PERFECT;
			SDK.RSDicSDKDLL_ChangeMatchMode( ref MatchMode );

			SearchMenuState( sender, false );
			m_Main.SetTitle();
		}

		private void SearchPrefix_Clicked( object sender, EventArgs e )
		{
			m_Main.m_nMatchMode		= 1;
						
			//一致モード変更
			CeRSMatchMode		MatchMode = CeRSMatchMode.RS_DIC_PERFECT;
			MatchMode			= CeRSMatchMode.RS_DIC_PREFIX;
			SDK.RSDicSDKDLL_ChangeMatchMode( ref MatchMode );
			
			SearchMenuState( sender, false );
			m_Main.SetTitle();
		}

		private void SearchSuffix_Clicked( object sender, EventArgs e )
		{
			m_Main.m_nMatchMode		= 2;
			
			//一致モード変更
			CeRSMatchMode		MatchMode = CeRSMatchMode.RS_DIC_PERFECT;
			MatchMode			= CeRSMatchMode.RS_DIC_SUFFIX;
			SDK.RSDicSDKDLL_ChangeMatchMode( ref MatchMode  );
			
			SearchMenuState( sender , false);
			m_Main.SetTitle();
		}

		private void SearchText_Clicked( object sender, EventArgs e )
		{
			m_Main.m_nMatchMode		= 4;

			//一致モード変更
			CeRSMatchMode		MatchMode = CeRSMatchMode.RS_DIC_PERFECT;
			MatchMode			= CeRSMatchMode.RS_DIC_FTS;
			SDK.RSDicSDKDLL_ChangeMatchMode( ref MatchMode );
			
			SearchMenuState( sender, false );
			m_Main.SetTitle();
		}

		private void SearchExlp_Clicked( object sender, EventArgs e )
		{
			m_Main.m_nMatchMode		= 5;
			
			//一致モード変更
			CeRSMatchMode		MatchMode = CeRSMatchMode.RS_DIC_PERFECT;
			MatchMode			= CeRSMatchMode.EXAMPLE_DATA;
			SDK.RSDicSDKDLL_ChangeMatchMode( ref MatchMode  );
			
			SearchMenuState( sender , false);
			m_Main.SetTitle();
		}
		/// <summary>
		/// Restores the radio check and SDK match mode from m_Main.m_nMatchMode. A code outside 0
		/// to 5 leaves the SDK at perfect match with no mode item newly checked. Item 5 is cleared
		/// first because only code 5 checks it.
		/// </summary>
		public void AddCheckToMenu()
		{
			CeRSMatchMode		MatchMode = CeRSMatchMode.RS_DIC_PERFECT;
			m_MenuSearchArr[5].Checked		= false;
			m_MenuSearchArr[5].RadioCheck	= false;
			switch( m_Main.m_nMatchMode )
			{
				case 0:
					m_MenuSearchArr[1].Checked		= true;
					m_MenuSearchArr[1].RadioCheck	= true;
					m_MenuSearchArr[0].Checked		= false;
					m_MenuSearchArr[0].RadioCheck	= false;
					m_MenuSearchArr[2].Checked		= false;
					m_MenuSearchArr[2].RadioCheck	= false;
					m_MenuSearchArr[3].Checked		= false;
					m_MenuSearchArr[3].RadioCheck	= false;
					m_MenuSearchArr[4].Checked		= false;
					m_MenuSearchArr[4].RadioCheck	= false;
					MatchMode						= CeRSMatchMode.RS_DIC_PERFECT;
					break;
				case 1:		//前方一致
					m_MenuSearchArr[2].Checked		= true;
					m_MenuSearchArr[2].RadioCheck	= true;
					m_MenuSearchArr[0].Checked		= false;
					m_MenuSearchArr[0].RadioCheck	= false;
					m_MenuSearchArr[1].Checked		= false;
					m_MenuSearchArr[1].RadioCheck	= false;
					m_MenuSearchArr[3].Checked		= false;
					m_MenuSearchArr[3].RadioCheck	= false;
					m_MenuSearchArr[4].Checked		= false;
					m_MenuSearchArr[4].RadioCheck	= false;
					MatchMode						= CeRSMatchMode.RS_DIC_PREFIX;
					break;
				case 2:
					m_MenuSearchArr[3].Checked		= true;
					m_MenuSearchArr[3].RadioCheck	= true;
					m_MenuSearchArr[0].Checked		= false;
					m_MenuSearchArr[0].RadioCheck	= false;
					m_MenuSearchArr[2].Checked		= false;
					m_MenuSearchArr[2].RadioCheck	= false;
					m_MenuSearchArr[1].Checked		= false;
					m_MenuSearchArr[1].RadioCheck	= false;
					m_MenuSearchArr[4].Checked		= false;
					m_MenuSearchArr[4].RadioCheck	= false;
					MatchMode						= CeRSMatchMode.RS_DIC_SUFFIX;
					break;
				case 3:
					m_MenuSearchArr[0].Checked		= true;
					m_MenuSearchArr[0].RadioCheck	= true;
					m_MenuSearchArr[1].Checked		= false;
					m_MenuSearchArr[1].RadioCheck	= false;
					m_MenuSearchArr[2].Checked		= false;
					m_MenuSearchArr[2].RadioCheck	= false;
					m_MenuSearchArr[3].Checked		= false;
					m_MenuSearchArr[3].RadioCheck	= false;
					m_MenuSearchArr[4].Checked		= false;
					m_MenuSearchArr[4].RadioCheck	= false;
					MatchMode						= CeRSMatchMode.RS_DIC_FUZZY;
					break;
				case 4:
					m_MenuSearchArr[4].Checked		= true;
					m_MenuSearchArr[4].RadioCheck	= true;
					m_MenuSearchArr[0].Checked		= false;
					m_MenuSearchArr[0].RadioCheck	= false;
					m_MenuSearchArr[2].Checked		= false;
					m_MenuSearchArr[2].RadioCheck	= false;
					m_MenuSearchArr[3].Checked		= false;
					m_MenuSearchArr[3].RadioCheck	= false;
					m_MenuSearchArr[1].Checked		= false;
					m_MenuSearchArr[1].RadioCheck	= false;
					MatchMode						= CeRSMatchMode.RS_DIC_FTS;
					break;
				case 5:
					m_MenuSearchArr[5].Checked		= true;
					m_MenuSearchArr[5].RadioCheck	= true;
					m_MenuSearchArr[0].Checked		= false;
					m_MenuSearchArr[0].RadioCheck	= false;
					m_MenuSearchArr[2].Checked		= false;
					m_MenuSearchArr[2].RadioCheck	= false;
					m_MenuSearchArr[3].Checked		= false;
					m_MenuSearchArr[3].RadioCheck	= false;
					m_MenuSearchArr[1].Checked		= false;
					m_MenuSearchArr[1].RadioCheck	= false;
					m_MenuSearchArr[4].Checked		= false;
					m_MenuSearchArr[4].RadioCheck	= false;
					MatchMode						= CeRSMatchMode.EXAMPLE_DATA;
					break;
			}
			// The SDK is told the mode on every call, so the menu and the SDK agree after startup.
			SDK.RSDicSDKDLL_ChangeMatchMode( ref MatchMode );

			// The OPTION checks come from Main's flags; in the 12-item layout those items sit one
			// slot lower.
			if( m_Main.m_fHasMedKatsuyo )
			{
				m_MenuSearchArr[7].Checked	= m_Main.m_fIgnoreCase;
				m_MenuSearchArr[9].Checked	= m_Main.m_fIncremental;
			}
			else
			{
				m_MenuSearchArr[6].Checked	= m_Main.m_fIgnoreCase;
				m_MenuSearchArr[8].Checked	= m_Main.m_fIncremental;
			}
		}

		/// <summary>
		/// SearchMenuState toggles the item's check and the flag is toggled afterward. The two stay
		/// in step because AddCheckToMenu set the check from the flag.
		/// </summary>
		private void SearchIgnoreCase_Clicked( object sender, EventArgs e )
		{
			SearchMenuState( sender, true);
			m_Main.m_fIgnoreCase = !m_Main.m_fIgnoreCase;
		}

		private void SearchInclemental_Clicked( object sender, EventArgs e )
		{
			SearchMenuState( sender, true );
			m_Main.m_fIncremental = !m_Main.m_fIncremental;
		}

		/// <summary>
		/// When fSearchOption is true, the clicked item's check is toggled and the other items are
		/// left alone. When it is false, the clicked item gets a radio check and every item not
		/// named OPTION, separators and other modes included, is cleared.
		/// </summary>
		public void SearchMenuState( object sender, bool fSearchOption )
		{
			foreach( MenuItem mi in m_MenuSearchArr )
			{
				if( mi == (MenuItem)sender )
				{
					if( fSearchOption )
					{
						bool bFlag = mi.Checked;
						mi.Checked	= !bFlag;
					}
					else
					{
						mi.Checked		= true;
						mi.RadioCheck	= true;
					}
				}
				else
				{
					if( !fSearchOption && ( mi.Name != "OPTION" ) )
					{
						mi.Checked		= false;
						mi.RadioCheck	= false;
					}
				}
			}
		}

		/// <summary>
		/// Clears the stored previous word so that Main.Search runs with no remembered word.
		/// </summary>
		public void SearchSearch_Clicked( object sender, EventArgs e )
		{
			m_Main.m_strOldSearchWord = "";
			m_Main.Search();
		}

		/// <summary>
		/// Saves the active data tab as a bookmark row when its dictionary ID is not empty. The
		/// list is redrawn at once if the bookmark tab is showing; otherwise ShowFlag is set to 0
		/// on the bookmark view.
		/// </summary>
		public void AddBookMark()
		{
			int nTabNo = m_Main.m_CWebBrowser.GetCurTabId();

			if( m_Main.m_DataTabItems[nTabNo].m_DictionaryID != "" )
			{
				// The row columns are dictionary ID, key ID, sub key, data offset, view position,
				// title and the dictionary name looked up from the ID; int.Parse throws if the ID
				// is not numeric.
				string[] data = { 
									m_Main.m_DataTabItems[nTabNo].m_DictionaryID, 
									m_Main.m_DataTabItems[nTabNo].m_KeyID, 
									m_Main.m_DataTabItems[nTabNo].m_KeyIDSub, 
									m_Main.m_DataTabItems[nTabNo].m_DataOff.ToString(), 
									m_Main.m_DataTabItems[nTabNo].m_ViewPos.ToString(),
									m_Main.m_DataTabItems[nTabNo].m_Title,
									m_Main.GetDicName( (uint)( int.Parse( m_Main.m_DataTabItems[nTabNo].m_DictionaryID ) ) )
								};

				m_db.Insert_Item( "sdcs_favorite", data ); 
				
				string[][] database;
				database = m_db.Select_Item( "sdcs_favorite" ); 

				//もしブックマークが開いていたらもう一度ショー
				if( m_Main.m_Tab.SelectedTab == m_Main.m_TabPage_BookMark )
				{
					m_Main.m_CBookMark.SetListView();
				}
				else
				{
					m_Main.m_CBookMark.ShowFlag = 0;	//もう一度ショーしてほしいフラグ
				}
			}
		}

		public void BookmarkAdd_Clicked( object sender, EventArgs e )
		{
			AddBookMark();
		}

		/// <summary>
		/// Deletes the bookmark whose ID is column 0 of the row at clicked_cel in favorite_list,
		/// then redraws the list. The popup enables this item only while the bookmark tab is
		/// selected.
		/// </summary>
		public void BookmarkDelete_Clicked( object sender, EventArgs e )
		{
			int		nFavoriteID;

			nFavoriteID	= int.Parse( m_Main.m_CBookMark.favorite_list[m_Main.m_CBookMark.clicked_cel][0] );

			m_db.Delete_Item( "sdcs_favorite", nFavoriteID ); 
			
			m_Main.m_CBookMark.SetListView();
		}
		
		//ツールメニュー
		public void ToolsOption_Clicked( object sender, EventArgs e )
		{
			m_Main.m_COption.Open( m_Main );
		}

		public void ToolsDicMan_Clicked( object sender, EventArgs e )
		{
			m_Main.m_CDicManager.Open( m_Main );
		}

		/// <summary>
		/// Takes m_db from Main again, empties the sdcs_search_history table and redraws the
		/// history list.
		/// </summary>
		public void ToolsDeleteHistory_Clicked( object sender, EventArgs e )
		{
			m_db	= m_Main.m_db;
			
			m_db.Delete_All_Item( "sdcs_search_history" );

			m_Main.m_CHistory.SetListView();
		}

		
		//ヘルプメニュー
		public void HelpContents_Clicked( object sender, EventArgs e )
		{
			// Starts Main's help file path as a new process; the keyword handler below does the
			// same.
			Process pr	= new Process();
			pr.StartInfo.FileName	= m_Main.m_strHelpFile;
			pr.Start();
		}

		public void HelpKeyword_Clicked( object sender, EventArgs e )
		{
			Process pr	= new Process();
			pr.StartInfo.FileName	= m_Main.m_strHelpFile;
			pr.Start();
		}

		/// <summary>
		/// Opens one of two support pages, chosen by m_fHasMedKatsuyo.
		/// </summary>
		public void HelpSupport_Clicked( object sender, EventArgs e )
		{
			if( m_Main.m_fHasMedKatsuyo )
			{
				Process.Start( "http://www.bookpublisher.example/support_faq/index.php" );
			}
			else
			{
				Process.Start( "https://www.dicvendor.example/dic/support/support.php" );
			}
		}

		/// <summary>
		/// Passes the registration page to Process.Start.
		/// </summary>
		public void HelpUser_Clicked( object sender, EventArgs e )
		{
			//閲覧禁止を回避しブラウザで表示
			Process.Start( "https://www.dicvendor.example/registration/" );
		}

		/// <summary>
		/// Shows Main's about dialog modally.
		/// </summary>
		public void HelpAbout_Clicked( object sender, EventArgs e )
		{
			m_Main.m_CAbout.ShowDialog();
		}

		public void ReSetEditMenu( int state )
		{
			switch( state )
			{
				case 0:
					break;
			}
		}
	}
}
