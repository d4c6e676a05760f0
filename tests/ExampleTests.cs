/*
 * Covers example-sentence search, which is search-menu item 5, together with the contents tab that
 * opens entries through app:indexlink links.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DorvoTor.CS;
using Xunit;

namespace DorvoTor.Tests
{
	/// <summary>The example search (example-sentence DB) and the contents tab of the example dictionary.</summary>
	public class ExampleTests
	{
		[Fact]
		public void ExampleSearchShowsExamplesOrNotFound()
		{
			Main main = App.Window(App.Start());
			SearchTests.Mode(main, "SearchExlp_Clicked", 5);
			SearchTests.Menu(main, "DicAll_Clicked", "m_DicItemArray", m => true);
			Assert.Contains("用例/例文検索", main.Text);
			// Tab 1 is selected beforehand, so the assert that follows shows that a hit switches
			// back to tab 0.
			main.m_Tab.SelectedIndex = 1;
			App.Search(main, "hypertension");
			Assert.Equal("hypertension", main.m_CWebBrowser.m_Title);
			Assert.Equal("hypertension", SearchTests.PageTitle(main));
			Assert.Equal(0, main.m_Tab.SelectedIndex);
			// A word inside the sentences but no headword: shown without a title.
			App.Search(main, "stroke");
			Assert.Equal("", main.m_CWebBrowser.m_Title);
			main.m_CTextBox.m_Textbox.Text = "allergy";
			// Search reports false and leaves the page title empty.
			Assert.False(main.Search());
			Assert.Equal("", main.m_CWebBrowser.m_Title);
			App.CloseAll();
		}

		[Fact]
		public void ExampleSearchWithOtherDictionaryOnlyWarns()
		{
			Main main = App.Window(App.Start());
			SearchTests.Mode(main, "SearchExlp_Clicked", 5);
			SearchTests.Menu(main, "DicDic_Clicked", "m_DicItemArray", m => m.Text.StartsWith("【独→日】"));
			// Every 200 ms the timer closes and counts each form that is neither Main nor
			// BrowserMain; exactly one warning must appear, and no entry may be shown even though
			// Search returns true.
			int closed = 0;
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !(f is Main) && !(f is BrowserMain)).ToArray())
				{
					f.Close();
					closed++;
				}
			};
			timer.Start();
			main.m_CTextBox.m_Textbox.Text = "hypertension";
			Assert.True(main.Search());
			timer.Stop();
			Assert.Equal(1, closed);
			Assert.NotEqual("hypertension", main.m_CWebBrowser.m_Title);
			App.CloseAll();
		}

		[Fact]
		public void ContentsTabOpensEntry()
		{
			Main main = App.Window(App.Start());
			Assert.Contains(main.m_TabPage_Contents, main.m_Tab.TabPages.Cast<TabPage>());
			// Takes the first app:indexlink.keyid link in Contents.html whose value ends in
			// "fever" and hands it to the contents browser's Navigating handler, just as a click
			// would.
			string href = Regex.Match(File.ReadAllText("Contents.html"), "href=\"(app:indexlink\\.keyid\\.[^\"]*fever)\"").Groups[1].Value;
			App.Invoke(main.m_ContentsTab, "webBrowser_Navigating", main.m_ContentsTab.m_WebBrowser, new WebBrowserNavigatingEventArgs(new Uri(href), ""));
			Assert.Equal("fever", SearchTests.PageTitle(main));
			// The SDK's current word confirms the entry data itself, not only the tab title.
			RSDicSDKWrap.CWordWrap word = new RSDicSDKWrap.CWordWrap();
			main.m_SDK.RSDicSDKDLL_GetWord(ref word);
			Assert.Contains("<b>fever</b>", word.m_strData);
			App.CloseAll();
		}
	}
}
