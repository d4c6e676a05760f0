/*
 * A screen-capture OCR window that reads text from a region the user drags out on a screenshot.
 * When it loads, it reads saved settings, creates and starts the Tesseract processor, applies the
 * language from the radio buttons, grabs the primary screen and maximizes. Mouse down, move and up
 * share the start and end points and select_flag: move draws a rubber band on screen, and up crops
 * the region and runs DoOCR2. DoOCR2 sends the cleaned text to the Main form, shows the crop in
 * its SelectImageView and can start a search. m_image keeps an unmarked copy of the last capture
 * so each new drag starts from a clean picture.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
namespace DorvoTor.CS 
{
	public class OCR : System.Windows.Forms.Form
	{
		private const string ProductName = "Tesseract-based OCR";
		/// <summary>
		/// Read from the application startup folder by LoadGeneralSettings.
		/// </summary>
		private const string FileName_GeneralSettings = "general_settings.settings";
		private const string FileName_RecentFiles = "recent_files.settings";
		private int m_OCRFlag;
		private string FileName
		{
			get { return _fileName; }
			set 
			{
				// The caption is only rewritten when the name really changes.
				if (_fileName != value)
				{
					_fileName = value;

					// Update the form caption
					this.Text = string.Format("{0} - [{1}]", ProductName, _fileName);
				}
			}
		}
		private string _fileName = string.Empty;
		/// <summary>
		/// Set only by OpenFile; DoCommandOCR returns at once while it is null.
		/// </summary>
		private LorvaVia.Engine.IPCommon.IImage _image = null;
		private tesseract.TesseractProcessor _ocrProcessor = null;
		private string _tessData = "";
		private string _lang = "eng";
		private int _ocrEngineMode = 3;
		private System.Windows.Forms.Panel pnImageViewer;
		private LorvaVia.UI.ImageViewer imageViewer;
		private System.Drawing.Point mousePointStart;
		private System.Drawing.Point mousePointEnd;
		/// <summary>
		/// 1 from a left-button mouse down until the next mouse up; the move and up handlers do
		/// nothing without it.
		/// </summary>
		private int select_flag;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton lang1;
		private System.Windows.Forms.RadioButton lang3;
		private System.Windows.Forms.RadioButton lang2;
		/// <summary>
		/// Set by Open; DoOCR2, button2_Click and OCR_FormClosed dereference it, so Open must run
		/// before those paths.
		/// </summary>
		public Main m_Main = null;
		/// <summary>
		/// Each mouse down gives the viewer a fresh copy of this bitmap, which wipes out rectangles
		/// drawn into the viewer image by the previous mouse up.
		/// </summary>
		public System.Drawing.Bitmap m_image = null;
		private System.Windows.Forms.Button button2;
		/// <summary>
		/// Holds the last finished selection, stored by imageViewer_MouseUp.
		/// </summary>
		private System.Drawing.Rectangle m_Rect = new Rectangle(0, 0, 0, 0);
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton lang5;
		private System.Windows.Forms.RadioButton lang4;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.RadioButton lang6;
		private System.Windows.Forms.CheckBox SearchCheck;


		public OCR()
		{
			m_OCRFlag = 0;
			this.select_flag = 0;
			InitializeComponent();
			//
			// Initiallize image viewer
			//
			imageViewer.Initialize(new Tesseract.OCR.AppEntry.UI.OCRRenderingData(), new Tesseract.OCR.AppEntry.UI.OCRAnalysisRender(imageViewer));
			this.Icon = global::DorvoTor.CS.Properties.Resources.Search;
		}

		private void DoCommandOCR()
		{
			if (_image == null)
			{
				return;
			}

			// Just OCR
			DoOCR(_image);
		}
		
		/// <summary>
		/// The page segmentation mode is switched to automatic for this run and put back in
		/// finally. Exceptions inside the try are swallowed, while a failure in GetIntVariable
		/// happens before the try and propagates.
		/// </summary>
		private void DoOCR(LorvaVia.Engine.IPCommon.IImage image)
		{
			// Clear rendering data
			this.ClearRenderingData();

			// Save old variables
			string varName = "tessedit_pageseg_mode";
			int varOldValue = 0;

			_ocrProcessor.GetIntVariable(varName, ref varOldValue);
			try
			{
				int tessedit_pageseg_mode = (int)tesseract.TesseractProcessor.PageSegementMode.PSM_AUTO;

				_ocrProcessor.SetVariable(varName, tessedit_pageseg_mode.ToString());

				using (System.Drawing.Image image_ = this.ToImage(image))
				{
					string text = _ocrProcessor.Apply(image_);
					byte[] encBytes = Encoding.GetEncoding("shift-jis").GetBytes(text);
					text = Encoding.GetEncoding("utf-8").GetString(encBytes);

					if (!string.IsNullOrEmpty(text))
					{
						MessageBox.Show(text);
					}
				}
			}
			catch { }
			finally
			{
				_ocrProcessor.SetVariable(varName, varOldValue.ToString());
			}
		}

		/// <summary>
		/// image is the composed bitmap with a marker line under the crop, and ShowImage is the
		/// bare crop shown beside Main's text box. Exceptions are reported in a message box, and
		/// the segmentation mode is restored in any case.
		/// </summary>
		private void DoOCR2(System.Drawing.Image image,System.Drawing.Image ShowImage)
		{
			// Clear rendering data
			this.ClearRenderingData();

			// Save old variables
			string varName = "tessedit_pageseg_mode";
			int varOldValue = 0;

			_ocrProcessor.GetIntVariable(varName, ref varOldValue);
			try
			{
				int tessedit_pageseg_mode = (int)tesseract.TesseractProcessor.PageSegementMode.PSM_AUTO;

				_ocrProcessor.SetVariable(varName, tessedit_pageseg_mode.ToString());
				
				string text = _ocrProcessor.Apply(image);
				byte[] encBytes = Encoding.GetEncoding("shift-jis").GetBytes(text);
				text = Encoding.GetEncoding("utf-8").GetString(encBytes);

				// ABCDE を削る
				if (text.ToUpper().Replace(" ", "").Replace("|丁", "").IndexOf("ABCDE") != -1)
				{
					text = text.TrimEnd('\n').TrimEnd('A', 'B', 'C', 'D', 'E', 'c', ' ', '|', '丁');
				}
				// Runs only if the marker is still found, for example when it was read before the
				// text; it is then trimmed from the start instead.
				if (text.ToUpper().Replace(" ", "").Replace("|丁", "").IndexOf("ABCDE") != -1)
				{
					text = text.TrimStart('\n').TrimStart('A', 'B', 'C', 'D', 'E', 'c', ' ', '|', '丁');
				}

				text = text.TrimEnd('\n');

				// Whitespace-only results change nothing in Main.
				if (!string.IsNullOrEmpty(text) && text.Trim() != "")
				{
					m_Main.m_strOldSearchWord = text;
					m_Main.m_CTextBox.m_Textbox.Text = text;

					if (m_Main.WindowState == FormWindowState.Minimized)
					{// 最小化
						// Puts back the state that button2_Click saved before minimizing.
						m_Main.WindowState = m_Main.m_WindowState;
					}
					if (m_Main.m_SelectImageView == null || m_Main.m_SelectImageView.pictureBox == null)
					{// 初回
						m_Main.m_SelectImageView = new SelectImageView();
					}
					m_Main.m_SelectImageView.Show();	// 起動
					m_Main.m_SelectImageView.ReSize(ShowImage);	// 縮小
					m_Main.m_SelectImageView.Opacity = 0.8;	// 少し透過して見えるようにする
					// Setting TopMost on and then off brings Main to the front without leaving it
					// topmost.
					m_Main.TopMost = true;
					m_Main.TopMost = false;
					m_Main.m_SelectImageView.TopMost = true;
					Point textboxTop = m_Main.m_CTextBox.m_Textbox.PointToScreen(m_Main.m_CTextBox.m_Textbox.Location);
					Rectangle rec = Screen.PrimaryScreen.Bounds;
					// Keeps the view on the primary screen. Example: width 1920, textbox X 1800,
					// view width 300 gives 2100 > 1920, so X = 1620. Otherwise the view lines up
					// with the textbox's left edge.
					if (rec.Width < textboxTop.X + m_Main.m_SelectImageView.Width)
					{
						m_Main.m_SelectImageView.Location = new Point(rec.Width - m_Main.m_SelectImageView.Width, textboxTop.Y + m_Main.m_CTextBox.m_Textbox.Height - m_Main.m_CToolBar.m_ToolBar.Height);
					}
					else
					{
						m_Main.m_SelectImageView.Location = new Point(textboxTop.X, textboxTop.Y + m_Main.m_CTextBox.m_Textbox.Height - m_Main.m_CToolBar.m_ToolBar.Height);
					}
					if (SearchCheck.Checked == true)
					{
						m_Main.m_strOldSearchWord = "";
						m_Main.Search();
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				_ocrProcessor.SetVariable(varName, varOldValue.ToString());
			}
		}

		private void ClearRenderingData()
		{
			// The cast check skips clearing when the viewer has no data or data of another type.
			if (this.imageViewer.RenderingData != null && (this.imageViewer.RenderingData as Tesseract.OCR.AppEntry.UI.OCRRenderingData) != null)
			{
				(this.imageViewer.RenderingData as Tesseract.OCR.AppEntry.UI.OCRRenderingData).ClearData();
				imageViewer.Invalidate(true);
			}
		}

		/// <summary>
		/// The command writes its result into the one-slot output array. A result that is not an
		/// Image comes back as null.
		/// </summary>
		private System.Drawing.Image ToImage(LorvaVia.Engine.IPCommon.IImage image)
		{
			// Convert to image
			string cmdName = "ToImage";
			object[] inputParams = null;
			System.Drawing.Image imageTemp = null;
			object[] outputParams = new object[] { imageTemp };

			image.DoCommand(cmdName, inputParams, ref outputParams);

			// Return
			return outputParams[0] as System.Drawing.Image;
		}

		/// <summary>
		/// The viewer takes ownership of the new image. The old one is disposed only after the
		/// swap, so the viewer never points at a disposed bitmap.
		/// </summary>
		private void UpdateImageViewer(System.Drawing.Image image)
		{
			System.Drawing.Image old = this.imageViewer.Image;
			this.imageViewer.Image = image;
			old?.Dispose();
			this.imageViewer.Visible = true;
			this.CorrectImageViewerLocation(this.pnImageViewer);
		}

		/// <summary>
		/// Passing null clears the word overlay, as OpenFile, PrtScrn and mouse down do.
		/// </summary>
		private void UpdateImageViewer(List<tesseract.Word> detectedWords)
		{
			if (this.imageViewer.RenderingData != null && (this.imageViewer.RenderingData as Tesseract.OCR.AppEntry.UI.OCRRenderingData) != null)
			{
				(this.imageViewer.RenderingData as Tesseract.OCR.AppEntry.UI.OCRRenderingData).WordList = detectedWords;
				imageViewer.Invalidate(true);
			}
		}

		private void UpdateImageViewer(tesseract.BlockList blocks)
		{
			if (this.imageViewer.RenderingData != null && (this.imageViewer.RenderingData as Tesseract.OCR.AppEntry.UI.OCRRenderingData) != null)
			{
				(this.imageViewer.RenderingData as Tesseract.OCR.AppEntry.UI.OCRRenderingData).Blocks = blocks;
				imageViewer.Invalidate(true);
			}
		}

		/// <summary>
		/// Centres the viewer on each axis where it is smaller than ctrl and pins it to 0
		/// otherwise. Example: panel width 673 and viewer width 171 give left = 251. A repaint is
		/// only requested when the position changes.
		/// </summary>
		private void CorrectImageViewerLocation(System.Windows.Forms.Control ctrl)
		{
			if (!this.imageViewer.Visible)
			{
				return;
			}

			int left = 0;
			int top = 0;

			if (this.imageViewer.Width < ctrl.Width)
			{
				left = (ctrl.Width - this.imageViewer.Width) / 2;
			}

			if (this.imageViewer.Height < ctrl.Height)
			{
				top = (ctrl.Height - this.imageViewer.Height) / 2;
			}

			if (this.imageViewer.Left != left || this.imageViewer.Top != top)
			{
				this.imageViewer.Location = new System.Drawing.Point(left, top);
				ctrl.Invalidate(true);
			}
		}

		private void OpenFile()
		{
			using (System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog())
			{
				dlg.Title = "Choose an image file to open";
				dlg.RestoreDirectory = true;
				dlg.Filter = "Common Images|*.jpg;*.jpeg;*.bmp;*.gif;*.png;*.tif;*.tiff|" +
							"Jpeg Images (*.jpg,*.jpeg)|*.jpg;*.jpeg|" +
							"Bitmap Images (*.bmp)|*.bmp|" +
							"Gif Images (*.gif)|*.gif|" +
							"Png Images (*.png)|*.png|" +
							"Tiff Images (*.tif,*.tiff)|*.tif;*.tiff";

				if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					this.OpenFile(dlg.FileName);
				}
			}
		}

		/// <summary>
		/// The image is loaded through the RGBImage command interface and then converted for
		/// display. m_image is not touched, so the next mouse down restores the last screen
		/// capture.
		/// </summary>
		private void OpenFile(string fileName)
		{
			// Clear rendering data
			this.ClearRenderingData();

			// Create CImage object
			LorvaVia.Engine.IPCommon.IImage image = new LorvaVia.Engine.IPCommon.RGBImage();

			// Load image
			object[] loadResult = null;
			image.DoCommand("Load", new object[] { fileName }, ref loadResult);	// Load from file

			// Convert to image
			System.Drawing.Image displayImage = this.ToImage(image);

			// Set property
			this.FileName = fileName;
			this._image = image;

			// Update viewer
			this.UpdateImageViewer(displayImage);

			// Skip update rendering data
			List<tesseract.Word> detectedWords = null;
			this.UpdateImageViewer(detectedWords);
		}

		/// <summary>
		/// The viewer owns and later disposes `image`, so m_image keeps its own copy for mouse down
		/// to restore from.
		/// </summary>
		private void PrtScrn()
		{
			// Clear rendering data
			this.ClearRenderingData();
			Rectangle rec = Screen.PrimaryScreen.Bounds;
			Bitmap image = new Bitmap(rec.Width, Screen.PrimaryScreen.Bounds.Height);
			Graphics g = Graphics.FromImage(image);
			g.CopyFromScreen(new Point(0, 0), new Point(0, 0), image.Size);
			g.Dispose();
			m_image?.Dispose();
			m_image = new Bitmap(image);
			// Update viewer
			this.UpdateImageViewer(image);

			// Skip update rendering data
			List<tesseract.Word> detectedWords = null;
			this.UpdateImageViewer(detectedWords);
		}

		/// <summary>
		/// The buttons are checked in order lang1 to lang6 and the first checked one wins. If none
		/// is checked, "eng" stays. Every call overwrites _tessData and _ocrEngineMode loaded from
		/// settings and calls Init again. Only lang4 selects "chi_tra".
		/// </summary>
		private void DoCommandShowOptions()
		{
			System.Reflection.Assembly configure = System.Reflection.Assembly.GetEntryAssembly();
			// The data folder is the "OCR" folder next to the entry executable. For example,
			// C:\App\DorvoTor.exe gives C:\App\OCR\.
			_tessData = configure.Location.Replace(configure.ManifestModule.ToString(), "") + "OCR\\";
			_lang = "eng";
			if (this.lang1.Checked == true)
			{
				_lang = "eng";
			}
			else if (this.lang2.Checked == true)
			{
				_lang = "deu";
			}
			else if (this.lang3.Checked == true)
			{
				_lang = "fra";
			}
			else if (this.lang4.Checked == true)
			{
				_lang = "chi_tra";
			}
			else if (this.lang5.Checked == true)
			{
				_lang = "chi_sim";
			}
			else if (this.lang6.Checked == true)
			{
				_lang = "jpn";
			}

			// Store values
			_ocrEngineMode = 3;
			// Apply new settings
			bool result = _ocrProcessor.Init(_tessData, _lang, _ocrEngineMode);

			string status = string.Format("{0} to initialize Tesseract Engine {1}.",
								result ? "Succeed" : "Failed",
								_ocrProcessor.GetTesseractEngineVersion());
		}

		/// <summary>
		/// The processor has to exist before any language radio change calls DoCommandShowOptions.
		/// That call then re-initializes it with the folder next to the executable. PrtScrn fills
		/// m_image, which mouse down needs.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			LoadGeneralSettings();

			// Configure
			_ocrProcessor = new tesseract.TesseractProcessor();
			_ocrProcessor.DoMonitor = true;
			_ocrProcessor.Init(_tessData, _lang ,_ocrEngineMode);
			
			this.DoCommandShowOptions();
			this.PrtScrn();
			this.WindowState = FormWindowState.Maximized;
		}

		/// <summary>
		/// Any I/O or format error is swallowed. Fields read before a failure keep the values that
		/// were read.
		/// </summary>
		private void LoadGeneralSettings()
		{
			try
			{
				// Load all
				string filePath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, FileName_GeneralSettings);
				using (System.IO.FileStream fileOpen = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
				{
					using (System.IO.BinaryReader file = new System.IO.BinaryReader(fileOpen))
					{
						// The fields go to _tessData, _lang and _ocrEngineMode in that order, and the
						// page segmentation mode is read and discarded. A missing or short file
						// leaves the defaults.
						_tessData = file.ReadString(); // TessDataDir
						_lang = file.ReadString(); // Lang
						_ocrEngineMode = file.ReadInt32(); // OEM
						file.ReadInt32(); // PageSegmentMode
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Setting the field to null makes a second call, for example from Dispose, do nothing.
		/// </summary>
		private void End()
		{
			if (_ocrProcessor != null)
			{
				_ocrProcessor.End();
				_ocrProcessor = null;
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			this.CorrectImageViewerLocation(this.pnImageViewer);
		}

		private void imageViewer_MouseDown(object sender, MouseEventArgs e)
		{
			// Requires m_image from PrtScrn; new Bitmap(null) would throw.
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{								
				this.select_flag = 1;
				mousePointStart = new Point(e.X, e.Y);

				this.ClearRenderingData();
				System.Drawing.Bitmap imageTemp = new System.Drawing.Bitmap(m_image);
				// Update viewer
				this.UpdateImageViewer(imageTemp);

				// Skip update rendering data
				List<tesseract.Word> detectedWords = null;
				this.UpdateImageViewer(detectedWords);
			}
		}

		/// <summary>
		/// The frame is drawn twice, solid black and then dotted white, so it shows on light and
		/// dark backgrounds. The crop is copied before the frame is drawn into the viewer image, so
		/// the frame is not in the OCR input.
		/// </summary>
		private void imageViewer_MouseUp(object sender, MouseEventArgs e)
		{
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left && select_flag == 1)
			{
				mousePointEnd = new Point(e.X, e.Y);
				Graphics g = Graphics.FromImage(this.imageViewer.Image);
				Pen p = new Pen(Color.Black, 1);
				p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

				Rectangle rect = GetRect();
				// Drags of 2 pixels or less on either axis only draw the frame and skip OCR.
				if (Math.Abs(mousePointEnd.X - mousePointStart.X) > 2 && Math.Abs(mousePointEnd.Y - mousePointStart.Y) > 2)
				{
					// The composite is at least 200 wide and 100 taller than the crop, and the
					// marker sits 50 below it. Example: a 150x40 drag gives a 200x140 white image
					// with "ABCDE" at y = 90. DoOCR2 strips the marker from the result.
					int width = Math.Max(Math.Abs(mousePointEnd.X - mousePointStart.X), 200);
					int hoight = Math.Abs(mousePointEnd.Y - mousePointStart.Y) + 100;
					Image tmpImage = new Bitmap(Math.Abs(mousePointEnd.X - mousePointStart.X), Math.Abs(mousePointEnd.Y - mousePointStart.Y));
					Graphics g2 = Graphics.FromImage(tmpImage);
					g2.DrawImage(this.imageViewer.Image, 0, 0, rect, System.Drawing.GraphicsUnit.Pixel);
					g2.Dispose();
					Image image = new Bitmap(width, hoight);
					Graphics g3 = Graphics.FromImage(image);
					SolidBrush b3 = new SolidBrush(Color.White);
					g3.FillRectangle(b3, 0, 0, width, hoight);
					SolidBrush b = new SolidBrush(Color.FromArgb(255, Color.Black));
					Font f = new Font("Arial", 30);
					g3.DrawString("ABCDE", f, b, 10, Math.Abs(mousePointEnd.Y - mousePointStart.Y) + 50);
					g3.DrawImage(this.imageViewer.Image, 0, 0, rect, System.Drawing.GraphicsUnit.Pixel);
					g3.DrawImage(tmpImage, 0, 0);
					g3.Dispose();
					b3.Dispose();
					b.Dispose();
					f.Dispose();
					g.DrawRectangle(p, rect);
					p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					p.Color = Color.White;
					g.DrawRectangle(p, rect);
					this.DoOCR2(image,tmpImage);
					image.Dispose();
				}
				else
				{
					g.DrawRectangle(p, rect);
					p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					p.Color = Color.White;
					g.DrawRectangle(p, rect);
				}
				

				p.Dispose();
				g.Dispose();

				m_Rect = rect;
			}
			// Reset on any mouse up, including non-left buttons.
			this.select_flag = 0;
		}

		/// <summary>
		/// Normalizes the two points so a drag in any direction gives a positive size. Example:
		/// start (300,200) and end (100,150) give (100,150,200,50).
		/// </summary>
		public Rectangle GetRect()
		{
			int x = Math.Min(mousePointEnd.X, mousePointStart.X);
			int y = Math.Min(mousePointEnd.Y, mousePointStart.Y);
			Rectangle rect = new Rectangle(x, y, Math.Abs(mousePointEnd.X - mousePointStart.X), Math.Abs(mousePointEnd.Y - mousePointStart.Y));
			return rect;
		}

		private void imageViewer_MouseMove(object sender, MouseEventArgs e)
		{
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left && select_flag == 1)
			{				
				mousePointEnd = new Point(e.X, e.Y);
				// Refresh repaints the viewer and erases the previous band. The new one is drawn
				// on a screen Graphics, not into the image, so nothing persists.
				imageViewer.Refresh();
				Graphics g = imageViewer.CreateGraphics();
				Pen p = new Pen(Color.Black, 1);
				p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

				Rectangle rect = GetRect();
				g.DrawRectangle(p, rect);
				g.DrawRectangle(p, rect);

				p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				p.Color = Color.White;
				g.DrawRectangle(p, rect);

				p.Dispose();
				g.Dispose();
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			this.OpenFile();
			this.DoCommandShowOptions();
		}

		/// <summary>
		/// A radio button raises CheckedChanged both when it is checked and when it is unchecked,
		/// so one switch re-initializes the engine twice.
		/// </summary>
		private void lang1_CheckedChanged(object sender, EventArgs e)
		{
			this.DoCommandShowOptions();
		}

		private void lang2_CheckedChanged(object sender, EventArgs e)
		{
			this.DoCommandShowOptions();
		}

		private void lang3_CheckedChanged(object sender, EventArgs e)
		{
			this.DoCommandShowOptions();
		}

		private void lang4_CheckedChanged(object sender, EventArgs e)
		{
			this.DoCommandShowOptions();
		}

		private void lang5_CheckedChanged(object sender, EventArgs e)
		{
			this.DoCommandShowOptions();
		}

		private void lang6_CheckedChanged(object sender, EventArgs e)
		{
			this.DoCommandShowOptions();
		}

		private void button2_Click(object sender, EventArgs e)
		{
			// SelectImageView is replaced by a fresh instance so DoOCR2 can Show it again.
			m_Main.m_SelectImageView.Close();					// 選択画面の最小化
			m_Main.m_SelectImageView = new SelectImageView();	//イメージ画面削除
			// Saved only when Main is not already minimized, so the state restored later is never
			// Minimized.
			if (m_Main.WindowState != FormWindowState.Minimized)
			{
				m_Main.m_WindowState = m_Main.WindowState;		// 最小化する前の状態を保持する
			}
			m_Main.WindowState = FormWindowState.Minimized;
			this.m_OCRFlag = 1;	// 最小化する
			this.WindowState = FormWindowState.Minimized;
			// DoEvents lets both windows actually minimize, and the pause gives them time to
			// vanish before the screen is grabbed.
			Application.DoEvents();
			System.Threading.Thread.Sleep(1000);				// ウィンドウが閉じきるま待機
			this.PrtScrn();
			this.WindowState = FormWindowState.Maximized;
		}

		/// <summary>
		/// Finds the display name of Main's current dictionary; if IDs repeat, the last match wins.
		/// An unmatched name leaves the current radio choice.
		/// </summary>
		public void SetLang()
		{
			string strDisp = "";
			for (int i = 0; i < m_Main.m_DicList.Length; i++)
			{
				if (m_Main.m_DicList[i].nDicID == m_Main.m_nCurDicID)
				{
					strDisp = m_Main.m_DicList[i].strDicName;
				}
			}
			switch (strDisp)
			{
				case "英語(&E)":
					lang1.Checked = true;
					break;
				case "ドイツ語(&D)":
					lang2.Checked = true;
					break;
				case "フランス語(&F)":
					lang3.Checked = true;
					break;
				case "中国語(&C)":
					lang5.Checked = true;
					break;
				case "日本語(&J)":
					lang6.Checked = true;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// The first Show runs OnLoad, which creates the processor. Only after that does setting a
		/// radio button trigger Init on it. Both Chinese IDs select lang5. Other IDs fall back to
		/// the dictionary name in SetLang.
		/// </summary>
		public void Open(Main m_MainForm)
		{
			m_Main = m_MainForm;
			if (m_Main.m_SelectImageView == null || m_Main.m_SelectImageView.pictureBox == null)
			{// 初回
				m_Main.m_SelectImageView = new SelectImageView();
			}
			this.Show();
			int nLangFlag = (int)m_Main.GetCurLangID();
			switch (nLangFlag)
			{
				case (int)Main.LANGID_INDEX.ENGLISH:
					lang1.Checked = true;
					break;
				case (int)Main.LANGID_INDEX.CHINESE_TRA:
					lang5.Checked = true;
					break;
				case (int)Main.LANGID_INDEX.CHINESE_SIM:
					lang5.Checked = true;
					break;
				case (int)Main.LANGID_INDEX.JAPANESE:
					lang6.Checked = true;
					break;
				case (int)Main.LANGID_INDEX.FRANCE:
					lang3.Checked = true;
					break;
				case (int)Main.LANGID_INDEX.GERMAN:
					lang2.Checked = true;
					break;
				default:
					SetLang();
					break;
			}

			MessageBox.Show(string.Format("文字がうまく読み取れないときは、元の表示を拡大してから\n文字読取を行ってみてください。"));
		}
		

		private void OCR_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Restores Main if it was minimized by button2_Click and brings it to the front, using
			// the same TopMost toggle as DoOCR2.
			m_Main.m_SelectImageView.Close();							// 選択画面の最小化
			if (m_Main.WindowState == FormWindowState.Minimized)
			{									
				m_Main.WindowState = m_Main.m_WindowState;	// 最小化する前の状態を保持する
			}
			m_Main.TopMost = true;
			m_Main.TopMost = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				End();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnImageViewer = new System.Windows.Forms.Panel();
			this.imageViewer = new LorvaVia.UI.ImageViewer();
			this.panel1 = new System.Windows.Forms.Panel();
			this.SearchCheck = new System.Windows.Forms.CheckBox();
			this.lang6 = new System.Windows.Forms.RadioButton();
			this.lang5 = new System.Windows.Forms.RadioButton();
			this.lang4 = new System.Windows.Forms.RadioButton();
			this.button2 = new System.Windows.Forms.Button();
			this.lang2 = new System.Windows.Forms.RadioButton();
			this.lang3 = new System.Windows.Forms.RadioButton();
			this.lang1 = new System.Windows.Forms.RadioButton();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.pnImageViewer.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnImageViewer
			// 
			this.pnImageViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pnImageViewer.AutoScroll = true;
			this.pnImageViewer.Controls.Add(this.imageViewer);
			this.pnImageViewer.Location = new System.Drawing.Point(0, 0);
			this.pnImageViewer.Name = "pnImageViewer";
			this.pnImageViewer.Size = new System.Drawing.Size(673, 326);
			this.pnImageViewer.TabIndex = 0;
			// 
			// imageViewer
			// 
			this.imageViewer.Cursor = System.Windows.Forms.Cursors.Cross;
			this.imageViewer.Image = null;
			this.imageViewer.Location = new System.Drawing.Point(31, 37);
			this.imageViewer.Name = "imageViewer";
			this.imageViewer.Render = null;
			this.imageViewer.RenderingData = null;
			this.imageViewer.Size = new System.Drawing.Size(171, 92);
			this.imageViewer.TabIndex = 0;
			this.imageViewer.Text = "imageViewer";
			this.imageViewer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imageViewer_MouseDown);
			this.imageViewer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.imageViewer_MouseMove);
			this.imageViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imageViewer_MouseUp);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.AutoSize = true;
			this.panel1.BackColor = System.Drawing.Color.Brown;
			this.panel1.Controls.Add(this.SearchCheck);
			this.panel1.Controls.Add(this.lang6);
			this.panel1.Controls.Add(this.lang5);
			this.panel1.Controls.Add(this.lang4);
			this.panel1.Controls.Add(this.button2);
			this.panel1.Controls.Add(this.lang2);
			this.panel1.Controls.Add(this.lang3);
			this.panel1.Controls.Add(this.lang1);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(825, 35);
			this.panel1.TabIndex = 2;
			// 
			// SearchCheck
			// 
			this.SearchCheck.AutoSize = true;
			this.SearchCheck.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.SearchCheck.ForeColor = System.Drawing.Color.White;
			this.SearchCheck.Location = new System.Drawing.Point(537, 7);
			this.SearchCheck.Name = "SearchCheck";
			this.SearchCheck.Size = new System.Drawing.Size(111, 22);
			this.SearchCheck.TabIndex = 8;
			this.SearchCheck.Text = "読取文字を検索";
			this.SearchCheck.UseVisualStyleBackColor = true;
			// 
			// lang6
			// 
			this.lang6.AutoSize = true;
			this.lang6.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Bold);
			this.lang6.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.lang6.Location = new System.Drawing.Point(468, 7);
			this.lang6.Name = "lang6";
			this.lang6.Size = new System.Drawing.Size(62, 22);
			this.lang6.TabIndex = 7;
			this.lang6.TabStop = true;
			this.lang6.Text = "日本語";
			this.lang6.UseVisualStyleBackColor = true;
			this.lang6.CheckedChanged += new System.EventHandler(this.lang6_CheckedChanged);
			// 
			// lang5
			// 
			this.lang5.AutoSize = true;
			this.lang5.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Bold);
			this.lang5.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.lang5.Location = new System.Drawing.Point(361, 7);
			this.lang5.Name = "lang5";
			this.lang5.Size = new System.Drawing.Size(110, 22);
			this.lang5.TabIndex = 6;
			this.lang5.TabStop = true;
			this.lang5.Text = "中文（簡体字）";
			this.lang5.UseVisualStyleBackColor = true;
			this.lang5.CheckedChanged += new System.EventHandler(this.lang5_CheckedChanged);
			// 
			// lang4
			// 
			this.lang4.AutoSize = true;
			this.lang4.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Bold);
			this.lang4.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.lang4.Location = new System.Drawing.Point(260, 7);
			this.lang4.Name = "lang4";
			this.lang4.Size = new System.Drawing.Size(98, 22);
			this.lang4.TabIndex = 5;
			this.lang4.TabStop = true;
			this.lang4.Text = "中文(繁体字)";
			this.lang4.UseVisualStyleBackColor = true;
			this.lang4.CheckedChanged += new System.EventHandler(this.lang4_CheckedChanged);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(3, 6);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 4;
			this.button2.Text = "再取得";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// lang2
			// 
			this.lang2.AutoSize = true;
			this.lang2.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lang2.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.lang2.Location = new System.Drawing.Point(146, 7);
			this.lang2.Name = "lang2";
			this.lang2.Size = new System.Drawing.Size(50, 22);
			this.lang2.TabIndex = 2;
			this.lang2.TabStop = true;
			this.lang2.Text = "独語";
			this.lang2.UseVisualStyleBackColor = true;
			this.lang2.CheckedChanged += new System.EventHandler(this.lang2_CheckedChanged);
			// 
			// lang3
			// 
			this.lang3.AutoSize = true;
			this.lang3.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Bold);
			this.lang3.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.lang3.Location = new System.Drawing.Point(204, 7);
			this.lang3.Name = "lang3";
			this.lang3.Size = new System.Drawing.Size(50, 22);
			this.lang3.TabIndex = 3;
			this.lang3.TabStop = true;
			this.lang3.Text = "仏語";
			this.lang3.UseVisualStyleBackColor = true;
			this.lang3.CheckedChanged += new System.EventHandler(this.lang3_CheckedChanged);
			// 
			// lang1
			// 
			this.lang1.AutoSize = true;
			this.lang1.Checked = true;
			this.lang1.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lang1.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.lang1.Location = new System.Drawing.Point(90, 7);
			this.lang1.Name = "lang1";
			this.lang1.Size = new System.Drawing.Size(50, 22);
			this.lang1.TabIndex = 1;
			this.lang1.TabStop = true;
			this.lang1.Text = "英語";
			this.lang1.UseVisualStyleBackColor = true;
			this.lang1.CheckedChanged += new System.EventHandler(this.lang1_CheckedChanged);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.IsSplitterFixed = true;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.panel1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.pnImageViewer);
			this.splitContainer1.Size = new System.Drawing.Size(675, 361);
			this.splitContainer1.SplitterDistance = 35;
			this.splitContainer1.SplitterWidth = 1;
			this.splitContainer1.TabIndex = 3;
			// 
			// OCR
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(674, 362);
			this.Controls.Add(this.splitContainer1);
			this.MinimumSize = new System.Drawing.Size(100, 100);
			this.Name = "OCR";
			this.Text = "文字読み取り";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OCR_FormClosed);
			this.pnImageViewer.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
	}
}
