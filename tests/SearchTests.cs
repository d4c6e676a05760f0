/*
 * Helpers select a menu item by invoking its CMenu handler with the item as sender, read hit
 * titles straight from the SDK by form ID, and follow links found in the shown entry's HTML. The
 * tests cover match modes, case, dictionary choice, links, the hit cap, separate lists per window,
 * ranking, the entry labels, and a dictionary folder read from the registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DorvoTor.CS;
using Microsoft.Win32;
using RSDicSDKWrap;
using Xunit;

namespace DorvoTor.Tests
{
	/// <summary>Search, match modes, dictionary choice and entry links over the sample dictionaries.</summary>
	public class SearchTests
	{
		/// <summary>Clicks a menu handler of CMenu with the item of the given menu array as sender.</summary>
		internal static void Menu(Main main, string handler, string array, Func<MenuItem, bool> which)
		{
			// The first non-null item in the named private array that passes the filter becomes
			// the sender.
			App.Invoke(main.m_CMenu, handler, App.Field<MenuItem[]>(main.m_CMenu, array).First(m => m != null && which(m)), EventArgs.Empty);
		}

		internal static void Mode(Main main, string handler, int index)
		{
			// Indexes into the search menu used here: 0 AI, 1 perfect, 2 prefix, 3 suffix, 4 full
			// text, 5 examples and 7 ignore case.
			App.Invoke(main.m_CMenu, handler, App.Field<MenuItem[]>(main.m_CMenu, "m_MenuSearchArr")[index], EventArgs.Empty);
		}

		internal static List<string> Titles(Main main)
		{
			List<string> titles = new List<string>();
			// Each hit is read by position through GetCurItem2 for this window's form ID, so the
			// titles keep SDK order.
			for (int i = 0; i < main.m_SDK.RSDicSDKDLL_GetListNum(main.m_nFormID); i++)
			{
				CWordItemWrap item = new CWordItemWrap();
				main.m_SDK.RSDicSDKDLL_GetCurItem2(i, ref item, main.m_nFormID);
				titles.Add(item.m_title);
			}
			return titles;
		}

		internal static string PageTitle(Main main)
		{
			return main.m_CWebBrowser.m_TabPage_DataArr[main.m_CWebBrowser.GetCurTabId()].Text.Trim();
		}

		/// <summary>Follows the first link of the shown entry that starts with the prefix.</summary>
		static void Follow(Main main, string prefix)
		{
			CWordWrap word = new CWordWrap();
			main.m_SDK.RSDicSDKDLL_GetWord(ref word);
			// The href is captured unquoted, up to a space or '>'. If nothing matches, href is
			// empty and the Uri constructor throws, which fails the test.
			string href = Regex.Match(word.m_strData, "href=(" + Regex.Escape(prefix) + "[^ >]*)").Groups[1].Value;
			App.Invoke(main.m_CWebBrowser, "webBrowser_Navigating", main.m_CWebBrowser.m_WebBrowserArr[0], new WebBrowserNavigatingEventArgs(new Uri(href), ""));
			App.Pump();
		}

		[Fact]
		public void SearchListsHitsAndOpensFirst()
		{
			Main main = App.Window(App.Start());
			App.Search(main, "hyper");
			// Both hits carry the same title.
			Assert.Equal(new[] { "hypertension", "hypertension" }, Titles(main));
			Assert.Equal("hypertension", PageTitle(main));
			Assert.Equal("5262592", main.m_CWebBrowser.m_DictionaryID);
			main.m_CTextBox.m_Textbox.Text = "";
			// An empty box makes Search return false and keeps the previous two hits.
			Assert.False(main.Search());
			Assert.Equal(2u, main.m_SDK.RSDicSDKDLL_GetListNum(main.m_nFormID));
			App.Search(main, "xyz");
			Assert.Equal(0u, main.m_SDK.RSDicSDKDLL_GetListNum(main.m_nFormID));
			App.CloseAll();
		}

		[Fact]
		public void MatchModesAndIgnoreCase()
		{
			Main main = App.Window(App.Start());
			// Each tuple holds the handler, the menu index and the search-type index, and the last
			// one serves both GetSearchType and the results slot. Example: SearchAI uses menu item
			// 0 but stores its hits in results[3].
			var modes = new[] { Tuple.Create("SearchPerfect_Clicked", 1, 0), Tuple.Create("SearchPrefix_Clicked", 2, 1),
				Tuple.Create("SearchSuffix_Clicked", 3, 2), Tuple.Create("SearchText_Clicked", 4, 4), Tuple.Create("SearchAI_Clicked", 0, 3) };
			List<string>[] results = new List<string>[5];
			foreach (var m in modes)
			{
				Mode(main, m.Item1, m.Item2);
				Assert.Contains(main.GetSearchType(m.Item3), main.Text);
				App.Search(main, "heart");
				results[m.Item3] = Titles(main);
			}
			Assert.Equal(new[] { "heart" }, results[0]);
			Assert.Equal(new[] { "heart", "heart failure", "heart rate" }, results[1].OrderBy(x => x));
			Assert.Equal(new[] { "enlarged heart", "heart" }, results[2].OrderBy(x => x));
			// Full text also finds tachycardia, which the AI mode must leave out while ranking
			// "heart" first.
			Assert.Contains("tachycardia", results[4]);
			Assert.Equal("heart", results[3][0]);
			Assert.Contains("enlarged heart", results[3]);
			Assert.DoesNotContain("tachycardia", results[3]);

			Mode(main, "SearchPrefix_Clicked", 2);
			App.Search(main, "HEART");
			Assert.Equal(3, Titles(main).Count);
			// Item 7 toggles case handling: before it, "HEART" found the three prefix hits, and
			// after it none.
			Mode(main, "SearchIgnoreCase_Clicked", 7);
			App.Search(main, "HEART");
			Assert.Empty(Titles(main));

			// 完全一致 from the toolbar's drop-down after 用例/例文検索: only it stays checked.
			Mode(main, "SearchExlp_Clicked", 5);
			main.m_CToolBar.DropDownSearchPerfect_Click(null, EventArgs.Empty);
			MenuItem[] items = App.Field<MenuItem[]>(main.m_CMenu, "m_MenuSearchArr");
			// Of the first six search items, only index 1 (perfect match) may stay checked.
			Assert.Equal(new[] { 1 }, Enumerable.Range(0, 6).Where(i => items[i].Checked));
			App.CloseAll();
		}

		[Fact]
		public void DictionaryMenuChoosesDictionary()
		{
			Main main = App.Window(App.Start());
			Menu(main, "DicDic_Clicked", "m_DicItemArray", m => m.Text.StartsWith("【独→日】"));
			Assert.Contains("一般用語サンプル", main.Text);
			App.Search(main, "He");
			// The German-Japanese dictionary alone finds only "Herz", from dictionary 5308672.
			Assert.Equal(new[] { "Herz" }, Titles(main));
			Assert.Equal("5308672", main.m_CWebBrowser.m_DictionaryID);
			Menu(main, "DicAll_Clicked", "m_DicItemArray", m => true);
			App.Search(main, "He");
			// Sorted case-insensitively because hits from several dictionaries come back in SDK
			// order.
			Assert.Equal(new[] { "heart", "heart failure", "heart rate", "Herz" }, Titles(main).OrderBy(x => x, StringComparer.OrdinalIgnoreCase));
			App.CloseAll();
		}

		[Fact]
		public void EntryLinksOpenEntriesSoundAndExamples()
		{
			Main main = App.Window(App.Start());
			App.Search(main, "heart failure");
			Follow(main, "app:indexlink.keyid.");
			// The keyid link opens the linked entry in a new data tab, numbered 1.
			Assert.Equal(1, main.m_CWebBrowser.m_nCreateTabNo);
			Assert.Equal("heart", PageTitle(main));
			Follow(main, "app:datalink.audio.");
			// An audio link must leave an existing file at the SDK's audio path.
			Assert.True(System.IO.File.Exists(main.m_SDK.m_wstrAudioFilePath));

			App.Search(main, "Fieber");
			Follow(main, "app:indexlink.index.00005020.");
			Assert.Equal("fever", PageTitle(main));
			Assert.Equal("5251072", main.m_CWebBrowser.m_DictionaryID);
			Follow(main, "app:indexlink.index.0000504d.");
			Assert.Equal("fever", main.m_CWebBrowser.m_Title);
			// This index link opens "fever" with a DictionaryID of "0".
			Assert.Equal("0", main.m_CWebBrowser.m_DictionaryID);

			// 新しいウィンドウで開く: the linked entry opens in a second search window.
			main.m_nLink = 0;
			App.Search(main, "heart failure");
			Follow(main, "app:indexlink.keyid.");
			Main second = App.Windows().Last();
			Assert.NotSame(main, second);
			Assert.Equal("heart", PageTitle(second));
			// The new-window flag is cleared again once the second window is open.
			Assert.False(main.m_BMain.fLinkNewWindow);
			App.CloseAll();
		}

		[Fact]
		public void SdkRulesMaxCountFormListsRankingAndLabels()
		{
			Main main = App.Window(App.Start());
			// A cap of 2 limits the full-text hits; the second window searches on its own, and
			// main's two hits stay.
			main.m_nMaxResult = 2;
			Mode(main, "SearchText_Clicked", 4);
			App.Search(main, "名");
			Assert.Equal(2, Titles(main).Count);
			App.Invoke(main.m_CMenu, "FileNew_Clicked", null, EventArgs.Empty);
			App.Pump();
			Main second = App.Windows().Last();
			Assert.NotSame(main, second);
			App.Search(second, "Herz");
			Assert.Single(Titles(second));
			Assert.Equal(2, Titles(main).Count);

			main.m_nMaxResult = 100;
			Mode(main, "SearchAI_Clicked", 0);
			// AI mode still ranks the misspelt and reordered queries' intended headwords first.
			App.Search(main, "hypertensoin");
			Assert.Equal("hypertension", Titles(main)[0]);
			App.Search(main, "pressure blood");
			Assert.Equal("blood pressure", Titles(main)[0]);

			CWordWrap word = new CWordWrap();
			main.m_nDataFontSize = 13;
			main.ShowHTML(0);
			main.m_SDK.RSDicSDKDLL_GetWord(ref word);
			// With icons on, data size 13 gives a 32x32 label image; with m_fUseIcon false the
			// label becomes a boxed span.
			Assert.Contains("<img src=\"Image2/名.png\" width=32 height=32", word.m_strData);
			main.m_fUseIcon = false;
			main.ShowHTML(0);
			main.m_SDK.RSDicSDKDLL_GetWord(ref word);
			Assert.Contains("<span class=\"box\">名</span>", word.m_strData);
			App.CloseAll();
		}

		[Fact]
		public void DictionaryFolderFromRegistryWithoutExampleDictionary()
		{
			string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "DorvoTorDic");
			System.IO.Directory.CreateDirectory(dir);
			// The folder holds only Glossary.dic, so one dictionary object is loaded and the
			// contents tab is absent.
			System.IO.File.Copy(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dictionary", "Glossary.dic"), dir + "/Glossary.dic", true);
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\Gardetro", false);
			Registry.CurrentUser.CreateSubKey(@"Software\Gardetro\SuperDic\SDK").SetValue("DictionaryFolder", dir);
			Main main = App.Window(App.Start(false));
			Assert.Equal(1u, main.m_CMenu.m_nObjectNum);
			Assert.DoesNotContain(main.m_TabPage_Contents, main.m_Tab.TabPages.Cast<TabPage>());
			App.Search(main, "Herz");
			Assert.Equal(new[] { "Herz" }, Titles(main));
			App.CloseAll();
			// Only the grouped example dictionary: no slot is left for a group separator.
			System.IO.Directory.CreateDirectory(dir + "2");
			System.IO.File.Copy(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dictionary", "Example.dic"), dir + "2/Example.dic", true);
			Registry.CurrentUser.CreateSubKey(@"Software\Gardetro\SuperDic\SDK").SetValue("DictionaryFolder", dir + "2");
			main = App.Window(App.Start(false));
			// The example dictionary alone gives three dictionary-menu items.
			Assert.Equal(3, App.Field<MenuItem[]>(main.m_CMenu, "m_DicItemArray").Length);
			App.CloseAll();
			// The vendor key is removed so later tests fall back to the default folder.
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\Gardetro", false);
		}
	}
}
