/*
 * Builds the main form's top toolbar from a strip of 32-pixel images and routes each button click
 * to the main form by the button's image index. InitToolBar creates one button per image, with
 * separators between groups, and drops the last button when m_fHasMedKatsuyo is false. It then
 * attaches two drop-down menus: button 7 lists running windows or opens a file, and button 8 picks
 * the search match mode. ChengeBrowserPos toggles the main form between its normal layout and a
 * narrow strip on the right of the screen, keeping the normal bounds in the main form's log fields
 * and the prior window state here.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using LorvaVia.Engine.IPCommon;
using RSDicSDKWrap;
using DorvoTor.CS;
using DorvoTor.CS.Properties;

namespace DorvoTor.CS
{
	public class CToolBar
	{
		public void InitToolBar(Main Main_Form)
		{
			this.WindowState = FormWindowState.Normal;
			this.m_Main = Main_Form;
			// AddStrip cuts the bitmap into 32x32 images, so the bitmap's width sets how many
			// buttons exist; black pixels become transparent.
			Bitmap value = new Bitmap(base.GetType(), "Toolbar.bmp");
			ImageList imageList = new ImageList();
			imageList.ImageSize = new Size(32, 32);
			imageList.TransparentColor = Color.Black;
			imageList.Images.AddStrip(value);
			this.m_nToolBarNum = imageList.Images.Count;
			this.m_ToolBar = new ToolBar();
			this.m_ToolBar.MaximumSize = new Size(3000, 85);
			this.m_ToolBar.Appearance = ToolBarAppearance.Flat;
			this.m_ToolBar.BorderStyle = BorderStyle.None;
			this.m_ToolBar.Dock = DockStyle.Top;
			this.m_ToolBar.ButtonClick += this.ToolBarBtn_Clicked;
			this.m_ToolBar.ImageList = imageList;
			this.m_ToolBarBtnArray = new ToolBarButton[this.m_nToolBarNum];
			// This leading separator comes before every button.
			ToolBarButton value2 = new ToolBarButton
			{
				Style = ToolBarButtonStyle.Separator
			};
			this.m_ToolBar.Buttons.Add(value2);
			// Only a missing m_fHasMedKatsuyo lowers the count; the Stedman flag on its own
			// changes nothing. Lowering the count removes the last image's button, while the array
			// keeps its original length.
			if (!this.m_Main.m_fHasMedKatsuyo || !this.m_Main.m_fHasStedman6)
			{
				if (!this.m_Main.m_fHasMedKatsuyo)
				{
					this.m_nToolBarNum--;
				}
			}
			// ImageIndex equals the array slot, which ToolBarBtn_Clicked depends on. The tooltip
			// is read from the same slot, so m_strToolTips must follow the order of the image
			// strip.
			for (int i = 0; i < this.m_nToolBarNum; i++)
			{
				this.AddSeparator(i);
				this.m_ToolBarBtnArray[i] = new ToolBarButton();
				this.m_ToolBarBtnArray[i].ImageIndex = i;
				this.m_ToolBarBtnArray[i].ToolTipText = this.m_strToolTips[i];
				this.m_ToolBar.Buttons.Add(this.m_ToolBarBtnArray[i]);
			}
			// Slots 7 and 8 must exist, so the strip needs at least nine images after any drop.
			this.m_ToolBarBtnArray[7].Style = ToolBarButtonStyle.DropDownButton;
			ContextMenu value3 = new ContextMenu();
			this.m_DropDownSearchFile = new MenuItem();
			this.m_DropDownSearchFile.Text = Resources.STR_RUNNINGFILE;
			// Select rather than Click is used, so the submenu is rebuilt each time the item is
			// highlighted.
			this.m_DropDownSearchFile.Select += this.DropDownSearchFile_Select;
			value3.MenuItems.Add(this.m_DropDownSearchFile);
			MenuItem value4 = new MenuItem
			{
				Text = Resources.STR_BROWSE
			};
			value4.Click += this.DropDownFileOpen_Click;
			value3.MenuItems.Add(value4);
			this.m_ToolBarBtnArray[7].DropDownMenu = value3;
			this.m_ToolBarBtnArray[8].Style = ToolBarButtonStyle.DropDownButton;
			ContextMenu value5 = new ContextMenu();
			// Popup refreshes the check marks from m_nMatchMode each time the menu opens.
			value5.Popup += this.menuSearch_Popup;
			this.m_DropDownSearchAI.Text = Resources.STR_MENU_AI;
			this.m_DropDownSearchPerfect.Text = Resources.STR_MENU_PERFECT;
			this.m_DropDownSearchPrefix.Text = Resources.STR_MENU_PREFIX;
			this.m_DropDownSearchSuffix.Text = Resources.STR_MENU_SUFFIX;
			this.m_DropDownSearchFts.Text = Resources.STR_MENU_FTS;
			this.m_DropDownSearchAI.Click += this.DropDownSearchAI_Click;
			this.m_DropDownSearchPerfect.Click += this.DropDownSearchPerfect_Click;
			this.m_DropDownSearchPrefix.Click += this.DropDownSearchPrefix_Click;
			this.m_DropDownSearchSuffix.Click += this.DropDownSearchSuffix_Click;
			this.m_DropDownSearchFts.Click += this.DropDownSearchFts_Click;
			value5.MenuItems.Add(this.m_DropDownSearchAI);
			value5.MenuItems.Add(this.m_DropDownSearchPerfect);
			value5.MenuItems.Add(this.m_DropDownSearchPrefix);
			value5.MenuItems.Add(this.m_DropDownSearchSuffix);
			value5.MenuItems.Add(this.m_DropDownSearchFts);
			this.m_ToolBarBtnArray[8].DropDownMenu = value5;
			Main_Form.Controls.Add(this.m_ToolBar);
			// The sound button starts disabled until SoundBtnState(true) is called.
			this.ReSetToolBar(0);
			this.SoundBtnState(false);
		}

		/// <summary>
		/// Adds a separator before every button except ids 0, 3 and 4, and returns whether one was
		/// added; ids 1 and 2 take the default path. For ten buttons the bar reads: separator, 0,
		/// separator, 1, separator, 2, 3, 4, separator, 5, separator, 6, and so on.
		/// </summary>
		private bool AddSeparator(int nId)
		{
			switch (nId)
			{
			case 0:
			case 3:
			case 4:
				break;
			case 1:
			case 2:
			default:
			{
				ToolBarButton value = new ToolBarButton();
				value.Style = ToolBarButtonStyle.Separator;
				this.m_ToolBar.Buttons.Add(value);
				return true;
			}
			}

			return false;
		}

		/// <summary>
		/// Returns false only when m_BMain.strID is not "None" while leaving vertical layout, after
		/// activating that window. Otherwise it toggles the layout, flips button 7's pushed look,
		/// calls SendToRSDict with the new mode, resets the status bar and returns true.
		/// </summary>
		public bool ChengeBrowserPos()
		{
			if (this.m_Main.m_splitContainer.Orientation.ToString() == "Horizontal")
			{
				// Leaving strip mode: the saved window state, location and size are reapplied.
				this.m_ToolBarBtnArray[7].Pushed = !this.m_ToolBarBtnArray[7].Pushed;
				if (this.m_Main.WindowState == FormWindowState.Maximized)
				{
					this.m_Main.WindowState = FormWindowState.Normal;
				}
				this.m_Main.m_BMain.strID = "None";
				this.m_Main.WindowState = this.WindowState;
				this.m_Main.Location = this.m_Main.m_LocationLog;
				this.m_Main.Size = this.m_Main.m_SizeLog;
				this.m_Main.m_splitContainer.Orientation = Orientation.Vertical;
				// Splits the restored width roughly in half: a saved width of 800 gives 800 / 2 -
				// 30 = 370.
				this.m_Main.m_splitContainer.SplitterDistance = this.m_Main.m_SizeLog.Width / 2 - 30;
				this.m_Main.MinimumSize = new Size(230, 0);
				this.m_Main.m_splitContainer.Panel1MinSize = 200;
				this.m_Main.m_CFileControls.SendToRSDict(false, false);
			}
			else
			{
				// Entering strip mode is refused while m_BMain.strID names a window other than
				// "None".
				if (this.m_Main.m_BMain.strID != "None")
				{
					this.m_Main.m_BMain.ActiveWindow();
					return false;
				}
				this.m_ToolBarBtnArray[7].Pushed = !this.m_ToolBarBtnArray[7].Pushed;
				// The state is saved before unmaximizing, so a form that was maximized returns
				// maximized when strip mode ends.
				this.WindowState = this.m_Main.WindowState;
				if (this.m_Main.WindowState == FormWindowState.Maximized)
				{
					this.m_Main.WindowState = FormWindowState.Normal;
				}
				// Marks this form as the strip holder; the leaving branch sets the ID back to
				// "None".
				this.m_Main.m_BMain.strID = this.m_Main.Name;
				Rectangle bounds = Screen.PrimaryScreen.Bounds;
				this.m_Main.m_LocationLog = this.m_Main.Location;
				this.m_Main.m_SizeLog = this.m_Main.Size;
				// On a primary screen 1920 pixels wide the strip is 480 wide and as tall as the
				// working area, placed at x = 1440, with the splitter 480 pixels down.
				this.m_Main.Size = new Size(bounds.Width / 4, Screen.GetWorkingArea(this.m_Main).Height);
				this.m_Main.Location = new Point(bounds.Width / 4 * 3, 0);
				this.m_Main.m_splitContainer.Orientation = Orientation.Horizontal;
				this.m_Main.m_splitContainer.SplitterDistance = bounds.Width / 4;
				this.m_Main.MinimumSize = new Size(230, 0);
				this.m_Main.m_splitContainer.Panel1MinSize = 0;
				this.m_Main.m_CFileControls.SendToRSDict(true, false);
			}
			this.m_Main.m_CStatusBar.ResetStatusBar();
			return true;
		}

		public void ReSetToolBar(int nState)
		{
			if (nState != 0)
			{
				return;
			}
		}

		public void SoundBtnState(bool flag)
		{
			this.m_ToolBarBtnArray[5].Enabled = flag;
		}

		/// <summary>
		/// Dispatches on ImageIndex, which matches the m_ToolBarBtnArray slot set in InitToolBar.
		/// Separators keep the default index of -1, so they match no case.
		/// </summary>
		private void ToolBarBtn_Clicked(object sender, ToolBarButtonClickEventArgs e)
		{
			switch (e.Button.ImageIndex)
			{
			case 0:
				this.m_Main.NewWindow();
				break;
			case 1:
				// The previous OCR object is disposed and replaced before the form minimizes, with
				// its prior state kept in m_WindowState.
				this.m_Main.m_OCR.Dispose();
				this.m_Main.m_OCR = new OCR();
				this.m_Main.m_OCRFlag = 1;
				this.m_Main.m_WindowState = this.m_Main.WindowState;
				this.m_Main.WindowState = FormWindowState.Minimized;
				break;
			case 2:
				this.m_Main.m_CTextBox.TextBox_Cut();
				break;
			case 3:
				// Copies from the text box when it has focus, otherwise from the result browser.
				if (this.m_Main.m_CTextBox.m_Textbox.Focused)
				{
					this.m_Main.m_CTextBox.TextBox_Copy();
				}
				else
				{
					this.m_Main.m_CWebBrowser.WebBrowserCommand("Copy");
				}
				break;
			case 4:
				this.m_Main.m_CTextBox.TextBox_Paste();
				break;
			case 5:
				// Any playing sound stops before audio is created for the current m_nIndexId and
				// m_nFormID.
				this.m_Main.StopSound();
				this.m_Main.m_SDK.RSDicSDKDLL_CreateAudio(this.m_Main.m_nIndexId, this.m_Main.m_nFormID);
				this.m_Main.PlaySound();
				break;
			case 6:
				this.OpenHelpFile();
				break;
			case 7:
				this.ChengeBrowserPos();
				break;
			case 8:
				// Clearing the previous word first, as DropDownSearch also does, means Search runs
				// with no remembered word.
				this.m_Main.m_strOldSearchWord = "";
				this.m_Main.Search();
				break;
			case 9:
				this.m_Main.m_CFileControls.RunRSDict();
				break;
			}
		}

		/// <summary>
		/// Starting the file through Process lets the shell open it with its associated program;
		/// Dispose frees only the Process object, not the program it launched.
		/// </summary>
		public void OpenHelpFile()
		{
			Process process = new Process();
			process.StartInfo.FileName = this.m_Main.m_strHelpFile;
			process.Start();
			process.Dispose();
		}

		/// <summary>
		/// Rebuilds the submenu from GetProsecc's count and the titles in m_window; a count of zero
		/// leaves it empty. Each item's position equals i, which DropDownFile_Clicked reads back as
		/// Index.
		/// </summary>
		public void DropDownSearchFile_Select(object s, EventArgs e)
		{
			this.m_DropDownSearchFile.MenuItems.Clear();
			int prosecc = this.m_Main.m_CFileControls.GetProsecc();
			MenuItem[] array = new MenuItem[prosecc];
			if (prosecc != 0)
			{
				for (int i = 0; i < prosecc; i++)
				{
					string strWindowTitle = this.m_Main.m_CFileControls.m_window[i].strWindowTitle;
					array[i] = new MenuItem();
					array[i].Text = strWindowTitle;
					array[i].Name = i.ToString();
					array[i].Click += this.DropDownFile_Clicked;
					this.m_DropDownSearchFile.MenuItems.Add(array[i]);
				}
			}
		}

		public void DropDownFile_Clicked(object s, EventArgs e)
		{
			// Index is the item's position in the submenu, which equals its m_window slot as
			// filled by DropDownSearchFile_Select.
			int index = ((MenuItem)s).Index;
			this.m_Main.m_CFileControls.SetWinodowPosition(index);
			// Switches into strip mode unless button 7 shows it is already active.
			if (!this.m_ToolBarBtnArray[7].Pushed)
			{
				this.ChengeBrowserPos();
			}
		}

		public void DropDownFileOpen_Click(object s, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.FileName = "";
			openFileDialog.InitialDirectory = "";
			openFileDialog.Filter = Resources.STR_ALLFILES;
			// FilterIndex is 1-based, so the second filter pair in STR_ALLFILES is preselected.
			openFileDialog.FilterIndex = 2;
			openFileDialog.Title = Resources.STR_SELECT_OPEN_FILE;
			openFileDialog.RestoreDirectory = true;
			openFileDialog.CheckFileExists = true;
			openFileDialog.CheckPathExists = true;
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				// The chosen file is recorded in m_db under both its full path and its bare name,
				// then opened with its associated program.
				this.m_Main.m_db.ADDFileName(openFileDialog.FileName, openFileDialog.SafeFileName);
				string fileName = openFileDialog.FileName;
				Process process = new Process();
				process.StartInfo.FileName = fileName;
				process.Start();
				process.Dispose();
			}
		}

		public void menuSearch_Popup(object s, EventArgs e)
		{
			// Mode numbers are 0 perfect, 1 prefix, 2 suffix, 3 AI and 4 Fts. Mode 5 unchecks
			// every item, and any other value leaves the marks as they were.
			switch (this.m_Main.m_nMatchMode)
			{
			case 0:
				this.m_DropDownSearchPerfect.Checked = true;
				this.m_DropDownSearchPerfect.RadioCheck = true;
				this.m_DropDownSearchAI.Checked = false;
				this.m_DropDownSearchAI.RadioCheck = false;
				this.m_DropDownSearchPrefix.Checked = false;
				this.m_DropDownSearchPrefix.RadioCheck = false;
				this.m_DropDownSearchSuffix.Checked = false;
				this.m_DropDownSearchSuffix.RadioCheck = false;
				this.m_DropDownSearchFts.Checked = false;
				this.m_DropDownSearchFts.RadioCheck = false;
				break;
			case 1:
				this.m_DropDownSearchPerfect.Checked = false;
				this.m_DropDownSearchPerfect.RadioCheck = false;
				this.m_DropDownSearchAI.Checked = false;
				this.m_DropDownSearchAI.RadioCheck = false;
				this.m_DropDownSearchPrefix.Checked = true;
				this.m_DropDownSearchPrefix.RadioCheck = true;
				this.m_DropDownSearchSuffix.Checked = false;
				this.m_DropDownSearchSuffix.RadioCheck = false;
				this.m_DropDownSearchFts.Checked = false;
				this.m_DropDownSearchFts.RadioCheck = false;
				break;
			case 2:
				this.m_DropDownSearchPerfect.Checked = false;
				this.m_DropDownSearchPerfect.RadioCheck = false;
				this.m_DropDownSearchAI.Checked = false;
				this.m_DropDownSearchAI.RadioCheck = false;
				this.m_DropDownSearchPrefix.Checked = false;
				this.m_DropDownSearchPrefix.RadioCheck = false;
				this.m_DropDownSearchSuffix.Checked = true;
				this.m_DropDownSearchSuffix.RadioCheck = true;
				this.m_DropDownSearchFts.Checked = false;
				this.m_DropDownSearchFts.RadioCheck = false;
				break;
			case 3:
				this.m_DropDownSearchPerfect.Checked = false;
				this.m_DropDownSearchPerfect.RadioCheck = false;
				this.m_DropDownSearchAI.Checked = true;
				this.m_DropDownSearchAI.RadioCheck = true;
				this.m_DropDownSearchPrefix.Checked = false;
				this.m_DropDownSearchPrefix.RadioCheck = false;
				this.m_DropDownSearchSuffix.Checked = false;
				this.m_DropDownSearchSuffix.RadioCheck = false;
				this.m_DropDownSearchFts.Checked = false;
				this.m_DropDownSearchFts.RadioCheck = false;
				break;
			case 4:
				this.m_DropDownSearchPerfect.Checked = false;
				this.m_DropDownSearchPerfect.RadioCheck = false;
				this.m_DropDownSearchAI.Checked = false;
				this.m_DropDownSearchAI.RadioCheck = false;
				this.m_DropDownSearchPrefix.Checked = false;
				this.m_DropDownSearchPrefix.RadioCheck = false;
				this.m_DropDownSearchSuffix.Checked = false;
				this.m_DropDownSearchSuffix.RadioCheck = false;
				this.m_DropDownSearchFts.Checked = true;
				this.m_DropDownSearchFts.RadioCheck = true;
				break;
			case 5:
				this.m_DropDownSearchPerfect.Checked = false;
				this.m_DropDownSearchPerfect.RadioCheck = false;
				this.m_DropDownSearchAI.Checked = false;
				this.m_DropDownSearchAI.RadioCheck = false;
				this.m_DropDownSearchPrefix.Checked = false;
				this.m_DropDownSearchPrefix.RadioCheck = false;
				this.m_DropDownSearchSuffix.Checked = false;
				this.m_DropDownSearchSuffix.RadioCheck = false;
				this.m_DropDownSearchFts.Checked = false;
				this.m_DropDownSearchFts.RadioCheck = false;
				break;
			}
		}

		/// <summary>
		/// Stores nMode in m_nMatchMode, passes a match mode to the SDK, then calls AddCheckToMenu
		/// and SetTitle before clearing the previous word and searching again.
		/// </summary>
		public void DropDownSearch(int nMode)
		{
			this.m_Main.m_nMatchMode = nMode;
			CeRSMatchMode ceRSMatchMode = 0;
			ceRSMatchMode = (CeRSMatchMode)3;
			CSDKWrap sdk = this.m_Main.m_SDK;
			sdk.RSDicSDKDLL_ChangeMatchMode(ref ceRSMatchMode);
			this.m_Main.m_CMenu.AddCheckToMenu();
			this.m_Main.SetTitle();
			this.m_Main.m_strOldSearchWord = "";
			this.m_Main.Search();
		}

		/// <summary>
		/// These handlers pass the same numbers that menuSearch_Popup checks against.
		/// </summary>
		public void DropDownSearchAI_Click(object s, EventArgs e)
		{
			this.DropDownSearch(3);
		}

		public void DropDownSearchPerfect_Click(object s, EventArgs e)
		{
			this.DropDownSearch(0);
		}

		public void DropDownSearchPrefix_Click(object s, EventArgs e)
		{
			this.DropDownSearch(1);
		}

		public void DropDownSearchSuffix_Click(object s, EventArgs e)
		{
			this.DropDownSearch(2);
		}

		public void DropDownSearchFts_Click(object s, EventArgs e)
		{
			this.DropDownSearch(4);
		}

		private string[] m_strToolTips = new string[]
		{
			Resources.STR_TOOLTIP_NEW,
			"文字読み取りを起動します",
			Resources.STR_TOOLTIP_CUT,
			Resources.STR_TOOLTIP_COPY,
			Resources.STR_TOOLTIP_PASTE,
			Resources.STR_TOOLTIP_SOUND,
			Resources.STR_TOOLTIP_HELP,
			Resources.STR_TOOLTIP_FALL,
			"検索を実行します",
			"タッチ検索を起動します"
		};

		public Main m_Main;

		/// <summary>
		/// Number of buttons actually shown: the image count, less one when m_fHasMedKatsuyo is
		/// false.
		/// </summary>
		private int m_nToolBarNum;

		private ToolBarButton[] m_ToolBarBtnArray;

		public ToolBar m_ToolBar;

		private MenuItem m_DropDownSearchFile;

		private MenuItem m_DropDownSearchAI = new MenuItem();

		private MenuItem m_DropDownSearchPerfect = new MenuItem();

		private MenuItem m_DropDownSearchPrefix = new MenuItem();

		private MenuItem m_DropDownSearchSuffix = new MenuItem();

		private MenuItem m_DropDownSearchFts = new MenuItem();

		/// <summary>
		/// The main form's window state from before strip mode, reapplied when leaving it;
		/// InitToolBar starts it at Normal.
		/// </summary>
		private FormWindowState WindowState;
	}
}
