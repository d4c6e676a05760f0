/*
 * Runs a hidden host form that creates the program's browser windows, stores each in a fixed table
 * by a running index, and routes Windows messages and timer ticks to one of them. The constructor
 * sets up the SDK wrapper and the registry helper, loads saved settings, starts a one-second
 * timer, runs an activation check and then always opens the first window through Show. Show fills
 * each new Main from a saved-settings slot or by copying the active window. Delete disposes closed
 * windows, and when the last one closes it writes the settings of up to five most recently closed
 * windows before closing the host. The public strings strID and strActiveForm hold a window index
 * as text, or "None", and decide which window gets messages and state reports.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using RSDicSDKWrap;
using Microsoft.Win32;
using System.Threading;
using System.IO;
using System.Text;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Runtime;
using System.Web;
using System.ComponentModel.Design;
using System.Reflection.Emit;
using System.Data;

namespace DorvoTor.CS
{
    /// <summary>
    /// Owner of every Main window; it never shows itself and only serves as the message target and
    /// the shared settings store.
    /// </summary>
    public class BrowserMain : Form
    {
        // ウィンドウメッセージ定数
        public const Int32 WM_APP = 32768;
        /// <summary>
        /// Handled in WndProc by GetViewerOpenMsg, which brings an existing window to the front
        /// instead of opening a new one.
        /// </summary>
        public const Int32 RSM_VIEWER_OPEN = WM_APP + 1021;
        /// <summary>
        /// Standard Win32 value for WM_COPYDATA; WndProc reads its payload through COPYDATASTRUCT
        /// and copies it into an RSMSHOWWORDINFO.
        /// </summary>
        public const Int32 WM_COPYDATA = 74;

        // モード変更メッセージ
        public const Int32 RSM_BROWSER_MODE_CHANGE = WM_APP + 1044;

        // 選択語検索メッセージ
        public const Int32 RSM_BROWSER_SELECTION_SEARCH = WM_APP + 1046;

        // ブラウザーの状態メッセージ
        public const Int32 RSM_BROWSER_STATE = WM_APP + 1047;

        // 現在の登録状態取得
        public const UInt32 RSM_BROWSER_GETED = WM_APP + 1048;

        // 新規ウィンドウ生成メッセージ
        public const UInt32 RSM_NEWWINDOW = WM_APP + 1049;

        //参照辞書表示メッセージ
        public const UInt32 RSM_SHOW_WORD = WM_APP + 1004;

        //参照辞書検索メッセージ
        public const UInt32 RSM_SEARCH_WORD = WM_APP + 1003;

        [DllImport("RSLicMan.dll")]
        private static extern bool RSCheckRegisteredLicense();

        /// <summary>
        /// Used only by IsNetworkProtectOffSN, which passes a null target directory, an empty
        /// builder for the result and the registry string with its length as the source.
        /// </summary>
        [DllImport("TcChkSn.dll")]
        private static extern int TCDecodeSerialNumber(
                                        StringBuilder lpTargetDir,   //null nullに
                                        StringBuilder lpbDes,        //格納先
                                        StringBuilder lpbSrc,        //文字列
                                        [MarshalAs(UnmanagedType.I4)] int nLenSrc);   //文字列の長さ

        // メモリコピー転送
        [DllImport("kernel32.dll")]
        private static extern void CopyMemory(IntPtr dst, IntPtr src, int size);

        /// <summary>
        /// WndProc uses this to send a Ctrl+C key sequence to whichever window has focus.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        private IContainer components;
        private System.Windows.Forms.Timer timer_Main;

        /// <summary>
        /// Starts at 1 and is raised by Delete on each close once fPliral has been set, which
        /// happens after the first close that leaves other windows open.
        /// </summary>
        public int nPliral = 1;
        /// <summary>
        /// Registry root passed to the SDK at startup in the constructor.
        /// </summary>
        private string REG_ROOT = "Software\\Gardetro\\SuperDic\\SDK";
        /// <summary>
        /// Length of m_CMainFormList; Show takes a new slot on every call and never reuses a closed
        /// one, so indices run from 0 up to this limit.
        /// </summary>
        private int MaxChilderenNum = 1000;
        /// <summary>
        /// Window index as text, or "None"; ActiveWindow, the selection-search branch of WndProc
        /// and the timer parse it with Int32.Parse, so it must hold a number when those paths run.
        /// </summary>
        public string strID = "None";
        /// <summary>
        /// Window index as text used when no strID applies; Show sets it to "0" the first time it
        /// copies settings from an existing window.
        /// </summary>
        public string strActiveForm = "None";

        public CReg m_CReg;
        /// <summary>
        /// Count of open windows: Show adds one and Delete subtracts one, and reaching zero in
        /// Delete starts the shutdown save.
        /// </summary>
        public int nForms;
        // ブラウザーウィンドウが複数かどうかのフラグ
        public bool fPliral;
        public Main m_Main;
        // 各インスタンスの情報格納クラスのインスタンス
        public SaveList[] m_CSaveList;

        // 引用モジュールのインスタンスの生成
        public CSDKWrap m_SDK;

        public bool fLinkNewWindow;

        // 参照辞書でマウス検索された内容
        public string m_strKeyID;
        public string m_strDictionaryID;
        public string m_strKeyIDSub;
        public int m_nDataOff;
        public int m_nViewPos;

        public string m_strTitle;
        public string m_strHtmlSrc;

        // クローズ中のフラグ
        public bool m_fClosedFlag;

        /// <summary>
        /// Next free slot in m_CMainFormList and also the count of windows ever created; Show
        /// advances it after a window is shown.
        /// </summary>
        public int nRuned;

        /// <summary>
        /// When true, closing the last window also calls ExitRSDict before saving.
        /// </summary>
        public bool m_fRunRSDict;

        // 各インスタンスの設定保存用
        public class SaveList
        {
            /// <summary>
            /// Each field mirrors the Main setting with the same name minus "Save"; SetItem2 copies
            /// them all into a new window, including the viewer size and position that Show does
            /// not copy from other windows.
            /// </summary>
            public int m_nSaveCurDicID;
            public int m_nSaveDataFontSize;
            public bool m_fSaveIgnoreCase;
            public bool m_fSaveIncremental;
            public int m_nSaveIndexFontSize;
            public bool m_fSaveInlineImage;
            public int m_nSaveLink;
            public int m_nSaveMatchMode;
            public int m_nSaveMaxResult;
            public int m_nSaveShowSummary;
            public int m_nSaveViewerHeight;
            public int m_nSaveViewerMaxMinState;
            public int m_nSaveViewerWidth;
            public int m_nSaveViewerXPos;
            public int m_nSaveViewerXPosSpliter;
            public int m_nSaveViewerYPos;
            public bool m_fSaveBookMark;
            public int m_nSaveSearchWordFontSize;
            public string m_strSaveDataBackCol;
            public string m_strSaveDataTextCol;
            public bool m_fSaveEnableMouseSearch;
            public bool m_fSaveEnableSelectionSearch;
            public bool m_fSaveHighLight;
            public bool m_fSaveUseIcon;
        }

        // インスタンスの情報格納クラスのリスト
        private CMainFormList[] m_CMainFormList;

        //起動時にアクティベーション
        public bool m_fActivation;

        /// <summary>
        /// Number of saved entries returned by m_CReg.Road; windows whose index is below it take
        /// settings from m_CSaveList instead of from the active window.
        /// </summary>
        private int nLoadItemNum;

        // WM_COPYDATA用構造体
        [StructLayout(LayoutKind.Sequential)]
        private struct COPYDATASTRUCT
        {
            /// <summary>
            /// Sequential layout in the Win32 COPYDATASTRUCT order, so GetLParam can read the
            /// sender's block directly from the message.
            /// </summary>
            public int dwData;		//送信先で判別したい値
            public int cbData;		//実データのサイズ
            public int data;		//実データのポインタ（ポインタを数値型に格納）
        }

        // ウィンドウが閉じられたときにそのウィンドウIDを格納するリスト
        private System.Collections.Generic.List<int> m_ColClosedFormId;

        // 選択語情報バックアップ
        private IDataObject m_DataBackup;

        /// <summary>
        /// Set by IsActivation; when at least one dictionary key exists, exactly one of the two is
        /// true, and the second flag is passed to the activation dialog.
        /// </summary>
        public bool fMedkatsuyo, fStedmanEx;

        public BrowserMain()
        {
            // Must run first because it creates timer_Main, which the constructor configures
            // below.
            this.InitializeComponent();

            // Places the host off screen, keeps it out of the taskbar and makes it fully
            // transparent, so only the Main windows are visible.
            Left = -100;
            Top = -100;
            ShowInTaskbar = false;
            Opacity = 0;
            // インスタンスの合計＋１
            nForms = 0;
            // The SDK wrapper is created and initialized before any Main exists, since WndProc
            // uses it to copy message data.
            m_SDK = new CSDKWrap();
            // SDKの初期化
            m_SDK.RSDicSDKDLL_Init(null, REG_ROOT);
            // Five save slots, matching the five windows that Delete writes back at shutdown.
            m_CSaveList = new SaveList[5];
            m_CReg = new CReg();
            m_CMainFormList = new CMainFormList[MaxChilderenNum];            
            m_ColClosedFormId = new List<int>();
            // 登録されている個数を参照＋データベースファイル名とフォント設定
            nLoadItemNum = m_CReg.Road(this);
            // Starts the periodic state report in timer_Main_Tick every 1000 ms.
            timer_Main.Enabled = true;
            timer_Main.Interval = 1000;
            
            // When activation is needed the dialog runs first and the check is repeated;
            // m_fActivation ends up true if the second check no longer asks for activation, and
            // the first window opens either way.
            if (IsActivation())
            {                
                // ダイアログを開く
                CStartKeyDlg m_CStartKey_Dlg = new CStartKeyDlg();
                m_CStartKey_Dlg.Open(fStedmanEx);
                if (IsActivation() == false)
                {
                    m_fActivation = true;
                    Show();
                }
                else
                {
                    m_fActivation = false;
                    Show();
                }
            }
            else
            {
                m_fActivation = true;
                Show();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // ネットワークプロテクトの有無　true:無し　false:有り
        public bool IsNetworkProtectOffSN()
        {
            // Reads a serial value from the local machine registry, decodes it and tests one
            // character of the result.
            string REG_KEY_APP = @"SOFTWARE\Gardetro\SuperDic\Application";
            string SERIALKEY = "SerialKey";
            string str;

            // A missing value falls through to the final else and counts as no network protection.
            RegistryKey regkey = Registry.LocalMachine.OpenSubKey(REG_KEY_APP);
            if (regkey.GetValue(SERIALKEY) != null)
            {
                str = (string)regkey.GetValue(SERIALKEY);
                // 復号結果の格納用
                StringBuilder SB1 = new StringBuilder();
                // 処理を受ける文字列の格納用
                StringBuilder SB2 = new StringBuilder(str);

                // 文字のサイズ
                int strsize = str.Length;

                // 復号化
                TCDecodeSerialNumber(null, SB1, SB2, strsize);
                // The decoded text from the native call replaces the raw registry string; its
                // tenth character, at index 9, is the flag read next.
                str = SB1.ToString();

                // ネットワークプロテクトの有無を取得
                str = str.Substring(9, 1);
                // A decoded string whose tenth character is "E" returns false (protection
                // present); any other character returns true.
                if (str == "E")
                {
                    // ネットワークプロテクト有り
                    return false;
                }
                else
                {
                    // ネットワークプロテクト無し
                    return true;
                }
            }
            else
            {
                //指定した値が存在しない場合は、ネットワークプロテクト無しとする(過去のバージョンの場合)
                return true;
            }
        }

        // アクティベーションが必要ならTrueを返す
        public bool IsActivation()
        {
            // Two dictionary registry keys; their presence decides which flag is set and which
            // license file is read later.
            string Key_NAME = @"SOFTWARE\Gardetro\SuperDic\SDK\Dictionary\Medkatuyo.dic";
            string Key_NAME2 = @"SOFTWARE\Gardetro\SuperDic\SDK\Dictionary\Stedman6.dic";
            RegistryKey rKey = Registry.LocalMachine.OpenSubKey(Key_NAME);
            RegistryKey rKey2 = Registry.LocalMachine.OpenSubKey(Key_NAME2);
            // Neither key present returns false before any flag is assigned, so both keep their
            // earlier values.
            if (rKey == null && rKey2 == null)
            {
                // 参照辞書がナシ
                return false;
            }
            else
            {
                // If the second key exists it wins even when both exist: fStedmanEx becomes true
                // and fMedkatsuyo false.
                if (rKey2 == null)
                {
                    fMedkatsuyo = true;
                    fStedmanEx = false;
                }
                else
                {
                    fStedmanEx = true;
                    fMedkatsuyo = false;
                    rKey2.Close();
                }
                if (rKey != null)
                {
                    rKey.Close();
                }
            }
            // ネットワークプロテクトが無い場合は認証させない
            if (IsNetworkProtectOffSN() == false)
            {
                // When IsNetworkProtectOffSN returns false, no activation is requested and the
                // license file is never opened.
                return false;
            }
            // アクティベーション操作されていない場合は認証させない
            string FILE_NAME;
            // The license file name follows the flag chosen above; it is joined to the 32-bit
            // system folder path.
            if (fMedkatsuyo)
            {
                FILE_NAME = @"\rsmedkathulic.ini";
            }
            else
            {
                FILE_NAME = @"\rsstedmanexlic.ini";
            }
            // SystemX86 gives the 32-bit system directory, which on a 32-bit system is the
            // ordinary system directory.
            string SS = Environment.GetFolderPath(Environment.SpecialFolder.SystemX86);
            FILE_NAME = SS + FILE_NAME;
            string strString;
            StreamReader sr = new StreamReader(FILE_NAME);
            bool fWebFlag = false;
            bool fKeyFlag = false;
            // Each line is compared as a whole, so only exact lines "Web=OK" and "Key=OK" count,
            // in any order and anywhere in the file.
            while ((strString = sr.ReadLine()) != null)
            {
                if (strString == "Web=OK")
                {
                    fWebFlag = true;
                }
                if (strString == "Key=OK")
                {
                    fKeyFlag = true;
                }
            }
            sr.Close();
            // Only when both markers were found is activation skipped; one alone still returns
            // true.
            if (fWebFlag == true)
            {
                if (fKeyFlag == true)
                {
                    // アクティベーション操作済みは何もしない
                    return false;
                }
            }

            return true;
        }

        // メインフォームを指定IDのウィンドウをアクティブにする
        public void ActiveWindow()
        {
            // Parses strID as a slot index, so it must hold a number and point at an open window.
            int nID = Int32.Parse(strID);
            m_CMainFormList[nID].m_Main.Activate();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Adds extended style bit 0x80 to the creation parameters of this hidden host
                // window, on top of the off-screen placement set in the constructor.
                cp.ExStyle |= 0x80;
                return cp;
            }
        }

        public void AddSaveList()
        {
        }

        /// <summary>
        /// Creates the save slot for one window; valid ids are 0 to 4, the length of m_CSaveList.
        /// </summary>
        public void makeSaveListItem(int nId)
        {
            m_CSaveList[nId] = new SaveList();
        }

        /// <summary>
        /// Creates a Main in the current slot but neither shows it nor advances nRuned, so the next
        /// Show overwrites the same slot.
        /// </summary>
        public void Show2()
        {
            // メインフォームにメインフォームを登録したオブジェクトを登録する
            m_CMainFormList[nRuned] = new CMainFormList();
            // MainFormを生成
            m_CMainFormList[nRuned].m_Main = new Main(this);
        }

        /// <summary>
        /// Creates the window in slot nRuned, fills its settings, shows it and focuses its text
        /// box, then raises nForms and nRuned.
        /// </summary>
        public void Show()
        {
            // メインフォームにメインフォームを登録したオブジェクトを登録する
            m_CMainFormList[nRuned] = new CMainFormList();
            // MainFormを生成
            m_CMainFormList[nRuned].m_Main = new Main(this);
            // Windows with saved entries get them; for example with nLoadItemNum 2, windows 0 and
            // 1 read m_CSaveList[0] and [1], and window 2 copies from the active window.
            if (nRuned < nLoadItemNum)
            {
                SetItem2(nRuned);
            }
            else
            {
                if (strActiveForm == "None")
                {
                    strActiveForm = "0";
                }
                // With strActiveForm "1", a new window 3 copies window 1's dictionary, fonts,
                // search options and colors; viewer size and position are not copied and keep
                // Main's own values.
                int nID = Int32.Parse(strActiveForm);
                m_CMainFormList[nRuned].m_Main.m_nCurDicID = m_CMainFormList[nID].m_Main.m_nCurDicID;
                m_CMainFormList[nRuned].m_Main.m_nDataFontSize = m_CMainFormList[nID].m_Main.m_nDataFontSize;
                m_CMainFormList[nRuned].m_Main.m_fIgnoreCase = m_CMainFormList[nID].m_Main.m_fIgnoreCase;
                m_CMainFormList[nRuned].m_Main.m_fIncremental = m_CMainFormList[nID].m_Main.m_fIncremental;
                m_CMainFormList[nRuned].m_Main.m_nIndexFontSize = m_CMainFormList[nID].m_Main.m_nIndexFontSize;
                m_CMainFormList[nRuned].m_Main.m_fInlineImage = m_CMainFormList[nID].m_Main.m_fInlineImage;
                m_CMainFormList[nRuned].m_Main.m_nLink = m_CMainFormList[nID].m_Main.m_nLink;
                m_CMainFormList[nRuned].m_Main.m_nMatchMode = m_CMainFormList[nID].m_Main.m_nMatchMode;
                m_CMainFormList[nRuned].m_Main.m_nMaxResult = m_CMainFormList[nID].m_Main.m_nMaxResult;
                m_CMainFormList[nRuned].m_Main.m_nShowSummary = m_CMainFormList[nID].m_Main.m_nShowSummary;
                m_CMainFormList[nRuned].m_Main.m_fBookMark = m_CMainFormList[nID].m_Main.m_fBookMark;
                m_CMainFormList[nRuned].m_Main.m_strDataBackCol = m_CMainFormList[nID].m_Main.m_strDataBackCol;
                m_CMainFormList[nRuned].m_Main.m_strDataTextCol = m_CMainFormList[nID].m_Main.m_strDataTextCol;
                m_CMainFormList[nRuned].m_Main.m_fEnableMouseSearch = m_CMainFormList[nID].m_Main.m_fEnableMouseSearch;
                m_CMainFormList[nRuned].m_Main.m_fEnableSelectionSearch = m_CMainFormList[nID].m_Main.m_fEnableSelectionSearch;
                m_CMainFormList[nRuned].m_Main.m_fHighLight = m_CMainFormList[nID].m_Main.m_fHighLight;
                m_CMainFormList[nRuned].m_Main.m_fUseIcon = m_CMainFormList[nID].m_Main.m_fUseIcon;
            }
            // Settings are assigned before Show so the window starts with them.
            m_CMainFormList[nRuned].m_Main.Show();
            m_CMainFormList[nRuned].m_Main.m_CTextBox.m_Textbox.Focus();

            // 最初のウィンドウの場合はウィンドウクラス名を登録
            if (nRuned == 0)
            {
                // Only for the first window: its runtime window class name is read and used to
                // build class names for the edit box and tab control.
                CFileControls m_CConts = new CFileControls();
                string className = m_CConts.GetMyWinodwClassName(m_CMainFormList[nRuned].m_Main);
                if (className != "")
                {
                    string StrMain = className;
                    // Removes the form-class prefix and keeps the suffix; for a name
                    // "WindowsForms10.Window.8.app.X", the text box class becomes
                    // "WindowsForms10.EDIT.app.X".
                    className = className.Replace("WindowsForms10.Window.8.app.", "");
                    string StrTextBox = "WindowsForms10.EDIT.app." + className;
                    string StrCustomUserTab = "WindowsForms10.SysTabControl32.app." + className;
                    // An empty class name skips this, so nothing is stored in the registry.
                    m_CReg.SetClassName(StrMain, StrTextBox, StrCustomUserTab);
                }
            }

            // Counters are raised only after the window is shown, so nRuned still pointed at the
            // new slot for all the steps above.
            nForms++;
            nRuned++;
        }

        /// <summary>
        /// The parameter hides the field of the same name; it copies 23 settings from
        /// m_CSaveList[nRuned], so that slot must have been made for this index.
        /// </summary>
        public void SetItem2(int nRuned)
        {
            m_CMainFormList[nRuned].m_Main.m_nCurDicID = m_CSaveList[nRuned].m_nSaveCurDicID;
            m_CMainFormList[nRuned].m_Main.m_nDataFontSize = m_CSaveList[nRuned].m_nSaveDataFontSize;
            m_CMainFormList[nRuned].m_Main.m_fIgnoreCase = m_CSaveList[nRuned].m_fSaveIgnoreCase;
            m_CMainFormList[nRuned].m_Main.m_fIncremental = m_CSaveList[nRuned].m_fSaveIncremental;
            m_CMainFormList[nRuned].m_Main.m_nIndexFontSize = m_CSaveList[nRuned].m_nSaveIndexFontSize;
            m_CMainFormList[nRuned].m_Main.m_fInlineImage = m_CSaveList[nRuned].m_fSaveInlineImage;
            m_CMainFormList[nRuned].m_Main.m_nLink = m_CSaveList[nRuned].m_nSaveLink;
            m_CMainFormList[nRuned].m_Main.m_nMatchMode = m_CSaveList[nRuned].m_nSaveMatchMode;
            m_CMainFormList[nRuned].m_Main.m_nMaxResult = m_CSaveList[nRuned].m_nSaveMaxResult;
            m_CMainFormList[nRuned].m_Main.m_nShowSummary = m_CSaveList[nRuned].m_nSaveShowSummary;
            m_CMainFormList[nRuned].m_Main.m_nViewerHeight = m_CSaveList[nRuned].m_nSaveViewerHeight;
            m_CMainFormList[nRuned].m_Main.m_nViewerMaxMinState = m_CSaveList[nRuned].m_nSaveViewerMaxMinState;
            m_CMainFormList[nRuned].m_Main.m_nViewerWidth = m_CSaveList[nRuned].m_nSaveViewerWidth;
            m_CMainFormList[nRuned].m_Main.m_nViewerXPos = m_CSaveList[nRuned].m_nSaveViewerXPos;
            m_CMainFormList[nRuned].m_Main.m_nViewerXPosSpliter = m_CSaveList[nRuned].m_nSaveViewerXPosSpliter;
            m_CMainFormList[nRuned].m_Main.m_nViewerYPos = m_CSaveList[nRuned].m_nSaveViewerYPos;
            m_CMainFormList[nRuned].m_Main.m_fBookMark = m_CSaveList[nRuned].m_fSaveBookMark;
            m_CMainFormList[nRuned].m_Main.m_strDataBackCol = m_CSaveList[nRuned].m_strSaveDataBackCol;
            m_CMainFormList[nRuned].m_Main.m_strDataTextCol = m_CSaveList[nRuned].m_strSaveDataTextCol;
            m_CMainFormList[nRuned].m_Main.m_fEnableMouseSearch = m_CSaveList[nRuned].m_fSaveEnableMouseSearch;
            m_CMainFormList[nRuned].m_Main.m_fEnableSelectionSearch = m_CSaveList[nRuned].m_fSaveEnableSelectionSearch;
            m_CMainFormList[nRuned].m_Main.m_fHighLight = m_CSaveList[nRuned].m_fSaveHighLight;
            m_CMainFormList[nRuned].m_Main.m_fUseIcon = m_CSaveList[nRuned].m_fSaveUseIcon;
        }

        // フォームを閉じたときの操作
        public void Delete(Main ClosingMain)
        {
            // The closing window's Name holds its slot index as text, and that is how it is found
            // in the table.
            int nIndex = Int32.Parse(ClosingMain.Name);
            // The form is disposed, but its slot keeps the reference, which the shutdown save
            // below still reads from.
            m_CMainFormList[nIndex].m_Main.Dispose();

            // ウィンドウが閉じられたものを登録する
            m_ColClosedFormId.Add(nIndex);
            // ウィンドウ数を減らす
            nForms--;

            CFileControls m_CConts = new CFileControls();

            // Raised on every close that comes after a close which left windows open.
            if (fPliral == true)
            {
                nPliral++;
            }

            // Last window closed: saves settings and then closes the host.
            if (nForms == 0)
            {
                if (m_fRunRSDict == true)
                {
                    m_CConts.ExitRSDict();
                }
                // 循環文で使用する
                int ColCount = m_ColClosedFormId.Count;
                // Only the last five iterations write. With 7 closed ids, i from 2 to 6 gives nCol
                // 5 to 1 and writes ids at list positions 6, 5, 4, 3, 2 to save slots 0 to 4, so
                // the most recently closed window goes to slot 0.
                int nWriteCount = 0;
                for (int i = 0; i < ColCount; i++)
                {
                    // 最終段から５個を書き込む
                    int nCol = ColCount - i;
                    if (nCol <= 5)
                    {
                        int nIndex2 = m_ColClosedFormId[ColCount - 1 - nWriteCount];
                        m_CReg.Save(m_CMainFormList[nIndex2].m_Main, nWriteCount);
                        // 何回書き込んだか数える
                        nWriteCount++;
                    }
                }

                // Closing the host form ends the program's message loop after the settings are
                // written.
                Close();
            }
            else
            {
                // Marks that more than one window has existed, so later closes raise nPliral.
                fPliral = true;
            }
        }

        // ビューワーウィンドウを開くメッセージ
        public void GetViewerOpenMsg()
        {
            // strID takes precedence; strActiveForm is used only when strID is "None", and nothing
            // happens if both are "None".
            if (strID != "None")
            {
                int nID = int.Parse(strID);
                m_CMainFormList[nID].m_Main.Activate();
                return;
            }
            if (strActiveForm != "None")
            {
                int nID = int.Parse(strActiveForm);
                m_CMainFormList[nID].m_Main.Activate();
            }
        }

        // WndProc
        protected override void WndProc(ref Message m)
        {
            //WM_COPYDATAが送られてきたとき
            if (m.Msg == WM_COPYDATA)
            {
                // The lParam points to the sender's copy structure, and GetLParam reads it into a
                // managed copy.
                COPYDATASTRUCT cds = new COPYDATASTRUCT();
                cds = (COPYDATASTRUCT)m.GetLParam(cds.GetType());

                //メモリ転送
                RSMSHOWWORDINFO ShowWordInfo = new RSMSHOWWORDINFO();
                // The SDK copies cbData bytes from the sender's data pointer into ShowWordInfo
                // before the message type is checked, so every branch works with the same filled
                // structure.
                m_SDK.RSDicSDKDLL_CopyMemory(cds.data, cds.cbData, ref ShowWordInfo);

                // 参照辞書にてマウス検索を行っている場合
                if (cds.dwData == RSM_SHOW_WORD)
                {
                    // For a show-word message strID is preferred, with strActiveForm as fallback;
                    // other dwData values go only to strActiveForm.
                    if (strID != "None")
                    {
                        int nID = int.Parse(strID);
                        m_CMainFormList[nID].m_Main.ShowRSMouseData(ShowWordInfo);
                    }
                    else if (strActiveForm != "None")
                    {
                        int nID = int.Parse(strActiveForm);
                        m_CMainFormList[nID].m_Main.ShowRSMouseData(ShowWordInfo);
                    }
                }
                else
                {
                    if (strActiveForm != "None")
                    {
                        int nID = int.Parse(strActiveForm);
                        m_CMainFormList[nID].m_Main.ShowRSMouseData(ShowWordInfo);
                    }
                }
            }
            // ビューワーウィンドウを開くメッセージ
            else if (m.Msg == RSM_VIEWER_OPEN)
            {
                GetViewerOpenMsg();
            }
            // 選択語検索メッセージ
            else if (m.Msg == RSM_BROWSER_SELECTION_SEARCH)
            {
                // クリップボードのデータを保持
                IDataObject iData = Clipboard.GetDataObject();
                // 前回のデータと異なるかの判定
                if (m_DataBackup != iData)
                {
                    // 新規コピーの情報を記録する
                    m_DataBackup = iData;
                    if (m_DataBackup.GetDataPresent(DataFormats.Text))
                    {
                        string strOldClipData = (string)m_DataBackup.GetData(DataFormats.Text);
                    }
                }
                // Ctrl+Cをキー操作で行う
                keybd_event(0xA2, 0, 0, 0);     //VK_CONTROL
                // Presses Control and C and then sends the same keys with flag 2 in reverse order,
                // so the text selected in the focused window is copied to the clipboard.
                keybd_event(0x43, 0, 0, 0);     //'C'
                keybd_event(0x43, 0, 2, 0);
                keybd_event(0xA2, 0, 2, 0);
                // 少し間をあけないと検索文字がひとつ前の値になる
                Thread.Sleep(500);
                // クリップボードの値を取得し検索文字に設定
                IDataObject iData2 = Clipboard.GetDataObject();
                // テキストの形式があるかどうかを調べる
                if (iData2.GetDataPresent(DataFormats.Text))
                {
                    // When the clipboard holds text, it replaces the contents of window strID's
                    // search box and the search runs at once; strID must hold a number here.
                    int nId = Int32.Parse(strID);
                    m_CMainFormList[nId].m_Main.m_CTextBox.m_Textbox.Clear();
                    m_CMainFormList[nId].m_Main.m_CTextBox.TextBox_Paste();

                    // そのまま検索
                    m_CMainFormList[nId].m_Main.Search();
                }
                Thread.Sleep(500);
            }
            // ブラウザーの状態メッセージ
            else if (m.Msg == RSM_BROWSER_STATE)
            {
            }
            // 新規ウィンドウ生成メッセージ
            else if (m.Msg == RSM_NEWWINDOW)
            {
                // A new-window request opens one more window through the same path as startup,
                // copying settings from the active window once saved entries are used up.
                Show();
            }

            //元のウィンドウプロシージャのメッセージ処理をする
            base.WndProc(ref m);
        }

        // タイマー
        private void timer_Main_Tick(object sender, System.EventArgs e)
        {
            CFileControls m_CConts;
            // With no window id, the timer only calls SendToRSDict with both arguments false and
            // skips the state report.
            if (strID == "None")
            {
                m_CConts = new CFileControls();
                m_CConts.SendToRSDict(false, false);
                return;
            }
            m_CConts = new CFileControls();
            // Reports the dictionary id of window strID on each one-second tick.
            int nId = Int32.Parse(strID);
            int nGetDictID = m_CMainFormList[nId].m_Main.m_nCurDicID;
            // ブラウザーの状態を本体へ送る
			m_CConts.SendBrowserState(nGetDictID);
        }

        /// <summary>
        /// Holder for one Main so the table can keep a slot per window.
        /// </summary>
        private class CMainFormList
        {
            public Main m_Main;
        }

        /// <summary>
        /// Creates the timer and wires its Tick handler; the interval and enabling are set in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();                
            this.timer_Main = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer_Main
            // 
            this.timer_Main.Tick += new System.EventHandler(this.timer_Main_Tick);
            // 
            // BrowserMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(116, 0);
            this.Location = new System.Drawing.Point(-100, -100);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BrowserMain";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "DorvoTorCSMainForm";
            this.WindowState = FormWindowState.Minimized;
            this.ResumeLayout(false);
        }
    }
}
