// Stand-in for the dictionary vendor's SDK: one dictionary file of the sample text format.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace RSDicSDKWrap
{
	/// <summary>
	/// A dictionary file in UTF-8: header lines "Name=Value" (ObjectID, Name, LangID in hex, PDF,
	/// Group), a blank line, then one entry a line: key TAB title TAB HTML body [TAB audio file].
	/// Lines starting with '#' are comments.
	/// </summary>
	internal class CDicFile
	{
		public uint m_dwObjectID;
		public string m_strName = "";
		public uint m_dwLangID;
		public string m_strPDFFile;
		public string m_strGroup;
		public List<CDicEntry> m_Entries = new List<CDicEntry>();

		public static CDicFile Load(string strPath)
		{
			CDicFile dic = new CDicFile();
			string strDir = Path.GetDirectoryName(strPath);
			bool fHeader = true;
			foreach (string strLine in File.ReadAllLines(strPath, Encoding.UTF8))
			{
				if (strLine.StartsWith("#"))
				{
					continue;
				}
				if (fHeader)
				{
					int n = strLine.IndexOf('=');
					if (n == -1)
					{
						fHeader = false;
						continue;
					}
					string strValue = strLine.Substring(n + 1).Trim();
					switch (strLine.Substring(0, n).Trim())
					{
						case "ObjectID": dic.m_dwObjectID = uint.Parse(strValue); break;
						case "Name": dic.m_strName = strValue; break;
						case "LangID": dic.m_dwLangID = Convert.ToUInt32(strValue, 16); break;
						case "PDF": dic.m_strPDFFile = Path.Combine(strDir, strValue); break;
						case "Group": dic.m_strGroup = strValue; break;
					}
					continue;
				}
				string[] strCols = strLine.Split('\t');
				if (strCols.Length < 3)
				{
					continue;
				}
				CDicEntry entry = new CDicEntry();
				entry.m_Dic = dic;
				entry.m_dwKey = uint.Parse(strCols[0]);
				entry.m_dwDataOff = (uint)dic.m_Entries.Count;
				entry.m_strTitle = strCols[1];
				entry.m_strBody = strCols[2];
				if (strCols.Length > 3 && strCols[3] != "")
				{
					entry.m_strAudioFile = Path.Combine(strDir, strCols[3]);
				}
				dic.m_Entries.Add(entry);
			}
			return dic;
		}

		public CDicEntry FindKey(uint dwKey)
		{
			return m_Entries.Find(x => x.m_dwKey == dwKey);
		}
	}

	internal class CDicEntry
	{
		public CDicFile m_Dic;
		public uint m_dwKey;
		public uint m_dwDataOff;
		public string m_strTitle;
		public string m_strBody;
		public string m_strAudioFile;
		private string m_strText;

		/// <summary>The body without its tags, for the full text search.</summary>
		public string Text
		{
			get
			{
				if (m_strText == null)
				{
					m_strText = System.Text.RegularExpressions.Regex.Replace(m_strBody, "<[^>]*>", " ");
				}
				return m_strText;
			}
		}
	}
}
