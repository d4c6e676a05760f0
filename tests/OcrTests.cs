using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using DorvoTor.CS;
using Xunit;

namespace DorvoTor.Tests
{
	public class OcrTests
	{
		const string WORD = "Morning";

		static void Until(Func<bool> done, int tries = 200)
		{
			for (int i = 0; i < tries && !done(); i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
			App.Pump();
		}

		/// <summary>
		/// The runner's AppDomain has no entry assembly, from which the OCR window takes its data
		/// folder: running a tiny emitted program once in this domain makes it the entry assembly.
		/// </summary>
		static void SetEntryAssembly()
		{
			if (Assembly.GetEntryAssembly() != null)
			{
				return;
			}
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("OcrEntry"), AssemblyBuilderAccess.Save, dir);
			TypeBuilder tb = ab.DefineDynamicModule("OcrEntry", "OcrEntry.exe").DefineType("P");
			MethodBuilder main = tb.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
			main.GetILGenerator().Emit(OpCodes.Ret);
			tb.CreateType();
			ab.SetEntryPoint(main);
			ab.Save("OcrEntry.exe");
			AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(dir, "OcrEntry.exe"));
		}

		/// <summary>
		/// A borderless window showing the word in big letters, near the top left, so that the
		/// selection's screen place lies inside the canvas that goes to recognition.
		/// </summary>
		static Form ShowWord()
		{
			Form f = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(150, 40, 420, 110), BackColor = Color.White };
			f.Controls.Add(new System.Windows.Forms.Label { Text = WORD, Dock = DockStyle.Fill, Font = new Font("DejaVu Sans", 40), ForeColor = Color.Black });
			f.Show();
			Until(() => false, 10);
			return f;
		}

		/// <summary>Waits for the OCR window that the menu or toolbar opened; its notice box (modal) is closed by a timer.</summary>
		static OCR WaitOcr(Main main)
		{
			Timer t = new Timer { Interval = 300 };
			t.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) f.Close(); };
			t.Start();
			Until(() => main.m_OCR.m_image != null);
			t.Dispose();
			Assert.Equal(FormWindowState.Minimized, main.WindowState);
			// Mono reports the maximised window's state as Normal: its size shows it.
			Assert.True(main.m_OCR.Visible && main.m_OCR.Width >= Screen.PrimaryScreen.Bounds.Width);
			return main.m_OCR;
		}

		/// <summary>A left-button drag over the viewer, which shows the screen capture at 1:1.</summary>
		static void Drag(OCR ocr, Point a, Point b)
		{
			object viewer = App.Field<object>(ocr, "imageViewer");
			App.Invoke(ocr, "imageViewer_MouseDown", viewer, new MouseEventArgs(MouseButtons.Left, 1, a.X, a.Y, 0));
			App.Invoke(ocr, "imageViewer_MouseMove", viewer, new MouseEventArgs(MouseButtons.Left, 0, b.X, b.Y, 0));
			App.Invoke(ocr, "imageViewer_MouseUp", viewer, new MouseEventArgs(MouseButtons.Left, 1, b.X, b.Y, 0));
			App.Pump();
		}

		[Fact]
		public void MenuOcrDragOverWordPutsItInSearchBox()
		{
			SetEntryAssembly();
			App.Start();
			Main main = App.Windows().Single();
			Form word = ShowWord();
			App.Invoke(main.m_CMenu, "OCR_Clicked", null, EventArgs.Empty);
			OCR ocr = WaitOcr(main);

			Rectangle r = word.Bounds;
			Drag(ocr, new Point(r.Left + 5, r.Top + 5), new Point(r.Right - 5, r.Bottom - 5));
			Until(() => main.WindowState == FormWindowState.Normal);
			Assert.Equal(WORD, main.m_CTextBox.m_Textbox.Text);
			Assert.Equal(FormWindowState.Normal, main.WindowState);
			Assert.True(main.m_SelectImageView.Visible);
			Assert.InRange(main.m_SelectImageView.Top, main.Top, main.Top + 200);
			Assert.Equal(new Size(r.Width - 10, r.Height - 10), main.m_SelectImageView.pictureBox.Image.Size);

			// 再取得 minimises the search window and captures the screen again.
			Bitmap before = ocr.m_image;
			App.Invoke(ocr, "button2_Click", null, EventArgs.Empty);
			App.Pump();
			Assert.Equal(FormWindowState.Minimized, main.WindowState);
			Assert.NotSame(before, ocr.m_image);
			Assert.Equal(Color.Black.ToArgb(), ocr.m_image.GetPixel(700, 40).ToArgb());

			ocr.Close();
			Until(() => main.WindowState == FormWindowState.Normal);
			Assert.Equal(FormWindowState.Normal, main.WindowState);
			word.Close();
			App.CloseAll();
		}

		[Fact]
		public void ToolbarOcrPresetsDictionaryLanguageAndTwoPixelDragReadsNothing()
		{
			SetEntryAssembly();
			App.Start();
			Main main = App.Windows().Single();
			Form word = ShowWord();
			SearchTests.Menu(main, "DicDic_Clicked", "m_DicItemArray", m => m.Text.StartsWith("【独→日】"));
			ToolBarButton btn = main.m_CToolBar.m_ToolBar.Buttons.Cast<ToolBarButton>().First(b => b.ImageIndex == 1);
			App.Invoke(main.m_CToolBar, "ToolBarBtn_Clicked", null, new ToolBarButtonClickEventArgs(btn));
			OCR ocr = WaitOcr(main);
			Assert.True(App.Field<RadioButton>(ocr, "lang2").Checked);

			Rectangle r = word.Bounds;
			Drag(ocr, new Point(r.Left + 5, r.Top + 5), new Point(r.Right - 5, r.Top + 7));
			Assert.Equal(new Rectangle(r.Left + 5, r.Top + 5, r.Width - 10, 2), App.Field<object>(ocr, "m_Rect"));
			Assert.Equal("", main.m_CTextBox.m_Textbox.Text);
			Assert.Equal(FormWindowState.Minimized, main.WindowState);
			Assert.False(main.m_SelectImageView.Visible);
			ocr.Close();
			word.Close();
			App.CloseAll();
		}
	}
}
