// Stand-in for the Internet Explorer document types (mshtml).
namespace mshtml
{
	public interface IHTMLElement { void scrollIntoView(object varargStart); string innerText { get; } string innerHTML { get; } }
	public interface IHTMLElementCollection { IHTMLElement item(object name, object index); }
	public interface IHTMLTxtRange { string text { get; } bool findText(string s, int count, int flags); bool execCommand(string cmd, bool showUI, object value); void collapse(bool start); }
	public interface IHTMLBodyElement { IHTMLTxtRange createTextRange(); }
	public interface IHTMLSelectionObject { object createRange(); }
	public interface IHTMLEventObj { }
	public interface IHTMLDocument2 { IHTMLElement body { get; } IHTMLElementCollection anchors { get; } IHTMLSelectionObject selection { get; } }
	public class HTMLDocument { }
}
