// Stand-in for the dictionary vendor's SDK wrapper (RSDicSDKWrap), which can't be had.
using System;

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

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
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

	public class CSDKWrap
	{
		public int m_nMaxNum;
		public int m_nSummaryNum;
		public bool m_fIgnoreCase;
		public int m_nDataSize;
		public bool m_fUseIcon;
		public string m_strPDFFileName;
		public string m_wstrAudioFilePath;

		public void RSDicSDKDLL_Init(string s, string regRoot) { }
		public uint RSDicSDKDLL_GetObjectNum() { return 0; }
		public void RSDicSDKDLL_EnumObject(uint i, ref CobjectWrap obj) { }
		public uint RSDicSDKDLL_CountDictionaryGroup() { return 0; }
		public bool RSDicSDKDLL_HasPDFFile(uint id) { return false; }
		public void RSDicSDKDLL_ChangeMatchMode(ref CeRSMatchMode mode) { }
		public void RSDicSDKDLL_Search(uint dicID, string word, int fRelation, uint dwOption, int formID) { }
		public void RSDicSDKDLL_SuperSearch(uint dicID, string word, int formID) { }
		public uint RSDicSDKDLL_GetListNum(int formID) { return 0; }
		public void RSDicSDKDLL_GetCurItem(int n, ref CWordItemWrap item, int formID) { }
		public void RSDicSDKDLL_GetCurItem2(int n, ref CWordItemWrap item, int formID) { }
		public void RSDicSDKDLL_GetWord(ref CWordWrap word) { word.m_strData = ""; }
		public void RSDicSDKDLL_GetWord(uint dicID, int lKey, ref CWordItemWrap item, ref CWordWrap word) { }
		public void RSDicSDKDLL_GetWordToWordItem(CWordItemWrap item, ref CWordWrap word) { }
		public void RSDicSDKDLL_OtherDicLink(string hexDicID, string word, ref CWordWrap pWord, ref CWordItemWrap pItem) { }
		public void RSDicSDKDLL_CreateIndexLink(string dicID, string key, ref CWordWrap pWord, ref CWordItemWrap pItem) { }
		public bool RSDicSDKDLL_CreateAudio(int n, int formID) { return false; }
		public bool RSDicSDKDLL_CreateAudio(string dicID, string key, int x) { return false; }
		public bool HasSoundWord() { return false; }
		public uint GetIconSize(int fontSizeIndex) { return 16; }
		public uint GetIconWidth(uint height, int n) { return height; }
		public void RSDicSDKDLL_CopyMemory(int address, int size, ref RSMSHOWWORDINFO info) { }
	}
}
