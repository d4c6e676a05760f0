// Stand-in for the .NET wrapper of the Tesseract engine.
using System.Drawing;

namespace tesseract
{
	public class TesseractProcessor
	{
		public enum PageSegementMode { PSM_AUTO = 3 }
		public bool DoMonitor;
		public bool Init(string tessDataDir, string lang, int oem) { return false; }
		public bool SetVariable(string name, string value) { return true; }
		public bool GetIntVariable(string name, ref int value) { return true; }
		public string Apply(Image image) { return ""; }
		public string GetTesseractEngineVersion() { return ""; }
		public void End() { }
	}
	public class Word { }
	public class BlockList { }
}
