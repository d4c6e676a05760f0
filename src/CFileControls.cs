/*
 * Starts and stops the external dictionary program, and posts docking and state messages to its
 * window, which it finds by title. It also lists other programs' visible, titled windows so that
 * one can be moved aside. The launched process is held in a static field, so every instance acts
 * on the same process. InitFileControls must run first, because launching reads Main's folder.
 * GetProsecc fills m_window, which SetWinodowPosition indexes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace DorvoTor.CS
{
	/// <summary>
	/// 辞書プログラム(RSDict.exe)との連携と、他のプログラムのウィンドウ操作
	/// </summary>
	public class CFileControls
	{
		public class CWindow { public string strWindowTitle; public IntPtr hWnd; }
		public CWindow[] m_window;
		public Main m_Main;

		private const string RSDICT_FILE_NAME = "RSDict.exe";
		// 辞書プログラム(タッチ検索)のウィンドウタイトル
		private const string RSDICT_WINDOW_TITLE = "タッチ検索";
		private const int WM_CLOSE = 0x0010;
		private const int SW_RESTORE = 9;

		// 起動した辞書プログラム(どのインスタンスからも終了できるように共有)
		private static Process m_RSDictProcess;

		private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);
		[DllImport("user32.dll")]
		private static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);
		[DllImport("user32.dll")]
		private static extern bool IsWindowVisible(IntPtr hWnd);
		[DllImport("user32.dll")]
		private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);
		[DllImport("user32.dll")]
		private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
		[DllImport("user32.dll")]
		private static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

		public void InitFileControls(Main Main_Form)
		{
			m_Main = Main_Form;
		}

		/// <summary>
		/// 辞書プログラムを起動します(起動済みなら何もしません)
		/// </summary>
		public void RunRSDict()
		{
			// A new process starts only if none was started or the last one has exited, so
			// repeated calls don't launch duplicates; the Main flag is set either way.
			if (m_RSDictProcess == null || m_RSDictProcess.HasExited)
			{
				ProcessStartInfo info = new ProcessStartInfo(Path.Combine(m_Main.m_strCurPas, RSDICT_FILE_NAME));
				// With shell execute off, the file is run directly as an executable, and the
				// working directory is set to the same folder.
				info.UseShellExecute = false;
				info.WorkingDirectory = m_Main.m_strCurPas;
				m_RSDictProcess = Process.Start(info);
			}
			m_Main.m_BMain.m_fRunRSDict = true;
		}

		/// <summary>
		/// 起動した辞書プログラムを終了します
		/// </summary>
		public void ExitRSDict()
		{
			if (m_RSDictProcess == null)
			{
				return;
			}
			if (!m_RSDictProcess.HasExited)
			{
				// WM_CLOSE is posted, not sent, so the program closes on its own. WaitForExit then
				// allows up to 5 seconds in either case, and the field is cleared even if the
				// process is still running.
				IntPtr hWnd = FindWindow(null, RSDICT_WINDOW_TITLE);
				// ウィンドウに閉じるメッセージが届かない場合はプロセスを終了します
				if (hWnd == IntPtr.Zero || !PostMessage(hWnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero))
				{
					m_RSDictProcess.Kill();
				}
				m_RSDictProcess.WaitForExit(5000);
			}
			m_RSDictProcess = null;
		}

		/// <summary>
		/// ドッキング状態を辞書プログラムへ送ります(起動していなければ何もしません)
		/// </summary>
		public void SendToRSDict(bool fDock, bool fFlag)
		{
			IntPtr hWnd = FindWindow(null, RSDICT_WINDOW_TITLE);
			if (hWnd == IntPtr.Zero)
			{
				return;
			}
			// Both flags travel as 1 or 0 in wParam and lParam; the post returns at once, without
			// waiting for the program to handle it.
			PostMessage(hWnd, BrowserMain.RSM_BROWSER_MODE_CHANGE, (IntPtr)(fDock ? 1 : 0), (IntPtr)(fFlag ? 1 : 0));
		}

		/// <summary>
		/// ドッキング中のウィンドウの辞書IDを辞書プログラムへ送ります(起動していなければ何もしません)
		/// </summary>
		public void SendBrowserState(int dictionaryId)
		{
			IntPtr hWnd = FindWindow(null, RSDICT_WINDOW_TITLE);
			if (hWnd == IntPtr.Zero)
			{
				return;
			}
			PostMessage(hWnd, BrowserMain.RSM_BROWSER_STATE, (IntPtr)dictionaryId, IntPtr.Zero);
		}

		public string GetMyWinodwClassName(Form form)
		{
			StringBuilder sb = new StringBuilder(256);
			// A return of 0 means the call failed, and an empty string is returned; longer names
			// are cut to fit the 256-character buffer.
			if (GetClassName(form.Handle, sb, sb.Capacity) == 0)
			{
				return "";
			}
			return sb.ToString();
		}

		/// <summary>
		/// 他のプログラムの表示中でタイトルのあるウィンドウを集め、その数を返します
		/// </summary>
		public int GetProsecc()
		{
			List<CWindow> list = new List<CWindow>();
			uint nMyId = (uint)Process.GetCurrentProcess().Id;
			EnumWindows(delegate(IntPtr hWnd, IntPtr lParam)
			{
				uint nId;
				GetWindowThreadProcessId(hWnd, out nId);
				// Windows of this process and hidden windows are skipped; returning true keeps the
				// enumeration going over all top-level windows.
				if (nId == nMyId || !IsWindowVisible(hWnd))
				{
					return true;
				}
				StringBuilder sb = new StringBuilder(256);
				if (GetWindowText(hWnd, sb, sb.Capacity) > 0)
				{
					CWindow window = new CWindow();
					window.strWindowTitle = sb.ToString();
					window.hWnd = hWnd;
					list.Add(window);
				}
				return true;
			}, IntPtr.Zero);
			m_window = list.ToArray();
			return m_window.Length;
		}

		/// <summary>
		/// 指定したウィンドウを画面の左3/4に配置します(右1/4はドッキングした検索ウィンドウ)
		/// </summary>
		public void SetWinodowPosition(int i)
		{
			Rectangle bounds = Screen.PrimaryScreen.Bounds;
			IntPtr hWnd = m_window[i].hWnd;
			ShowWindow(hWnd, SW_RESTORE);
			// Width is three quarters of the primary screen width, divided first, e.g. 1366 gives
			// 341 and then 1023. Height is the working area, which leaves out the taskbar.
			// Restoring first lets a minimized or maximized window be moved.
			MoveWindow(hWnd, 0, 0, bounds.Width / 4 * 3, Screen.PrimaryScreen.WorkingArea.Height, true);
		}
	}
}
