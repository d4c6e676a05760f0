// Stands in for the Internet Explorer document model (mshtml), which Mono does not have.
namespace mshtml
{
	public interface IHTMLBodyElement
	{
		IHTMLTxtRange createTextRange();
	}
}
