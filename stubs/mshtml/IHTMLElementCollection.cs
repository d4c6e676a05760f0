// Stands in for the Internet Explorer document model (mshtml), which Mono does not have.
namespace mshtml
{
	public interface IHTMLElementCollection
	{
		IHTMLElement item(object name, object index);
	}
}
