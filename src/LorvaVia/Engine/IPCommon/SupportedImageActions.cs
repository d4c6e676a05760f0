/*
 * String constants naming image actions, from saving and loading to quick save and colour
 * inversion.
 */
using System.Windows.Forms;

namespace LorvaVia.Engine.IPCommon
{
	internal class SupportedImageActions
	{
		public const string Save = "Save";

		public const string Load = "Load";

		public const string ToImage = "ToImage";

		public const string QuickSave = "QuickSave";

		public const string QuickLoad = "QuickLoad";

		public const string InvertColor = "InvertColor";
	}
}
