// Stand-in for the wrapper's list of text blocks (only passed around by the OCR window).
namespace tesseract
{
	public class BlockList
	{
	}
}
