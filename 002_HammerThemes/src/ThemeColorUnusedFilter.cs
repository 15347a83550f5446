/*
 * Hides theme colours marked Unused from the list; other model objects pass.
 */
using BrightIdeasSoftware;

namespace HammerThemes
{
	public class ThemeColorUnusedFilter : IModelFilter
	{
		public bool Filter(object modelObject) {
			var tc = modelObject as ThemeColor;
			if (tc != null) {
				return !tc.Unused;
			}
			return true;
		}
	}
}
