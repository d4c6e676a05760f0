/*
 * Drives the Options, About and dictionary-manager dialogs through their menu handlers and checks
 * what each writes back to the search window. Each dialog is answered by a callback handed to
 * App.When before the handler that opens it is called, and the asserts run only after that handler
 * returns, by which time the callback has pressed OK or Cancel.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DorvoTor.CS;
using Xunit;

namespace DorvoTor.Tests
{
	public class DialogTests
	{
		[Fact]
		public void OptionsOkAppliesToWindowAndSearchCancelLeaves()
		{
			BrowserMain bm = App.Start();
			Main main = App.Window(bm);
			App.When(f =>
			{
				App.C<NumericUpDown>(f, "MaxResult").Value = 20;
				App.C<ComboBox>(f, "ShowSummary").SelectedIndex = 2;
				App.C<ComboBox>(f, "Link").SelectedIndex = 0;
				App.C<CheckBox>(f, "HighLight").Checked = false;
				App.C<TextBox>(f, "BackCol").Text = "ffeedd";
				// Not a hex colour: the window ends up with "000000" for the text colour, while
				// the valid "ffeedd" comes back uppercased as "FFEEDD".
				App.C<TextBox>(f, "TextCol").Text = "12G456";
				App.C<Button>(f, "OK").PerformClick();
			});
			main.m_CMenu.ToolsOption_Clicked(null, EventArgs.Empty);
			Assert.Equal(new object[] { 20, 2, 0, false, "FFEEDD", "000000" },
				new object[] { main.m_nMaxResult, main.m_nShowSummary, main.m_nLink, main.m_fHighLight, main.m_strDataBackCol, main.m_strDataTextCol });
			App.Search(main, "word");
			Assert.Equal(20, main.m_SDK.m_nMaxNum);
			// Summary choice index 2 reaches the SDK as a summary length of 512, and MaxResult 20
			// as its maximum hit count.
			Assert.Equal(512, main.m_SDK.m_nSummaryNum);

			// The second pass reads the spinner before changing it, so the dialog must reopen
			// showing the applied 20, and Cancel must leave both 20 and HighLight false.
			decimal shown = 0;
			App.When(f =>
			{
				shown = App.C<NumericUpDown>(f, "MaxResult").Value;
				App.C<NumericUpDown>(f, "MaxResult").Value = 50;
				App.C<CheckBox>(f, "HighLight").Checked = true;
				App.C<Button>(f, "Cancel").PerformClick();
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
			// Sets the two dictionary flags, reads the About title and version, then rebuilds the
			// window title with SetTitle and checks that it begins with that title and a space.
			Func<bool, bool, string> about = (med, sted) =>
			{
				string title = null;
				main.m_fHasMedKatsuyo = med;
				main.m_fHasStedman6 = sted;
				App.When(f =>
				{
					title = App.C<Label>(f, "Title").Text;
					version = App.C<Label>(f, "Version").Text;
					((Button)f.AcceptButton).PerformClick();
				});
				main.m_CMenu.HelpAbout_Clicked(null, EventArgs.Empty);
				main.SetTitle();
				Assert.StartsWith(title + " ", main.Text);
				return title;
			};
			// The three flag combinations must each give a different title.
			Assert.Equal(3, new[] { about(true, true), about(true, false), about(false, false) }.Distinct().Count());
			Assert.Contains(typeof(Main).Assembly.GetName().Version.ToString(), version);

			Main.DictionaryList[] old = main.m_DicList;
			// A single made-up entry whose name carries a "(&1)" accelerator suffix; the manager
			// must list it as "見本辞典" without that suffix.
			main.m_DicList = new[] { new Main.DictionaryList { strDicName = "見本辞典(&1)" } };
			string[] names = null;
			App.When(f =>
			{
				names = App.C<ListBox>(f, "DicList").Items.Cast<string>().ToArray();
				((Button)f.AcceptButton).PerformClick();
			});
			main.m_CMenu.ToolsDicMan_Clicked(null, EventArgs.Empty);
			// The real list is put back before the assert runs.
			main.m_DicList = old;
			Assert.Equal(new[] { "見本辞典" }, names);
			App.CloseAll();
		}
	}
}
