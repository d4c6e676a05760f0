/*
 * Stores one settings block per browser window in the current user's registry, as numbered Window
 * subkeys plus a Count value, and reads them back into BrowserMain's save list. Booleans are
 * written as 1 or 0 and read back as nonzero checks. Save sets Count to n+1 on every call, so
 * windows must be saved in ascending order for Count to cover them all. SetClassName writes three
 * window class names under a separate key.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DorvoTor.CS
{
	/// <summary>
	/// ウィンドウ毎の設定をレジストリ(HKCU)に保存・読込します
	/// </summary>
	public class CReg
	{
		private const string REG_BROWSER = "Software\\Gardetro\\SuperDic\\Browser";
		private const string REG_SDK = "Software\\Gardetro\\SuperDic\\SDK";
		private const string COUNT = "Count";

		/// <summary>
		/// 保存されているウィンドウ数(最大はm_CSaveListの個数)を返し、その設定をm_CSaveListに読み込みます
		/// </summary>
		public int Road(BrowserMain BMain)
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey(REG_BROWSER);
			if (key == null)
			{
				return 0;
			}
			// Count is capped by the save list's length; for example, a stored Count of 5 with a
			// list of 3 reads only Window0 to Window2.
			int nCount = Math.Min((int)key.GetValue(COUNT, 0), BMain.m_CSaveList.Length);
			for (int i = 0; i < nCount; i++)
			{
				RegistryKey win = key.OpenSubKey("Window" + i);
				if (win == null)
				{
					// A missing subkey stops reading early, and the returned count is the number
					// read, e.g. Count 3 with Window1 absent gives 1.
					nCount = i;
					break;
				}
				// Slot i is prepared by makeSaveListItem before it is taken from m_CSaveList and
				// filled.
				BMain.makeSaveListItem(i);
				BrowserMain.SaveList item = BMain.m_CSaveList[i];
				// Each value is cast straight to int or string, so it must have been stored with
				// that type, as Save does.
				item.m_nSaveCurDicID = (int)win.GetValue("CurDicID");
				item.m_nSaveDataFontSize = (int)win.GetValue("DataFontSize");
				item.m_fSaveIgnoreCase = (int)win.GetValue("IgnoreCase") != 0;
				item.m_fSaveIncremental = (int)win.GetValue("Incremental") != 0;
				item.m_nSaveIndexFontSize = (int)win.GetValue("IndexFontSize");
				item.m_fSaveInlineImage = (int)win.GetValue("InlineImage") != 0;
				item.m_nSaveLink = (int)win.GetValue("Link");
				item.m_nSaveMatchMode = (int)win.GetValue("MatchMode");
				item.m_nSaveMaxResult = (int)win.GetValue("MaxResult");
				item.m_nSaveShowSummary = (int)win.GetValue("ShowSummary");
				item.m_nSaveViewerHeight = (int)win.GetValue("ViewerHeight");
				item.m_nSaveViewerMaxMinState = (int)win.GetValue("ViewerMaxMinState");
				item.m_nSaveViewerWidth = (int)win.GetValue("ViewerWidth");
				item.m_nSaveViewerXPos = (int)win.GetValue("ViewerXPos");
				item.m_nSaveViewerXPosSpliter = (int)win.GetValue("ViewerXPosSpliter");
				item.m_nSaveViewerYPos = (int)win.GetValue("ViewerYPos");
				item.m_fSaveBookMark = (int)win.GetValue("BookMark") != 0;
				item.m_strSaveDataBackCol = (string)win.GetValue("DataBackCol");
				item.m_strSaveDataTextCol = (string)win.GetValue("DataTextCol");
				item.m_fSaveEnableMouseSearch = (int)win.GetValue("EnableMouseSearch") != 0;
				item.m_fSaveEnableSelectionSearch = (int)win.GetValue("EnableSelectionSearch") != 0;
				item.m_fSaveHighLight = (int)win.GetValue("HighLight") != 0;
				item.m_fSaveUseIcon = (int)win.GetValue("UseIcon") != 0;
				win.Close();
			}
			key.Close();
			return nCount;
		}

		/// <summary>
		/// ウィンドウの設定をn番目に書き込み、保存数をn+1にします
		/// </summary>
		public void Save(Main main, int n)
		{
			// CreateSubKey opens the key if it exists and creates it otherwise, so saving also
			// works on a first run.
			RegistryKey key = Registry.CurrentUser.CreateSubKey(REG_BROWSER);
			RegistryKey win = key.CreateSubKey("Window" + n);
			win.SetValue("CurDicID", main.m_nCurDicID);
			win.SetValue("DataFontSize", main.m_nDataFontSize);
			win.SetValue("IgnoreCase", main.m_fIgnoreCase ? 1 : 0);
			win.SetValue("Incremental", main.m_fIncremental ? 1 : 0);
			win.SetValue("IndexFontSize", main.m_nIndexFontSize);
			win.SetValue("InlineImage", main.m_fInlineImage ? 1 : 0);
			win.SetValue("Link", main.m_nLink);
			win.SetValue("MatchMode", main.m_nMatchMode);
			win.SetValue("MaxResult", main.m_nMaxResult);
			win.SetValue("ShowSummary", main.m_nShowSummary);
			win.SetValue("ViewerHeight", main.m_nViewerHeight);
			win.SetValue("ViewerMaxMinState", main.m_nViewerMaxMinState);
			win.SetValue("ViewerWidth", main.m_nViewerWidth);
			win.SetValue("ViewerXPos", main.m_nViewerXPos);
			win.SetValue("ViewerXPosSpliter", main.m_nViewerXPosSpliter);
			win.SetValue("ViewerYPos", main.m_nViewerYPos);
			win.SetValue("BookMark", main.m_fBookMark ? 1 : 0);
			win.SetValue("DataBackCol", main.m_strDataBackCol);
			win.SetValue("DataTextCol", main.m_strDataTextCol);
			win.SetValue("EnableMouseSearch", main.m_fEnableMouseSearch ? 1 : 0);
			win.SetValue("EnableSelectionSearch", main.m_fEnableSelectionSearch ? 1 : 0);
			win.SetValue("HighLight", main.m_fHighLight ? 1 : 0);
			win.SetValue("UseIcon", main.m_fUseIcon ? 1 : 0);
			win.Close();
			// Count is written after the subkey; for example, saving n = 2 sets Count to 3, and a
			// later Save with n = 0 would lower it to 1.
			key.SetValue(COUNT, n + 1);
			key.Close();
		}

		/// <summary>
		/// 辞書プログラムが参照するウィンドウクラス名をSDKのキーに書き込みます
		/// </summary>
		public void SetClassName(string main, string textbox, string tab)
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(REG_SDK);
			key.SetValue("BrowserClassName", main);
			key.SetValue("BrowserEditClassName", textbox);
			key.SetValue("BrowserTabClassName", tab);
			key.Close();
		}
	}
}
