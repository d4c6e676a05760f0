/*
 * Main is one dictionary viewer window. It is created by BrowserMain and uses BrowserMain's SDK
 * wrapper. Main_Load builds the helper objects for menu, toolbar, text box, result list, history,
 * bookmarks, browser pane and status bar, and most of them get a reference back to this form and
 * read its public fields. A search goes from the text box into Search: it copies the option fields
 * into the SDK, runs a normal or AI search for the current dictionary and this form's m_nFormID,
 * fills the list with SetListItem, renders the first hit with ShowHTML(0), and writes the word to
 * the history table. The timer runs incremental search by calling Search only while m_fIncremental
 * and m_fTextChanged are both true. Example-sentence mode skips the SDK and queries m_example_db,
 * which Main_Load opens only when m_fHasMedKatsuyo is true.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using RSDicSDKWrap;

namespace DorvoTor.CS
{
	//============
	// データ操作
	//============


	/// <summary>
	/// ビュアー処理(タブ単位)
	/// </summary>
	public partial class Main : System.Windows.Forms.Form
	{

		#region public variable
		/// <summary>
		/// Opened by Init_DB in Main_Load; Search and ShowRSMouseData each add one row to the
		/// DB_SEARCH_HISTORY table through it.
		/// </summary>
		public DB m_db;//履歴テーブル情報用
		/// <summary>
		/// Created in Main_Load only when m_fHasMedKatsuyo is true; ExlpSearch and HasExlpData read
		/// example data from it.
		/// </summary>
		public ExampleDB m_example_db;//用例／用例検索テーブル情報用


		/// <summary>
		/// Table names passed as the first argument to m_db; this file writes only to
		/// DB_SEARCH_HISTORY.
		/// </summary>
		public const String DB_SEARCH_HISTORY = "sdcs_search_history";
		public const String DB_DETAIL_HISTORY = "sdcs_detail_history";
		public const String DB_FILE_HISTORY = "sdcs_file_history";
		public const String DB_FAVORITE = "sdcs_favorite";
		public const String OPEN_TYPE_NEW = "NEW";
		public const String OPEN_TYPE_LINK = "LINK";



		public CMenu m_CMenu;//メニュー情報
		public CBookMark m_CBookMark;//ブックマーク情報
		public CHistory m_CHistory;//履歴情報
		public COption m_COption;// オプション情報
		public CToolBar m_CToolBar;//ツールバー情報
		public CTextBox m_CTextBox;//検索バーに入力されているテキスト取得
		public CButton m_CButton;
		public CSearchList m_CSearchList;//検索一覧
		public CWebBrowser m_CWebBrowser;//表示部
		public CStatusBar m_CStatusBar;//下部ステータスバー
		public CDicManager m_CDicManager;
		public CContextMenu m_CContextMenu;//表示部コンテキストメニュー
		public SplitContainer m_splitContainer;
		public Point m_LocationLog;
		public Size m_SizeLog;
		/// <summary>
		/// Main_Load appends each of these to the working directory path, which is why they begin
		/// with a backslash: a working directory D:\Dic gives D:\Dic\superdic.css.
		/// </summary>
		public const string DATA_CSS_FILE_NAME = "\\superdic.css";
		public const string LIST_CSS_FILE_NAME = "\\RSList.css";
		public const string HELP_FILE_NAME = "\\RSDict.chm";

		public CContentsTab m_ContentsTab;//活用検索目次タブ
		public enum m_eDataSizeChengeType { eDataZoom = 0, eDataReduction, eDataReset };//表示テキストズーム
		public enum m_eIndexSizeChengeType { eIndexZoom = 0, eIndexReduction, eIndexReset };//見出しテキストズーム
		public enum m_eExpressionMode { eVerticalMode = 0, eHorizontalMode };//表示部文字を縦/横にする
		/// <summary>
		/// The numeric values match m_nMatchMode and the cases of GetSearchType: 0 perfect, 1
		/// prefix, 2 suffix, 3 AI, 4 full text, 5 part; Search sends 5 to the example search and 3
		/// to SuperSearch.
		/// </summary>
		public enum eRSMatchMode { eRSMatchPerfect = 0, eRSMatchPrefix,
			eRSMatchSuffix, eRSMatchAI, eRSFullTextSearch,eRSMatchPart};//検索モードの順番

		public enum eDataDblclickType { eDataDblclickNone = 0, eDataDblclickSearch,eDataDblclickCopy };
		/// <summary>
		/// The language IDs that the SDK reports in CobjectWrap.m_dwLangID (Windows LANGIDs).
		/// </summary>
		public enum LANGID_INDEX { ENGLISH = 0x0409, CHINESE_TRA = 0x0404, CHINESE_SIM = 0x0804, JAPANESE = 0x0411, FRANCE = 0x040C, GERMAN = 0x0407 };
		public m_eDataSizeChengeType m_eDataSizeType;//表示フォントサイズ
		public m_eIndexSizeChengeType m_eIndexSizeType;//見出しフォントサイズ

		public m_eExpressionMode m_eMode;//T,H
		public eDataDblclickType m_eDataDblclickType = eDataDblclickType.eDataDblclickNone;

		/// <summary>
		/// One entry per dictionary object; GetDicName, GetPDFFileName and GetCurLangID scan these
		/// entries linearly by nDicID.
		/// </summary>
		public class DictionaryList
		{
			public String strDicName;
			public UInt32 nDicID;
			public String strPDFFile;
			public UInt32 nLangID;
		};
		/// <summary>
		/// Sized by DictionaryListCleate and filled slot by slot by DictionaryItemCleate; the
		/// lookup loops read indices 0 to m_CMenu.m_nObjectNum - 1, so that many entries must exist
		/// before those methods run.
		/// </summary>
		public DictionaryList[] m_DicList;



		/// <summary>
		/// Holds the same set of values that ShowHTML stores on m_CWebBrowser for the shown entry:
		/// dictionary id, key, sub key, data offset, view position and title.
		/// </summary>
		public class CDataTabItems
		{
			public String m_DictionaryID;
			public String m_KeyID;
			public String m_KeyIDSub;
			public Int32 m_DataOff;
			public Int32 m_ViewPos;
			public String m_Title;
		};
		/// <summary>
		/// MakeDataTabItemsListCreate allocates it with 1024 empty slots, and
		/// MakeDataTabItemsCreate fills one slot at a time, so valid indices are 0 to 1023.
		/// </summary>
		public CDataTabItems[] m_DataTabItems;
		public class CDictionaryGroupList
		{
			public String strGroupName;
			public Int32 nDicNum;
			public Int32[] nDicID;
		};

		/// <summary>
		/// DictionaryGroupCleate allocates the group array; DictionaryGroupItemCleate then creates
		/// each group together with an nDicID array of the requested length.
		/// </summary>
		public CDictionaryGroupList[] m_DictionaryGroups;
		public RSDicSDKWrap.CSDKWrap m_SDK;

		//システムの各種サイズ取得用
		public Ctest m_test;


		public UInt32 m_nCurObjectID;
		/// <summary>
		/// The BrowserMain constructor sets it to BrowserMain.nRuned + 1. It is passed as the last
		/// argument to the SDK search, list-count and current-item calls to name this window's
		/// result list.
		/// </summary>
		public Int32 m_nFormID;

		/// <summary>
		/// 0 stands for all dictionaries: GetDicName returns the all-dictionaries resource string
		/// for it, and Search allows the example search with it.
		/// </summary>
		public Int32 m_nCurDicID;			//今表示している辞書
		/// <summary>
		/// Read by MainTimer_Tick; when false, the timer never starts a search.
		/// </summary>
		public bool m_fIncremental;			//インクリメンタルサーチするかどうか
		/// <summary>
		/// An index for GetFontSizeTag; the default 3 maps to class size_100. ShowHTML copies this
		/// value into m_SDK.m_nDataSize.
		/// </summary>
		public Int32 m_nDataFontSize = 3;	//本文フォントサイズ
		public bool m_fIgnoreCase = true;	//大文字小文字を無視するかどうか
		public Int32 m_nIndexFontSize = 3;	//インデックス一覧フォントサイズ
		public bool m_fInlineImage = true;	//画像表示するかどうか
		public Int32 m_nLink = 1;			//引用リンクをたどるかどうか
		/// <summary>
		/// Holds an eRSMatchMode value; 1 is prefix match. SetTitle uses it for the window title.
		/// </summary>
		public Int32 m_nMatchMode = 1;		//前方一致
		/// <summary>
		/// Copied into m_SDK.m_nMaxNum before each Search; ShowRSMouseData uses 10 instead.
		/// </summary>
		public Int32 m_nMaxResult = 100;	//最大検索件数デフォルト100件。
		/// <summary>
		/// SetSummaryNum maps 0 to 4 onto 0, 256, 512, 1024 and 2048.
		/// </summary>
		public Int32 m_nShowSummary = 0;	//インデックス一覧での大見出し数
		public Int32 m_nViewerMaxMinState = 0;	//ビュアー表示状態
		/// <summary>
		/// Main_Load uses these window defaults to place the form, and Main_FormClosing writes the
		/// final bounds back into them.
		/// </summary>
		public Int32 m_nViewerHeight = 524;	//ビュアーの高さ
		public Int32 m_nViewerWidth = 567; //ビュアーの幅
		public Int32 m_nViewerXPos = 10;	//ビュアー位置横
		public Int32 m_nViewerXPosSpliter = 200;	//スプリッタ位置
		public Int32 m_nViewerYPos = 10;	//ビュアー位置縦
		public bool m_fBookMark = true;		//ブックマーク表示するかどうか
		public Int32 m_nDataBblClickMode = 1;	//本文ダブルクリック時の動作
		public bool m_fEnableMouseSearch = true;	//マウスサーチを行うかどうか
		public bool m_fHighLight = true;			//ハイライト表示するかどうか
		public bool m_fUseIcon = true;			//icon(固有アイコン+内在的アイコン)表示するかどうか
		public bool m_fEnableSelectionSearch;	//選択語検索を行うかどうか
		public String m_strDataBackCol = "FFFFFF";//データ表示部背景色
		public String m_strDataTextCol = "000000";//データ表示部文字色
		public String m_strDataCssFile;
		public String m_strListCssFile;
		public String m_strCurPas;//現在の起動パス
		public String m_strHelpFile;
		public BrowserMain m_BMain;
		/// <summary>
		/// While this is true, Main_Load and every AI-mode Search first send a SuperSearch with a
		/// fixed word before the real query; this file never sets it to false.
		/// </summary>
		public Boolean m_fFirstSuperSearch = true;
		public String m_strStedman6EJName = "【英→日】ステッドマン医学大辞典　改訂第6版";
		public String m_strStedman6JEName = "【日→英】ステッドマン医学大辞典　改訂第6版";
		public String m_strStedman6Tag = "<span class=\"box\" style=\" background-color:#008000; color: white; font-weight: bold; padding:0px 0.3em 0px 0.3em; font-size: 75%;\">ス大</span> ";
		public String m_strStedmanRTag = "<span class=\"box\" style=\" background-color:#FF0000; color: white; font-weight: bold; padding:0px 0.3em 0px 0.3em; font-size: 75%;\">ス略</span> ";
		public String m_strMedkatsuyoTag = "<span class=\"box\" style=\" background-color:#0000FF; color: white; font-weight: bold; padding:0px 0.3em 0px 0.3em; font-size: 75%;\">活用</span> ";
		/// <summary>
		/// Main_Load replaces the OCR and SelectImageView instances created by these initialisers.
		/// </summary>
		public OCR m_OCR = new OCR();
		public CAbout m_CAbout = new CAbout();
		public SelectImageView m_SelectImageView= new SelectImageView();
		public CFileControls m_CFileControls= new CFileControls();
		//  書籍機能の検索と書籍データ切り替えで必要になる情報です。
		public Boolean m_fHasMedKatsuyo = false;			// 「医学英語活用辞典」があるかどうかのフラグ
		/// <summary>
		/// These two flags, as they stand when Main_Load runs, choose the icon and the title prefix
		/// (also used by SetTitle). m_fHasMedKatsuyo alone decides whether the example database and
		/// the contents tab are created.
		/// </summary>
		public Boolean m_fHasStedman6 = false;			// 「ステッドマン医学大辞典改訂第6版」があるかどうか



		/// <summary>
		/// ShowHTML sets this to the list position it displays.
		/// </summary>
		public Int32 m_nIndexId;		// 検索一覧で選択している見出しid
		/// <summary>
		/// 1 means the OCR view is showing; Main_SizeChanged reopens OCR only in that state and
		/// resets the flag to 0 first.
		/// </summary>
		public Int32 m_OCRFlag = 0;	//OCR表示フラグ用
		/// <summary>
		/// Copied from BrowserMain when the form loads.
		/// </summary>
		public bool m_fActivation = false;//現状のフォームフォーカスを管理

		// 表示窓コンテキストメニューのみ選択語をインクリメンタルサーチにいれる処理に必要
		public String m_strOldIndexFontTag;//  旧インデックスの入れていたフォントを保持する為
		/// <summary>
		/// Search returns without searching when the text equals this value, so repeated timer
		/// ticks on unchanged text do nothing. ExlpSearch and ShowRSMouseData also update it.
		/// </summary>
		public String m_strOldSearchWord;//  旧検索文字列を保持する為

		/// <summary>
		/// Updated by WndProc on maximize and restore only; minimize leaves it unchanged.
		/// </summary>
		public FormWindowState m_WindowState = FormWindowState.Normal;

		/// <summary>
		/// MainTimer_Tick calls Search only while this is true, and a completed Search sets it back
		/// to false.
		/// </summary>
		public bool m_fTextChanged = false;
		/// <summary>
		/// Tick period in milliseconds, so incremental search runs at most once every 1.5 seconds.
		/// </summary>
		private Int32 m_nTimerInterval = 1500;




		/// <summary>
		/// Main_Load docks this tab control in splitContainer1.Panel1 and adds the pages to it.
		/// </summary>
		public TabControl m_Tab = new TabControl();
		public TabPage m_TabPage_SearchResult = new TabPage();
		public TabPage m_TabPage_BookMark = new TabPage();
		public TabPage m_TabPage_History = new TabPage();
		public TabPage m_TabPage_Contents = new TabPage();
		/// <summary>
		/// Page Name values; m_Tab_Selecting matches on Name because the visible tab text comes
		/// from resources.
		/// </summary>
		private String m_strContentsTabName = "ContentsTab";
		private String m_strHistoryTabName =  "HistoryTab";
		private String m_strBookmarkTabName = "BookmarkTab";
		private String m_strSearchResultTabName =  "SearchResultTab";
		/// <summary>
		/// Shown by Search when example mode is chosen and the current dictionary is not 0, 5262592
		/// or 5262593.
		/// </summary>
		private String m_strMsgNotUseExpleSearch = "用例/例文検索は「医学英語活用辞典」用の機能です。\n"+
				"辞書メニューから「医学英語活用辞典」か「すべての辞書」\n"	+
				"を辞書を選択て使用してください。";
		#endregion
		/// <summary>
		/// フォーム作成時処理
		/// </summary>
		/// <param name="BMain"></param>
		public Main(BrowserMain BMain)
		{
			m_BMain = BMain;
			// The form's Name is nRuned as text. Main_Activated reports this Name to
			// BrowserMain.strActiveForm, and m_nFormID is one greater than it.
			m_nFormID = m_BMain.nRuned + 1;
			//フォーム初期化
			InitializeComponent();
			//タイマー
			MainTimer.Enabled = true;
			// The timer runs for the whole life of the form; MainTimer_Tick decides on each tick
			// whether anything happens.
			MainTimer.Interval = m_nTimerInterval;

			this.Name = m_BMain.nRuned.ToString();
		}//end Main
		/// <summary>
		/// Sets up only the components and the timer; m_BMain and m_nFormID keep their default
		/// values.
		/// </summary>
		public Main()
		{
			InitializeComponent();
			MainTimer.Enabled = true;
			MainTimer.Interval = m_nTimerInterval;
		}//end Main

		/// <summary>
		/// 新規ウィンドウの処理です
		/// </summary>
		public void NewWindow()
		{
			// New windows are delegated to BrowserMain instead of being built here.
			m_BMain.Show();//新規ウィンドウはBrowserMainの処理にします
		}//end NewWindow

        /// <summary>
        /// インクリメンタルサーチ用タイマー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void MainTimer_Tick(object sender, EventArgs e)
		{
			// Both conditions are needed: incremental search must be enabled and the text must
			// have changed since the last search.
			if (m_fIncremental == true
			&& (m_fTextChanged == true))
			{
				Search();
			}
		}//end MainTimer_Tick


        /// <summary>
        ///  フォームロード時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void Main_Load(object sender, EventArgs e)
		{
			m_fActivation = m_BMain.m_fActivation;

			//テーブルのためファイル読み込みに変更
			m_db = new DB();
			// The history database is opened before any search can write DB_SEARCH_HISTORY rows.
			m_db.Init_DB();


			// "." resolves against the process working directory, and that path becomes
			// m_strCurPas and the base of the CSS and help file paths.
			DirectoryInfo Info = new DirectoryInfo(".");
			m_strCurPas = Info.FullName;
			m_strDataCssFile = Info.FullName + DATA_CSS_FILE_NAME;
			m_strListCssFile = Info.FullName + LIST_CSS_FILE_NAME;
			m_strHelpFile = Info.FullName + HELP_FILE_NAME;
			IsMdiContainer = true;

			// The SDK object is owned by BrowserMain, so fields such as m_nMaxNum are shared; each
			// search sets them again before calling the SDK.
			m_SDK = m_BMain.m_SDK;

			m_CFileControls.InitFileControls(this);
			m_CBookMark = new CBookMark();
			m_CContextMenu = new CContextMenu();
			m_COption = new COption();
			m_CDicManager = new CDicManager();
			m_CTextBox = new CTextBox();
			m_CTextBox.InitTextBox(this);

			m_CMenu = new CMenu();
			m_CMenu.InitMenu(this);

			m_CToolBar = new CToolBar();
			m_CToolBar.InitToolBar(this);
			m_CSearchList = new CSearchList();
			m_CSearchList.InstSearchList(this);
			m_CBookMark = new CBookMark();
			m_CBookMark.InstBookMark(this);
			m_CHistory = new CHistory();
			m_CHistory.InstHistory(this);
			m_CWebBrowser = new CWebBrowser();
			m_CWebBrowser.InitWebBrowser(this);
			m_CStatusBar = new CStatusBar();
			m_CStatusBar.InitStatusBar(this);
			m_OCR = new OCR();
			m_SelectImageView = new SelectImageView();
			// Icon choice: both flags true gives the combined icon, only m_fHasMedKatsuyo gives
			// its own icon, and anything else gives the plain search icon.
			if (m_fHasMedKatsuyo == true
					&& m_fHasStedman6 == true )
			{
				Icon = Properties.Resources.StedmanEX;
			}
			else if (m_fHasMedKatsuyo == true)
			{
				Icon = Properties.Resources.RSBMedkatsu;
			}
			else
			{
				Icon = Properties.Resources.Search;
			}

			// The example database path is derived from the PDF path listed for dictionary
			// 5262592, with every ".pdf" replaced by ".db", e.g. X\5262592.pdf becomes
			// X\5262592.db. If no dictionary has that id, GetPDFFileName returns an empty string
			// and Init_DB receives an empty string.
			if (m_fHasMedKatsuyo == true)
			{
				//16進数ではないが、5262592 (0x502000) を引数にして配置場所を特定して
				//それに".pdf"の拡張子をくっつけている
				String strFileName = GetPDFFileName(5262592);
				//　そのままだと次の例になる
				// -　C:\Program Files\DorvoTor_MK版\5262592.pdf
				// - C:\Documents and Settings\ユーザー名\Documents\DorvoTor_MK版\5262592.pdf
				strFileName = strFileName.Replace(".pdf", ".db");
				//拡張子をdbに変更します

				m_example_db = new ExampleDB();
				m_example_db.Init_DB(strFileName);
				//用例用のDB作成時にdbをOpenします
			}
			m_OCRFlag = 0;//起動時はOCR画面はOFFにしています
			m_Tab.Dock = DockStyle.Fill;



			// The Name values set here are what m_Tab_Selecting compares against.
			m_TabPage_SearchResult.Text = Properties.Resources.STR_SEARCH_RESULT;
			m_TabPage_SearchResult.Name = m_strSearchResultTabName;
			m_TabPage_BookMark.Text = Properties.Resources.STR_BOOKMARK;
			m_TabPage_BookMark.Name = m_strBookmarkTabName;
			m_TabPage_History.Text = Properties.Resources.STR_HISTRY;
			m_TabPage_History.Name = m_strHistoryTabName;

			// The search result page is always added first, so index 0 is the result list that
			// Search and ExlpSearch select. The contents page comes next when present, then
			// history, then bookmarks if m_fBookMark is true.
			m_Tab.Controls.Add(m_TabPage_SearchResult);

			if (m_fHasMedKatsuyo == true)
			{
				m_ContentsTab = new CContentsTab();
				m_ContentsTab.InitContentsTab(this);
				m_TabPage_Contents.Text = "目次(活用辞典)";
				m_TabPage_Contents.Name = m_strContentsTabName;

				m_Tab.Controls.Add(m_TabPage_Contents);
			}
			m_Tab.Controls.Add(m_TabPage_History);
			if (m_fBookMark == true)
			{
				m_Tab.Controls.Add(m_TabPage_BookMark);
			}

			splitContainer1.Panel1.Controls.Add(m_Tab);
			m_splitContainer = splitContainer1;

			// The handlers are attached after the pages are added; Selecting fires before a page
			// change takes effect, which lets the history and bookmark lists be built lazily.
			m_Tab.SizeChanged += new EventHandler(m_Tab_SizeChanged);
			//選択が処理される前に発生するイベントのようです
			m_Tab.Selecting += new TabControlCancelEventHandler(m_Tab_Selecting);
			// SetTitle goes through GetDicName, which loops over m_CMenu.m_nObjectNum, so it must
			// follow InitMenu.
			SetTitle();
			m_splitContainer.Panel1MinSize = 200;

			m_TabSizeReset();

			// The first form opens at the stored position; later forms are offset by 20 pixels on
			// both axes, so the defaults 10,10 become 30,30.
			if (m_BMain.nForms == 0)
			{
				StartPosition = FormStartPosition.Manual;
				Location = new Point(m_nViewerXPos, m_nViewerYPos);
				Size = new Size(m_nViewerWidth, m_nViewerHeight);
				splitContainer1.SplitterDistance = m_nViewerXPosSpliter;
			}
			else
			{
				StartPosition = FormStartPosition.Manual;
				Location = new Point(m_nViewerXPos + 20, m_nViewerYPos + 20);
				Size = new Size(m_nViewerWidth, m_nViewerHeight);
				splitContainer1.SplitterDistance = m_nViewerXPosSpliter;
			}
			//フォーカスがm_CToolBarに持っていかれていたため無理やり戻します。
			m_CTextBox.m_Textbox.Focus();

			// Warms up SuperSearch with a fixed word on dictionary 0, the same way Search does for
			// AI mode.
			if (m_fFirstSuperSearch == true)
			{
				//初回のスーパーサジェストサーチは想定ワードを突っ込み
				//最初から用意している扱いにします
				m_SDK.RSDicSDKDLL_SuperSearch(0, "Australia antigen", 0);
			}
		}//end Main_Load



		/// <summary>
		/// Maps n from 0 to 23 onto span classes size_70 to size_300 in steps of 10 (class = 70 +
		/// 10n); e.g. 3 gives size_100 and 23 gives size_300. Any other n returns an empty string.
		/// Only the opening tag is returned.
		/// </summary>
		public String GetFontSizeTag(Int32 n)
		{
			String strTag = "";
			switch (n)
			{
				case 0:
					strTag += String.Format("<SPAN class=size_70>");
					break;
				case 1:
					strTag += String.Format("<SPAN class=size_80>");
					break;
				case 2:
					strTag += String.Format("<SPAN class=size_90>");
					break;
				case 3:
					strTag += String.Format("<SPAN class=size_100>");
					break;
				case 4:
					strTag += String.Format("<SPAN class=size_110>");
					break;
				case 5:
					strTag += String.Format("<SPAN class=size_120>");
					break;
				case 6:
					strTag += String.Format("<SPAN class=size_130>");
					break;
				case 7:
					strTag += String.Format("<SPAN class=size_140>");
					break;
				case 8:
					strTag += String.Format("<SPAN class=size_150>");
					break;
				case 9:
					strTag += String.Format("<SPAN class=size_160>");
					break;
				case 10:
					strTag += String.Format("<SPAN class=size_170>");
					break;
				case 11:
					strTag += String.Format("<SPAN class=size_180>");
					break;
				case 12:
					strTag += String.Format("<SPAN class=size_190>");
					break;
				case 13:
					strTag += String.Format("<SPAN class=size_200>");
					break;
				case 14:
					strTag += String.Format("<SPAN class=size_210>");
					break;
				case 15:
					strTag += String.Format("<SPAN class=size_220>");
					break;
				case 16:
					strTag += String.Format("<SPAN class=size_230>");
					break;
				case 17:
					strTag += String.Format("<SPAN class=size_240>");
					break;
				case 18:
					strTag += String.Format("<SPAN class=size_250>");
					break;
				case 19:
					strTag += String.Format("<SPAN class=size_260>");
					break;
				case 20:
					strTag += String.Format("<SPAN class=size_270>");
					break;
				case 21:
					strTag += String.Format("<SPAN class=size_280>");
					break;
				case 22:
					strTag += String.Format("<SPAN class=size_290>");
					break;
				case 23:
					strTag += String.Format("<SPAN class=size_300>");
					break;
			}
			return strTag;
		}//end GetFontSizeTag

		/// <summary>
		/// MCI command-string interface from winmm.dll; a nonzero return is an MCI error code.
		/// </summary>
		[DllImport("winmm.dll", CharSet = CharSet.Auto)]
		extern static Int32 mciSendString(String command, System.Text.StringBuilder buffer, Int32 bufferSize, IntPtr hwndCallback);
		/// <summary>
		/// Opens m_SDK.m_wstrAudioFilePath under the alias MediaFile with the mpegvideo device
		/// type, then plays it. If the open command fails, it returns without playing. StopSound
		/// closes the same alias, and ShowHTML calls StopSound before showing a new entry.
		/// </summary>
		public void PlaySound()
		{
			String strType = "MediaFile";
			String strFile = m_SDK.m_wstrAudioFilePath;
			String strCommand = "open \"" + strFile + "\" type mpegvideo alias " + strType;
			//出ないようなので、ＭＰ３方式で再生する
			if (mciSendString(strCommand, null, 0, IntPtr.Zero) != 0)
			{
				return;
			}
			//再生開始します
			strCommand = "play " + strType;
			mciSendString(strCommand, null, 0, IntPtr.Zero);
		}//end PlaySound

		public void StopSound()
		{
			String strType = "MediaFile";
			String strCommand = "close " + strType;
			mciSendString(strCommand, null, 0, IntPtr.Zero);
		}//end StopSound

		public void MakeDataTabItemsListCreate()
		{
			m_DataTabItems = new CDataTabItems[(Int32)(1024)];
		}//end MakeDataTabItemsListCreate
		public void MakeDataTabItemsCreate(Int32 nId)
		{
			m_DataTabItems[nId] = new CDataTabItems();
		}//end MakeDataTabItemsCreate
		public void DictionaryListCleate(UInt32 nDicNum)
		{
			m_DicList = new DictionaryList[nDicNum];
		}//end DictionaryListCleate
		public void DictionaryItemCleate(UInt32 nDicNum)
		{
			m_DicList[nDicNum] = new DictionaryList();
		}//end DictionaryItemCleate
		public void DictionaryGroupCleate(Int32 nGroupNum)
		{
			m_DictionaryGroups = new CDictionaryGroupList[nGroupNum];
		}//end DictionaryGroupCleate
		public void DictionaryGroupItemCleate(Int32 nGroup, Int32 nNumOfDic)
		{
			m_DictionaryGroups[nGroup] = new CDictionaryGroupList();
			m_DictionaryGroups[nGroup].nDicID = new Int32[nNumOfDic];
		}//end DictionaryGroupItemCleate

		/// <summary>
		/// Converts the m_nShowSummary index into the count passed to m_SDK.m_nSummaryNum, e.g. 2
		/// gives 512; values outside 0 to 4 give 0.
		/// </summary>
		public Int32 SetSummaryNum()
		{
			Int32 nValue = 0;
			switch (m_nShowSummary)
			{
				case 0:
					nValue = 0;
					break;
				case 1:
					nValue = 256;
					break;
				case 2:
					nValue = 512;
					break;
				case 3:
					nValue = 1024;
					break;
				case 4:
					nValue = 2048;
					break;
			}
			return nValue;
		}//end SetSummaryNum

        /// <summary>
        /// 検索
        /// </summary>
        /// <returns></returns>
		public Boolean Search()
		{
			//OCRが起動されていたら、閉じます
			m_SelectImageView.Close();

			String strWord;
			strWord = m_CTextBox.m_Textbox.Text;

			// Empty text returns false without touching the SDK or the history.
			if(strWord.Length < 1)
			{
				return false;
			}
			// Same word as the last search returns false; this is what stops the timer from
			// searching again on unchanged text.
			if (m_strOldSearchWord == strWord)
			{
				return false;
			}
			m_strOldSearchWord = strWord ;
			// Part mode never reaches the SDK. Dictionary 0 and ids 5262592 or 5262593 run the
			// example search with the list cleared; any other dictionary shows a message and
			// returns true.
			if (m_nMatchMode == (Int32)eRSMatchMode.eRSMatchPart)
			{
				if (m_nCurDicID == 0)//すべての辞書を選択
				{
					//すべての辞書を選択していたら用例検索を行います
					return ExlpSearch(strWord, true);//trueにするとexlpSearchの方でクリアされます
				}
				else if (m_nCurDicID == 5262592 || m_nCurDicID == 5262593)
				{
					//ステッドマンを選択していたら用例切り替えのみ対応とします
					return ExlpSearch(strWord, true);//trueにするとexlpSearchの方でクリアされます
				}
				else
				{
					//それ以外なら確認メッセージを表示してください
					MessageBox.Show(m_strMsgNotUseExpleSearch);
					return true;
				}
			}

			// Options are copied into the shared SDK object on every call, because other windows
			// may have changed them.
			m_SDK.m_nMaxNum = m_nMaxResult;	//最大100件
			m_SDK.m_nSummaryNum = SetSummaryNum();
			m_SDK.m_fIgnoreCase = m_fIgnoreCase;	//大文字小文字無視
			UInt32 nDicID = (UInt32)m_nCurDicID;	//選択辞書
			// AI mode uses SuperSearch; every other mode uses RSDicSDKDLL_Search with no relation
			// expansion and no options.
			if (m_nMatchMode != (Int32)eRSMatchMode.eRSMatchAI)
			{
				m_CWebBrowser.ChangeMatchMode(m_nMatchMode);
				Int32 fRelation = 0;						//展開モードは関連検索のとき
				UInt32 dwOption = 0;						//オプションなし
				m_SDK.RSDicSDKDLL_Search(nDicID, strWord , fRelation , dwOption , m_nFormID );
			}
			else
			{
				//保険としてAI検索ととるとスーパーサジェスト初回は中身も合わせて空打ちします
				if (m_fFirstSuperSearch == true)
				{
					//初回だけ例外パターンを入れておきます。
					m_SDK.RSDicSDKDLL_SuperSearch(nDicID, "Australia antigen", 0);
				}
				m_SDK.RSDicSDKDLL_SuperSearch(nDicID, strWord, m_nFormID );
			}
			//ここからすでにメイン画面に出ています
			SetListItem();		//検索一覧を表示する(ここで最初の一件が選択され、中身が表示される
			//SetListItem後にShowHTMLする無いと表示されません
			ShowHTML(0);		//表示部に中身の定義情報を表示する



			//XMLは文字コード上の理由で追加処理は失敗していたので、テーブルに切り替えました
			String[] itemlist = {strWord, m_nCurDicID.ToString(),"0","0","0"};
			// History row layout: the word, the current dictionary id, then three "0" fields.
			m_db.Insert_Item(DB_SEARCH_HISTORY,itemlist);

			// ShowFlag = 0 makes m_Tab_Selecting rebuild the history list the next time that tab
			// is chosen, so the new entry appears.
			m_CHistory.ShowFlag = 0;
			m_Tab.SelectedIndex = 0;
			// Moves the caret to the end of the text with no selection, so typing can continue.
			m_CTextBox.m_Textbox.Select(m_CTextBox.m_Textbox.Text.Length, 0);
			m_fTextChanged = false;		//再検索を防止するためfalse
			return true;
		}	//end Search

		/// <summary>
		/// Queries the example database and shows the results in the browser pane. It returns false
		/// when both lists are empty and true otherwise. A true result from Select_Yourei uses the
		/// word as the page title; a false result still shows any rows, with an empty title.
		/// </summary>
		public Boolean ExlpSearch(String strSearchWord, bool fClear)
		{
			ArrayList strList = new ArrayList();
			ArrayList strListExp = new ArrayList();
			m_strOldSearchWord = strSearchWord;
			// Search passes true here so the old result list is cleared before examples are shown.
			if (fClear == true)
			{
				m_CSearchList.Clear();
			}
			//辞書接続
			//タイトルだけ先に出しておきます
			if (m_example_db.Select_Yourei(strSearchWord, ref strList, ref strListExp) == true)
			{
				if (strList.Count == 0
						&& strListExp.Count == 0)
				{
					m_CSearchList.InserMsg("該当する単語が見つかりませんでした");
					m_Tab.SelectedIndex = 0;
					return false;
				}

				m_CWebBrowser.m_Title = strSearchWord  ;
				m_CWebBrowser.ShowExlp(strList, strListExp);
			}
			else
			{
				if (strList.Count == 0
						&& strListExp.Count == 0)
				{
					m_CSearchList.InserMsg("該当する単語が見つかりませんでした");
					m_Tab.SelectedIndex = 0;
					return false;
				}
				m_CWebBrowser.m_Title = "";
				m_CWebBrowser.ShowExlp(strList, strListExp);
			}
			m_Tab.SelectedIndex = 0;
			// Reached only when at least one list is non-empty, so this check always passes and
			// the method returns true.
			if (strList.Count == 0
					&& strListExp.Count == 0)
			{
				return false;
			}

			return true;
		}//end

		/// <summary>
		/// Answers whether a word has any example rows in either list, ignoring the return value of
		/// Select_Yourei; TestTool uses it.
		/// </summary>
		public Boolean HasExlpData(String strSearchWord)
		{
			ArrayList strList = new ArrayList();
			ArrayList strListExp = new ArrayList();

			m_example_db.Select_Yourei(strSearchWord, ref strList, ref strListExp) ;
			if (strList.Count == 0
					&& strListExp.Count == 0)
			{
				return false;
			}
			return true;
		}//end

        /// <summary>
        /// 辞書を再設定
        /// </summary>
        /// <param name="nDicId"></param>
        /// <returns></returns>
		public Boolean ChangeSelDictionary(Int32 nDicId)
		{
			//インスタンスは作成済み(辞書X用タグはMenuで対応)
			m_nCurDicID = nDicId;	//選択辞書ID取得

			//再設定完了
			return true;
		}//end ChangeSelDictionary

        /// <summary>
        /// 渡された文字列から初めての&は削除をして返す
        /// (&はアクセスキーのため)
        /// </summary>
        /// <param name="strSrc"></param>
        /// <returns></returns>
		public String DeleteAcceleratorStr(String strSrc)
		{
			// Cuts the string at the first "(&" and drops everything after it, e.g. "Dict(&D)"
			// becomes "Dict"; strings without "(&" are returned unchanged.
			String strDst = strSrc;
			Int32 n = strDst.IndexOf("(&");
			if (n != -1)
			{
				strDst = strDst.Substring(0, n);
			}
			return strDst;
		}//end DeleteAcceleratorStr

		/// <summary>
		/// 辞書名取得処理
		/// </summary>
		/// <param name="nDicId"></param>
		/// <returns></returns>
		public String GetDicName(UInt32 nDicId)
		{
			// Returns the name of the first entry whose id matches, with the access-key suffix
			// removed. With no match, id 0 gives the all-dictionaries string and any other id
			// gives an empty string.
			String strDicName = "";
			for (UInt32 i = 0; i < m_CMenu.m_nObjectNum; i++)
			{
				if (m_DicList[i].nDicID == nDicId)
				{
					strDicName = m_DicList[i].strDicName;
					//文字列の後ろにアクセスキー用のスペースとスラッシュ＆アンド記号が
					//ついてるので削除する
					strDicName = DeleteAcceleratorStr(strDicName);
					return strDicName;
				}
			}
			// PDFファイルと辞書のＩＤが一致しない場合は空文字にしない為
			// この記述としている
			if (nDicId == 0)
			{
				strDicName = DorvoTor.CS.Properties.Resources.STR_ALLDICTIONARU;
			}
			return strDicName;
		}//end GetDicName

		/// <summary>
		/// 辞書ＩＤからＰＤＦファイル名変換処理
		/// </summary>
		/// <param name="nDicId"></param>
		/// <returns></returns>
		public String GetPDFFileName(UInt32 nDicId)
		{
			// Returns the first matching entry's PDF path, or an empty string when the id is not
			// listed.
			String strPDFFileName = "";
			for (UInt32 i = 0; i < m_CMenu.m_nObjectNum; i++)
			{
				if (m_DicList[i].nDicID == nDicId)
				{
					strPDFFileName = m_DicList[i].strPDFFile;
					return strPDFFileName;
				}
			}
			// 一致する辞書ＩＤがない場合は空文字を返す
			return strPDFFileName;
		}//end GetPDFFileName

        /// <summary>
        /// 定義情報表示処理(id＝検索一覧の位置)
        /// </summary>
        /// <param name="nId"></param>
		public void ShowHTML(Int32 nId)
		{
			// Any audio from the previously shown entry is stopped before switching.
			StopSound();
			m_nIndexId = nId;
			CWordItemWrap ResultItem = new CWordItemWrap();
			CWordWrap	GetWordData = default(CWordWrap);
			//指定したリストのアイテムを取得する
			//本文が取得できるキー値を取得する
			m_SDK.RSDicSDKDLL_GetCurItem(nId, ref ResultItem , m_nFormID);	//1側切り替え
			// GetWord takes no key, so it returns the body of the item that the GetCurItem call
			// above made current; the font size and icon flag must be set before it.
			m_SDK.m_nDataSize = m_nDataFontSize;
			m_SDK.m_fUseIcon = m_fUseIcon;
			m_SDK.RSDicSDKDLL_GetWord(ref GetWordData);

			//ヒストリー用の現在表示情報の保存
			m_CWebBrowser.m_KeyID = ResultItem.dwKey.ToString();
			// These values describe the shown entry so that history and bookmark code can reopen
			// it later.
			m_CWebBrowser.m_DictionaryID = ResultItem.dwObjectID.ToString();
			m_CWebBrowser.m_KeyIDSub = "";
			m_CWebBrowser.m_DataOff = (Int32)ResultItem.dwDataOff;
			m_CWebBrowser.m_ViewPos = (Int32)ResultItem.dwViewPos;
			m_CWebBrowser.m_Title = ResultItem.m_title;
			m_CWebBrowser.fPart = false;
			// A key of -1 marks the item as partial, which sets fPart on the browser pane.
			if (ResultItem.lKey == -1)
			{
				m_CWebBrowser.fPart = true;
			}
			m_CWebBrowser.ShowHtml(GetWordData.m_strData);
			//辞書名を表示
			m_CStatusBar.StatusBarUpdate(GetDicName(ResultItem.dwObjectID));
		}//end ShowHTML

		public void SetListItem()
		{
			// With zero hits, a not-found message is placed in the list instead of building it;
			// ShowHTML is still called afterwards by the callers.
			UInt32 nSearchNum = m_SDK.RSDicSDKDLL_GetListNum(m_nFormID);
			if(nSearchNum == 0)
			{
				m_CSearchList.InserMsg("該当する単語が見つかりませんでした");
				return;
			}
			//↓一覧生成
			m_CSearchList.SetListView();
		}//end SetListItem

		private void splitContainer1_Panel1_Paint(Object sender, PaintEventArgs e)
		{

		}
		private void splitContainer1_Panel2_Paint(Object sender, PaintEventArgs e)
		{

		}

		private void Main_FormClosing(Object sender, FormClosingEventArgs e)
		{
			// A horizontal split is first switched back through the toolbar, and the form is
			// hidden so the switch is not seen.
			if(m_splitContainer.Orientation.ToString() == "Horizontal")
			{
				m_CToolBar.ChengeBrowserPos();
				//上下の場合は一旦左右にもどしてから閉じます
				this.Hide();
			}
			// Minimized or maximized windows are set back to normal first, so the location and
			// size saved below are the normal bounds.
			if (WindowState == FormWindowState.Minimized || WindowState == FormWindowState.Maximized)
			{
				this.WindowState = FormWindowState.Normal;
				this.Hide();
			}
			m_nViewerXPos = this.Location.X;
			m_nViewerYPos = this.Location.Y;
			m_nViewerWidth = this.Size.Width;
			m_nViewerHeight = this.Size.Height;
			// Saves the left panel width as the splitter distance for the next window, then asks
			// BrowserMain to remove this form.
			m_nViewerXPosSpliter = m_splitContainer.Panel1.ClientSize.Width;
			m_BMain.Delete(this);
		}//end Main_FormClosing



		private void Main_KeyDown(Object sender, KeyEventArgs e)
		{

		}
		/// <summary>
		/// Title is the prefix chosen by the two dictionary flags, then the search type, " - ", and
		/// the current dictionary name.
		/// </summary>
		public void SetTitle()
		{
			String strDicName = GetDicName((UInt32)m_nCurDicID);
			String strType = GetSearchType(m_nMatchMode);
			if (m_fHasMedKatsuyo == true	&& m_fHasStedman6 == true)
			{
				this.Text = DorvoTor.CS.Properties.Resources.STR_TITLE_STEDMANEX + strType + " - " + strDicName;
			}
			else 	if (m_fHasMedKatsuyo == true)
			{
				this.Text = DorvoTor.CS.Properties.Resources.STR_TITLE_MEDKATSUYO + strType + " - " + strDicName;
			}
			else
			{
				this.Text = DorvoTor.CS.Properties.Resources.STR_TITLE + strType + " - " + strDicName;
			}
		}//end SetTitle)
		/// <summary>
		/// 目次タブの状態の変更
		/// </summary>
		public void ContentsTabState()
		{
			// Ids 0, 5262592 and 5262593 keep the contents tab, which reloads only while it shows
			// its placeholder message; any other dictionary clears it.
			if (m_nCurDicID == 5262592 || m_nCurDicID == 5262593 || m_nCurDicID == 0)
			{//リロードを行うだけ
				if (m_ContentsTab.m_WebBrowser.DocumentText == m_ContentsTab.m_strMsg)
				{//メッセージ表示中の場合のみ
					m_ContentsTab.Reload();
				}
			}
			else
			{//非活用辞典の場合はクリアにする
				m_ContentsTab.Clear();
			}
		}//end
		/// <summary>
		/// Converts a match-mode number into its display text; values outside 0 to 5 give an empty
		/// string.
		/// </summary>
		public String GetSearchType(Int32 type)
		{
			String strType = "";
			switch (type)
			{
				case 0:strType = DorvoTor.CS.Properties.Resources.STR_PERFECT;
				break;
				case 1:strType = DorvoTor.CS.Properties.Resources.STR_PREFIX;
				break;
				case 2:strType = DorvoTor.CS.Properties.Resources.STR_SUFFIX;
				break;
				case 3:strType = DorvoTor.CS.Properties.Resources.STR_AI;
				break;
				case 4:strType = DorvoTor.CS.Properties.Resources.STR_FTS;
				break;
				case 5:strType = "用例/例文検索";
				break;
				default: strType = "";
					break;
			}
			return strType;
		}//end

		/// <summary>
		/// Has no early exit, so the last entry with a matching id wins; with no match it returns
		/// 0.
		/// </summary>
		public UInt32 GetCurLangID()
		{
			UInt32 nLangId = 0;
			for (UInt32 i = 0; i < m_CMenu.m_nObjectNum; i++)
			{
				if (m_DicList[i].nDicID == m_nCurDicID)
				{
					nLangId = m_DicList[i].nLangID;
				}
			}
			return nLangId;
		}//end GetCurLangID
		//ドラッグ＆ドロップ処理
		private void Main_DragDrop(Object sender, DragEventArgs e)
		{
		}//end Main_DragDrop
		private void m_Tab_SizeChanged(Object sender, EventArgs e)
		{
			m_TabSizeReset();
		}//end m_Tab_SizeChanged

		/// <summary>
		/// When the space left beside three tabs is more than 7 pixels or negative, it switches to
		/// fixed-size tabs of width/3, minus one more pixel if less than 4 pixels would remain.
		/// Example: width 300 with 80-pixel tabs leaves 60, so it sets 100, then 300 - 300 = 0 &lt;
		/// 4 gives 99. The next call sees 300 - 297 = 3, which is in range, and leaves the size
		/// alone.
		/// </summary>
		private void m_TabSizeReset()
		{
			Int32 nMtWIdth, nSetWidth;
			if (m_Tab.Width - (m_Tab.ItemSize.Width *  3) > 7
					|| m_Tab.Width - (m_Tab.ItemSize.Width * 3 ) < 0)
			{
				nMtWIdth = m_Tab.Width;
				m_Tab.SizeMode = TabSizeMode.Fixed;
				nSetWidth = nMtWIdth / 3;
				if (nMtWIdth - (nSetWidth * 3) < 4)
				{
					nSetWidth--;
				}
				m_Tab.ItemSize = new Size(nSetWidth , 18);
			}
		}

		/// <summary>
		/// Used for mouse lookups: it fetches the word by dictionary id and key, puts its title in
		/// the text box, and runs a search of up to 10 hits in the current dictionary. Unlike
		/// Search, it does not clear m_fTextChanged and does not issue the first-time SuperSearch.
		/// </summary>
		public void ShowRSMouseData(RSMSHOWWORDINFO MouseInfo)
		{
			m_SDK.m_fUseIcon = m_fUseIcon;
			CWordWrap GetWordData = default(CWordWrap);
			CWordItemWrap resultData = default(CWordItemWrap);
			//指定したリストのアイテムを取得する
			m_SDK.RSDicSDKDLL_GetWord(MouseInfo.dwDictionaryID,
				 MouseInfo.lKey, ref resultData, ref GetWordData);
			m_CTextBox.m_Textbox.Text = resultData.m_title;
			String strWord =  m_CTextBox.m_Textbox.Text;
			// Recording the word here makes a following timer Search on the same text return
			// early.
			m_strOldSearchWord = strWord;
			m_SDK.m_nMaxNum = 10;	//最大10件
			m_SDK.m_nSummaryNum = SetSummaryNum();
			m_SDK.m_fIgnoreCase = m_fIgnoreCase;	//大文字小文字無視
			UInt32 nDicID = (UInt32)m_nCurDicID;	//選択辞書
			if (m_nMatchMode != (Int32)eRSMatchMode.eRSMatchAI)
			{
				Int32 fRelation = 0;						//展開モードは関連検索のとき
				UInt32 dwOption = 0;						//オプションなし
				m_SDK.RSDicSDKDLL_Search(nDicID, strWord, fRelation, dwOption, m_nFormID);
			}
			else
			{
				m_SDK.RSDicSDKDLL_SuperSearch(nDicID, strWord, m_nFormID);
			}
			//ここからはもうメイン画面に出ています
			SetListItem();//検索一覧を表示する
			//SetListItem後にShowHTMLする無いと表示されません
			ShowHTML(0);//表示部に中身の定義情報を表示する
		//単語のヒストリ作成

			//XMLは文字コード上の理由で追加処理は失敗していたので、テーブルに切り替えました
			String[] itemlist = {strWord, m_nCurDicID.ToString(),"0","0","0"};
			m_db.Insert_Item(DB_SEARCH_HISTORY,itemlist);

			m_CHistory.ShowFlag = 0;
			m_Tab.SelectedIndex = 0;
			m_CTextBox.m_Textbox.Select(m_CTextBox.m_Textbox.Text.Length, 0);
		}//end

		private void Main_DragEnter(Object sender, DragEventArgs e)
		{
		}//end Main_DragEnter
		private void Main_SizeChanged(Object sender, EventArgs e)
		{
			// Only acts while the OCR view is showing: it closes the image view, pauses the UI
			// thread for one second, clears the flag, and reopens OCR against the new size.
			if (m_OCRFlag == 1)
			{// OCR画面が表示されている場合は（サイズ計算用に）不可視画面を良い位置にOpen
				// 辞書の大きさが変った時にSizeChangeが呼ばれるので・・・・
				m_SelectImageView.Close();
				m_SelectImageView = new SelectImageView();
				//OCRを読みなおす前に・・・・
				//このソフトはけっこう処理が速いのでSizeChangeイベントが二重に発生することが多い
				System.Threading.Thread.Sleep(1000);
				// 1秒（1000ミリ秒）間、データ処理を一時停止させます
				m_OCRFlag = 0;
				//初期化しない明示的な形にして・・・
				m_OCR.Open(this);
			}
		}//end Main_SizeChanged

		/// <summary>
		/// Lists are built on first selection only: ShowFlag 0 triggers SetListView and is then set
		/// to 1, so later visits reuse the list until Search resets the history flag.
		/// </summary>
		private void m_Tab_Selecting(Object sender, TabControlCancelEventArgs e)
		{
			TabPage tabPage = e.TabPage;
			String str = tabPage.Name;
			//ブックマーク
			if (str == m_strBookmarkTabName
					&& m_CBookMark.ShowFlag == 0)
			{
				m_CBookMark.SetListView();
				m_CBookMark.ShowFlag = 1;
			}
			//履歴
			if (str == m_strHistoryTabName
					&& m_CHistory.ShowFlag == 0)
			{
				m_CHistory.SetListView();
				m_CHistory.ShowFlag = 1;
			}
			//目次（活用辞典）
			if (str == m_strContentsTabName)
			{
				ContentsTabState();
			}
		}//end m_Tab_Selecting

		//右上のフォーム操作ボタンでフォームを最大最小化した時にフォームの状態を保持する為
		//最大最小化ウインドウズメッセージフック処理
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// WM_SYSCOMMAND; the low four bits of wParam are masked off as the Win32 API requires.
			// Every branch passes the message on to the base class, and the cases only record the
			// maximized or normal state.
			if (m.Msg == 0x112/*WM_SYSCOMMAND*/)
			{
				switch (m.WParam.ToInt32() & 0xFFF0)
				{
					case 0xF020:// SC_MINIMIZE //最小化ボタン
							base.WndProc(ref m);
						break;
					case 0xF030:// SC_MAXIMIZE //最大化ボタン
						m_WindowState = FormWindowState.Maximized;
							base.WndProc(ref m);
						break;
					case 0xF120:// SC_RESTORE //元のサイズに戻す
						m_WindowState = FormWindowState.Normal;
						base.WndProc(ref m);
						break;
					default:
						base.WndProc(ref m);
						break;
				}
			}
			else
			{
				base.WndProc(ref m);
			}
		}//end WndProc
		//フォーカスが戻ったとき
		private void Main_Activated(Object sender, EventArgs e)
		{
			// Tells BrowserMain which form is active, then puts the whole search text under the
			// selection so the next keystroke replaces it.
			m_BMain.strActiveForm = this.Name;
			m_CTextBox.m_Textbox.Focus();
			m_CTextBox.TextBox_SelectAll();
		}//end Main_Activated
        /// <summary>
        /// テスト用デバッグ処理
        /// </summary>
        public void TestTool()
        {
            // Reads Match.txt as Shift_JIS; each line is an id, a tab, then candidates separated
            // by "@", e.g. "a\tb@c" gives candidates b and c. For each line it writes the id and
            // the first candidate that has example data to end.txt. Each line must contain a tab,
            // or strList[1] throws IndexOutOfRangeException.
            String buf;
            String strfilenamepdf = m_strCurPas + "\\" + "Match.txt";
            String strfilenamepdf2 = m_strCurPas + "\\" + "end.txt";
            String strOutPut = "";
            Int32 nCount = 0;
            StreamReader inFile = new StreamReader(
                                     strfilenamepdf, System.Text.Encoding.GetEncoding("Shift_JIS"));
            // 1行ずつ読み込む
            while (((buf = inFile.ReadLine()) != null))
            {
                String[] strList;
                String[] strList2;
                strList = buf.Split('\t');
                buf = strList[1];
                buf = buf.Replace("@", "\t");
                strList2 = buf.Split('\t');
                //番号確認用
                nCount++;
                Console.WriteLine(nCount);
                for (Int32 i = 0, Count = strList2.Length; i < Count; i++)
                {
                    if (HasExlpData(strList2[i]) == true)
                    {
                        strOutPut += strList[0] + "\t" + strList2[i] + "\n";
                        break;
                    }
                }
            }
            inFile.Close();
            using (StreamWriter outFile = new StreamWriter(strfilenamepdf2))
            {
                outFile.WriteLine(strOutPut);
            }
        }//end TestTool

		/// <summary>
		/// Reads sample.txt lines of word, tab, title; searches the current dictionary and writes
		/// "objectID.key.dataOff.viewPos" for the first hit whose title matches. The values are
		/// declared outside the loop, so a line with no match repeats the previous match, or writes
		/// "..0.0" before any match.
		/// </summary>
		public void TestTool2()
		{
			String buf;
			String word = "";
			String id2 = "";
			String id1 = "";
			String strfilenamepdf = m_strCurPas + "\\" + "sample.txt";
			String strfilenamepdf2 = m_strCurPas + "\\" + "end.txt";
			Int32 dataOff=0;
			Int32 viewPos=0;
			String strOutPut = "";
			Int32 nCount = 0;
			StreamReader inFile = new StreamReader(
									 strfilenamepdf, System.Text.Encoding.GetEncoding("Shift_JIS"));
			// 1行ずつ単語を流し込みます
			while (((buf = inFile.ReadLine()) != null))
			{
				String[] strList;
				strList = buf.Split('\t');

				word = strList[0];
				//番号確認用
				nCount++;
				Console.WriteLine(nCount);

				m_SDK.m_nMaxNum = m_nMaxResult;	//最大100件
				m_SDK.m_nSummaryNum = SetSummaryNum();
				m_SDK.m_fIgnoreCase = m_fIgnoreCase;	//大文字小文字無視
				UInt32 nDicID = (UInt32)m_nCurDicID;	//選択辞書
				Int32 fRelation = 0;						//展開モードは関連検索のとき
				UInt32 dwOption = 0;						//オプションなし
				m_SDK.RSDicSDKDLL_Search(nDicID, word , fRelation , dwOption , m_nFormID );

				UInt32 nSearchNum = m_SDK.RSDicSDKDLL_GetListNum(m_nFormID);
				for (Int32 i = 0; i < nSearchNum; i++)
				{
					//指定したリストのアイテムを取得する
					CWordItemWrap itemData = default(CWordItemWrap);
					m_SDK.RSDicSDKDLL_GetCurItem2(i ,ref itemData,m_nFormID);
					if (itemData.m_title == strList[1])
					{
						CWordWrap	GetWordData = default(CWordWrap);
						//指定したリストのアイテムを取得する
						//本文が取得できるキー値を取得する
						m_SDK.RSDicSDKDLL_GetWord(ref GetWordData);
						id1 = itemData.dwKey.ToString();
						id2 = itemData.dwObjectID.ToString();
						dataOff = (Int32)itemData.dwDataOff;
						viewPos = (Int32)itemData.dwViewPos;
						break;
					}
				}

				strOutPut += id2 + "." ;
				strOutPut += id1 + "." ;
				strOutPut += dataOff.ToString() + "." ;
				strOutPut += viewPos.ToString() + "\n" ;
			}
			inFile.Close();
			using (StreamWriter outFile = new StreamWriter(strfilenamepdf2))
			{
				outFile.WriteLine(strOutPut);
			}
		}//end TestTool2
	}//end Main
}//end namespace DorvoTor.CS
