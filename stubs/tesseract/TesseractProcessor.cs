// Stand-in for the .NET wrapper of the Tesseract engine: hands the work on to Debian's tesseract program.
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace tesseract
{
	public class TesseractProcessor
	{
		public enum PageSegementMode { PSM_AUTO = 3 }

		private const string SystemTessData = "/usr/share/tesseract-ocr/5/tessdata";
		public bool DoMonitor;
		private string m_lang = "eng";
		private int m_oem = 3;
		private string m_tessDataDir = null;	// null: Debian's folder
		private static string s_version;
		private Dictionary<string, string> m_variables = new Dictionary<string, string>();

		public TesseractProcessor()
		{
			// The engine's own starting value (PSM_SINGLE_BLOCK), which GetIntVariable reports.
			m_variables["tessedit_pageseg_mode"] = "6";
		}

		/// <summary>
		/// The language's data is looked for in tessDataDir first, then in Debian's folder.
		/// </summary>
		public bool Init(string tessDataDir, string lang, int oem)
		{
			m_lang = lang;
			m_oem = oem;
			m_tessDataDir = null;
			if (!string.IsNullOrEmpty(tessDataDir) && File.Exists(Path.Combine(tessDataDir, lang + ".traineddata")))
			{
				m_tessDataDir = tessDataDir;
				return true;
			}
			return File.Exists(Path.Combine(SystemTessData, lang + ".traineddata"));
		}

		public bool SetVariable(string name, string value)
		{
			m_variables[name] = value;
			return true;
		}

		public bool GetIntVariable(string name, ref int value)
		{
			string text;
			return m_variables.TryGetValue(name, out text) && int.TryParse(text, out value);
		}

		/// <summary>
		/// The text comes back as the wrapper gave it: tesseract's UTF-8 bytes read as Shift_JIS.
		/// </summary>
		public string Apply(Image image)
		{
			string png = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
			try
			{
				image.Save(png, ImageFormat.Png);
				string args = string.Format("\"{0}\" stdout -l {1} --oem {2}", png, m_lang, m_oem);
				args += " --psm " + m_variables["tessedit_pageseg_mode"];
				if (m_tessDataDir != null)
				{
					args += string.Format(" --tessdata-dir \"{0}\"", m_tessDataDir);
				}
				return Run(args, Encoding.GetEncoding("shift-jis"));
			}
			finally
			{
				File.Delete(png);
			}
		}

		/// <summary>Asked of the program once: the OCR window asks again at every language change.</summary>
		public string GetTesseractEngineVersion()
		{
			if (s_version == null)
			{
				s_version = Run("--version", Encoding.UTF8).Split('\n')[0].Replace("tesseract", "").Trim();
			}
			return s_version;
		}

		/// <summary>Nothing stays open: each Apply runs its own process.</summary>
		public void End()
		{
		}

		private static string Run(string args, Encoding encoding)
		{
			ProcessStartInfo info = new ProcessStartInfo("tesseract", args);
			info.UseShellExecute = false;
			info.CreateNoWindow = true;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			info.StandardOutputEncoding = encoding;
			using (Process p = Process.Start(info))
			{
				p.StandardError.ReadToEndAsync();
				string text = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return text;
			}
		}
	}
}
