// Stands in for the Internet Explorer document model (mshtml), which Mono does not have.
namespace mshtml
{
	public interface IHTMLElement
	{
		string innerText { get; }
		string innerHTML { get; }
		void scrollIntoView(object varargStart);
	}
}
