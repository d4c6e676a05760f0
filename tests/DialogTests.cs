using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DorvoTor.CS;
using Xunit;

namespace DorvoTor.Tests
{
	/// <summary>Drives modal dialogs: the call that opens one blocks until the timer's action closes it.</summary>
	internal static class Dlg
	{
		public static Timer When(Action<Form> act)
		{
			Timer t = new Timer { Interval = 100 };
			t.Tick += (s, e) =>
			{
				Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible);
				if (f != null)
				{
					t.Stop();
					act(f);
				}
			};
			t.Start();
			return t;
		}

		public static T C<T>(Form f, string name) where T : Control
		{
			return (T)f.Controls.Find(name, true).Single();
		}

		public static void Invoke(object o, string name, params object[] args)
		{
			o.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}
	}

	public class DialogTests
	{
		[Fact]
		public void OptionsOkAppliesToWindowAndSearchCancelLeaves()
		{
			BrowserMain bm = App.Start();
			Main main = App.Window(bm);
			Dlg.When(f =>
			{
				Dlg.C<NumericUpDown>(f, "MaxResult").Value = 20;
				Dlg.C<ComboBox>(f, "ShowSummary").SelectedIndex = 2;
				Dlg.C<ComboBox>(f, "Link").SelectedIndex = 0;
				Dlg.C<CheckBox>(f, "HighLight").Checked = false;
				Dlg.C<TextBox>(f, "BackCol").Text = "ffeedd";
				Dlg.C<TextBox>(f, "TextCol").Text = "12G456";
				Dlg.C<Button>(f, "OK").PerformClick();
			});
			main.m_CMenu.ToolsOption_Clicked(null, EventArgs.Empty);
			Assert.Equal(new object[] { 20, 2, 0, false, "FFEEDD", "000000" },
				new object[] { main.m_nMaxResult, main.m_nShowSummary, main.m_nLink, main.m_fHighLight, main.m_strDataBackCol, main.m_strDataTextCol });
			App.Search(main, "word");
			Assert.Equal(20, main.m_SDK.m_nMaxNum);
			Assert.Equal(512, main.m_SDK.m_nSummaryNum);

			decimal shown = 0;
			Dlg.When(f =>
			{
				shown = Dlg.C<NumericUpDown>(f, "MaxResult").Value;
				Dlg.C<NumericUpDown>(f, "MaxResult").Value = 50;
				Dlg.C<CheckBox>(f, "HighLight").Checked = true;
				Dlg.C<Button>(f, "Cancel").PerformClick();
			});
			main.m_CMenu.ToolsOption_Clicked(null, EventArgs.Empty);
			Assert.Equal(20, shown);
			Assert.Equal(20, main.m_nMaxResult);
			Assert.False(main.m_fHighLight);
			App.CloseAll();
		}

		[Fact]
		public void AboutShowsTitleOfInstalledDictionariesAndDicManagerListsThem()
		{
			BrowserMain bm = App.Start();
			Main main = App.Window(bm);
			string version = null;
			Func<bool, bool, string> about = (med, sted) =>
			{
				string title = null;
				main.m_fHasMedKatsuyo = med;
				main.m_fHasStedman6 = sted;
				Dlg.When(f =>
				{
					title = Dlg.C<Label>(f, "Title").Text;
					version = Dlg.C<Label>(f, "Version").Text;
					((Button)f.AcceptButton).PerformClick();
				});
				main.m_CMenu.HelpAbout_Clicked(null, EventArgs.Empty);
				main.SetTitle();
				Assert.StartsWith(title + " ", main.Text);
				return title;
			};
			Assert.Equal(3, new[] { about(true, true), about(true, false), about(false, false) }.Distinct().Count());
			Assert.Contains(typeof(Main).Assembly.GetName().Version.ToString(), version);

			Main.DictionaryList[] old = main.m_DicList;
			main.m_DicList = new[] { new Main.DictionaryList { strDicName = "見本辞典(&1)" } };
			string[] names = null;
			Dlg.When(f =>
			{
				names = Dlg.C<ListBox>(f, "DicList").Items.Cast<string>().ToArray();
				((Button)f.AcceptButton).PerformClick();
			});
			main.m_CMenu.ToolsDicMan_Clicked(null, EventArgs.Empty);
			main.m_DicList = old;
			Assert.Equal(new[] { "見本辞典" }, names);
			App.CloseAll();
		}
	}
}
