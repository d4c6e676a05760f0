// Stand-in for the dictionary vendor's SDK wrapper (RSDicSDKWrap), which can't be had.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace RSDicSDKWrap
{
	public enum CeRSMatchMode
	{
		RS_DIC_PERFECT = 0, eRSMatchModePerfect = 0,
		RS_DIC_PREFIX = 1, eRSMatchModePrefix = 1,
		RS_DIC_SUFFIX = 2, eRSMatchModeSuffix = 2,
		RS_DIC_FUZZY = 3, eRSMatchModePartial = 3,
		RS_DIC_FTS = 4, eRSMatchModeText = 4,
		EXAMPLE_DATA = 5
	}

	public struct CWordItemWrap
	{
		public uint dwObjectID;
		public uint dwKey;
		public uint dwDataOff;
		public uint dwViewPos;
		public int lKey;
		public string m_title;
	}

	public struct CWordWrap
	{
		public string m_strData;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct RSMSHOWWORDINFO
	{
		public uint dwDictionaryID;
		public int lKey;
	}

	public class CobjectWrap
	{
		public uint m_dwObjectID;
		public string m_wstrName;
		public uint m_dwLangID;
	}

	/// <summary>
	/// The dictionaries of one folder (the *.dic files, see CDicFile), one result list per window
	/// (form ID) and the entry opened last.
	/// </summary>
	public class CSDKWrap
	{
		public int m_nMaxNum;
		public int m_nSummaryNum;
		public bool m_fIgnoreCase;
		public int m_nDataSize;
		public bool m_fUseIcon;
		public string m_strPDFFileName;
		public string m_wstrAudioFilePath;

		private List<CDicFile> m_Dics = new List<CDicFile>();
		private Dictionary<int, List<CDicEntry>> m_Lists = new Dictionary<int, List<CDicEntry>>();
		private CeRSMatchMode m_eMatchMode = CeRSMatchMode.RS_DIC_PREFIX;
		private CDicEntry m_CurEntry;
		// A label such as {名} in the data becomes an icon or a text box.
		private static readonly Regex m_LabelRegex = new Regex(@"\{([^{}<>\s]{1,7})\}");

		public void RSDicSDKDLL_Init(string s, string regRoot)
		{
			string strFolder = null;
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(regRoot))
			{
				if (key != null)
				{
					strFolder = key.GetValue("DictionaryFolder") as string;
				}
			}
			if (string.IsNullOrEmpty(strFolder))
			{
				strFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dictionary");
			}
			m_Dics.Clear();
			if (!Directory.Exists(strFolder))
			{
				return;
			}
			string[] strFiles = Directory.GetFiles(strFolder, "*.dic");
			Array.Sort(strFiles, StringComparer.Ordinal);
			List<CDicFile> dics = strFiles.Select(CDicFile.Load).ToList();
			// Dictionaries of a group come first, as the dictionary menu expects.
			m_Dics.AddRange(dics.Where(x => x.m_strGroup != null));
			m_Dics.AddRange(dics.Where(x => x.m_strGroup == null));
		}

		public uint RSDicSDKDLL_GetObjectNum()
		{
			return (uint)m_Dics.Count;
		}

		public void RSDicSDKDLL_EnumObject(uint i, ref CobjectWrap obj)
		{
			if (i < m_Dics.Count)
			{
				obj.m_dwObjectID = m_Dics[(int)i].m_dwObjectID;
				obj.m_wstrName = m_Dics[(int)i].m_strName;
				obj.m_dwLangID = m_Dics[(int)i].m_dwLangID;
			}
		}

		public uint RSDicSDKDLL_CountDictionaryGroup()
		{
			return (uint)m_Dics.Where(x => x.m_strGroup != null).Select(x => x.m_strGroup).Distinct().Count();
		}

		public bool RSDicSDKDLL_HasPDFFile(uint id)
		{
			CDicFile dic = FindDic(id);
			if (dic == null || dic.m_strPDFFile == null)
			{
				return false;
			}
			m_strPDFFileName = dic.m_strPDFFile;
			return true;
		}

		public void RSDicSDKDLL_ChangeMatchMode(ref CeRSMatchMode mode)
		{
			m_eMatchMode = mode;
		}

		public void RSDicSDKDLL_Search(uint dicID, string word, int fRelation, uint dwOption, int formID)
		{
			if (m_eMatchMode == CeRSMatchMode.RS_DIC_FUZZY)
			{
				RSDicSDKDLL_SuperSearch(dicID, word, formID);
				return;
			}
			StringComparison comp = m_fIgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
			Func<CDicEntry, bool> match;
			switch (m_eMatchMode)
			{
				case CeRSMatchMode.RS_DIC_PERFECT:
					match = x => string.Equals(x.m_strTitle, word, comp);
					break;
				case CeRSMatchMode.RS_DIC_PREFIX:
					match = x => x.m_strTitle.StartsWith(word, comp);
					break;
				case CeRSMatchMode.RS_DIC_SUFFIX:
					match = x => x.m_strTitle.EndsWith(word, comp);
					break;
				default:
					match = x => x.Text.IndexOf(word, comp) != -1;
					break;
			}
			IEnumerable<CDicEntry> hits = Entries(dicID).Where(match)
				.OrderBy(x => m_Dics.IndexOf(x.m_Dic)).ThenBy(x => x.m_strTitle, StringComparer.OrdinalIgnoreCase);
			m_Lists[formID] = Limit(hits);
		}

		/// <summary>
		/// Near matches: titles within a small edit distance of the word (a quarter of its length,
		/// at least 1), then titles holding all its words; nearer first.
		/// </summary>
		public void RSDicSDKDLL_SuperSearch(uint dicID, string word, int formID)
		{
			string strWord = word.Trim().ToLowerInvariant();
			string[] strWords = strWord.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			int nLimit = Math.Max(1, strWord.Length / 4);
			List<KeyValuePair<int, CDicEntry>> hits = new List<KeyValuePair<int, CDicEntry>>();
			foreach (CDicEntry entry in Entries(dicID))
			{
				string strTitle = entry.m_strTitle.ToLowerInvariant();
				int nDistance = Distance(strWord, strTitle);
				string[] strTitleWords = strTitle.Split(' ', '-');
				if (nDistance <= nLimit || (strWords.Length > 0 && strWords.All(x => strTitleWords.Contains(x))))
				{
					hits.Add(new KeyValuePair<int, CDicEntry>(nDistance, entry));
				}
			}
			m_Lists[formID] = Limit(hits.OrderBy(x => x.Key).Select(x => x.Value));
		}

		public uint RSDicSDKDLL_GetListNum(int formID)
		{
			List<CDicEntry> list;
			return m_Lists.TryGetValue(formID, out list) ? (uint)list.Count : 0;
		}

		public void RSDicSDKDLL_GetCurItem(int n, ref CWordItemWrap item, int formID)
		{
			m_CurEntry = ListItem(n, formID);
			if (m_CurEntry != null)
			{
				SetItem(m_CurEntry, ref item);
			}
		}

		public void RSDicSDKDLL_GetCurItem2(int n, ref CWordItemWrap item, int formID)
		{
			RSDicSDKDLL_GetCurItem(n, ref item, formID);
		}

		public void RSDicSDKDLL_GetWord(ref CWordWrap word)
		{
			word.m_strData = m_CurEntry == null ? "" : Html(m_CurEntry);
		}

		public void RSDicSDKDLL_GetWord(uint dicID, int lKey, ref CWordItemWrap item, ref CWordWrap word)
		{
			Open(FindEntry(dicID, (uint)lKey), ref item, ref word);
		}

		public void RSDicSDKDLL_GetWordToWordItem(CWordItemWrap item, ref CWordWrap word)
		{
			Open(FindEntry(item.dwObjectID, item.dwKey), ref item, ref word);
		}

		/// <summary>hexDicID is the object ID shifted right by 8 bits, as the links write it.</summary>
		public void RSDicSDKDLL_OtherDicLink(string hexDicID, string word, ref CWordWrap pWord, ref CWordItemWrap pItem)
		{
			CDicFile dic = FindDic(Convert.ToUInt32(hexDicID, 16) << 8);
			CDicEntry entry = null;
			if (dic != null)
			{
				entry = dic.m_Entries.Find(x => string.Equals(x.m_strTitle, word, StringComparison.OrdinalIgnoreCase));
			}
			Open(entry, ref pItem, ref pWord);
		}

		public void RSDicSDKDLL_CreateIndexLink(string dicID, string key, ref CWordWrap pWord, ref CWordItemWrap pItem)
		{
			Open(FindEntry(uint.Parse(dicID), uint.Parse(key)), ref pItem, ref pWord);
		}

		public bool RSDicSDKDLL_CreateAudio(int n, int formID)
		{
			return SetAudio(ListItem(n, formID));
		}

		public bool RSDicSDKDLL_CreateAudio(string dicID, string key, int x)
		{
			return SetAudio(FindEntry(uint.Parse(dicID), uint.Parse(key)));
		}

		public bool HasSoundWord()
		{
			return m_CurEntry != null && m_CurEntry.m_strAudioFile != null;
		}

		/// <summary>16 pixels at 100 %, on the scale (70 + 10n) % of the font size index n (0 to 23).</summary>
		public uint GetIconSize(int fontSizeIndex)
		{
			int n = Math.Max(0, Math.Min(23, fontSizeIndex));
			return (uint)(16 * (70 + 10 * n) / 100);
		}

		/// <summary>Width of a label n half-width units long: a quarter of the height per unit.</summary>
		public uint GetIconWidth(uint height, int n)
		{
			return (uint)((height * n + 2) / 4);
		}

		public void RSDicSDKDLL_CopyMemory(int address, int size, ref RSMSHOWWORDINFO info)
		{
			info = (RSMSHOWWORDINFO)Marshal.PtrToStructure(new IntPtr(address), typeof(RSMSHOWWORDINFO));
		}

		private CDicFile FindDic(uint id)
		{
			return m_Dics.Find(x => x.m_dwObjectID == id);
		}

		private CDicEntry FindEntry(uint dicID, uint dwKey)
		{
			CDicFile dic = FindDic(dicID);
			return dic == null ? null : dic.FindKey(dwKey);
		}

		private IEnumerable<CDicEntry> Entries(uint dicID)
		{
			return m_Dics.Where(x => dicID == 0 || x.m_dwObjectID == dicID).SelectMany(x => x.m_Entries);
		}

		private List<CDicEntry> Limit(IEnumerable<CDicEntry> hits)
		{
			return (m_nMaxNum > 0 ? hits.Take(m_nMaxNum) : hits).ToList();
		}

		private CDicEntry ListItem(int n, int formID)
		{
			List<CDicEntry> list;
			if (!m_Lists.TryGetValue(formID, out list) || n < 0 || n >= list.Count)
			{
				return null;
			}
			return list[n];
		}

		private void Open(CDicEntry entry, ref CWordItemWrap item, ref CWordWrap word)
		{
			m_CurEntry = entry;
			word.m_strData = "";
			if (entry != null)
			{
				SetItem(entry, ref item);
				word.m_strData = Html(entry);
			}
		}

		private bool SetAudio(CDicEntry entry)
		{
			if (entry == null || entry.m_strAudioFile == null)
			{
				return false;
			}
			m_wstrAudioFilePath = entry.m_strAudioFile;
			return true;
		}

		private static void SetItem(CDicEntry entry, ref CWordItemWrap item)
		{
			item.dwObjectID = entry.m_Dic.m_dwObjectID;
			item.dwKey = entry.m_dwKey;
			item.dwDataOff = entry.m_dwDataOff;
			item.dwViewPos = 0;
			item.lKey = (int)entry.m_dwKey;
			item.m_title = entry.m_strTitle;
		}

		/// <summary>
		/// The body with its labels as icons (m_fUseIcon) or text boxes. Icon widths follow the
		/// viewer's icon lists: one character square, 2, 3, 5 and 7 characters 6, 9, 15 and 27 units.
		/// </summary>
		private string Html(CDicEntry entry)
		{
			uint nHeight = GetIconSize(m_nDataSize);
			return m_LabelRegex.Replace(entry.m_strBody, m =>
			{
				string strLabel = m.Groups[1].Value;
				if (!m_fUseIcon)
				{
					return "<span class=\"box\">" + strLabel + "</span>";
				}
				int nLength = strLabel.Length;
				uint nWidth = nLength == 1 ? nHeight : GetIconWidth(nHeight, nLength == 7 ? 27 : nLength * 3) + 8;
				return "<img src=\"Image2/" + strLabel + ".png\" width=" + nWidth + " height=" + nHeight + " border=0>";
			});
		}

		/// <summary>Levenshtein distance.</summary>
		private static int Distance(string a, string b)
		{
			int[] prev = Enumerable.Range(0, b.Length + 1).ToArray();
			for (int i = 1; i <= a.Length; i++)
			{
				int[] cur = new int[b.Length + 1];
				cur[0] = i;
				for (int j = 1; j <= b.Length; j++)
				{
					cur[j] = Math.Min(Math.Min(cur[j - 1], prev[j]) + 1, prev[j - 1] + (a[i - 1] == b[j - 1] ? 0 : 1));
				}
				prev = cur;
			}
			return prev[b.Length];
		}
	}
}
