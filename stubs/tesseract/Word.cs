// Stand-in for the wrapper's recognised word: its box in image pixels.
namespace tesseract
{
	public class Word
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
	}
}
