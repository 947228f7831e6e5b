using System.Collections.Generic;
using VerticalMenu;

namespace Resources
{
	/// <summary>
	/// The strings that the code reads by id.
	/// </summary>
	public static class StringLookup
	{
		private static readonly Dictionary<int, string> strings = new Dictionary<int, string>
		{
			// The text a clicked menu item sends: table index, separator, command index.
			{ 1280, "{0}" + Strings.FindKeys.LeftTabButtonBar + "{1}" }
		};

		public static string GetString(int id)
		{
			return strings[id];
		}
	}
}
