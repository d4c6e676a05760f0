// Stands in for the Internet Explorer document model (mshtml), which Mono does not have.
namespace mshtml
{
	public interface IHTMLDocument2
	{
		IHTMLElement body { get; }
		IHTMLElementCollection anchors { get; }
		IHTMLSelectionObject selection { get; }
	}
}
