// Stands in for the Internet Explorer document model (mshtml), which Mono does not have.
namespace mshtml
{
	public interface IHTMLTxtRange
	{
		string text { get; }
		bool findText(string String, int count, int Flags);
		bool execCommand(string cmdID, bool showUI, object value);
		void collapse(bool Start);
	}
}
