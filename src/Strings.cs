namespace VerticalMenu
{
	/// <summary>
	/// 插件使用的固定字符串
	/// </summary>
	public static class Strings
	{
		public static class Images
		{
			/// <summary>
			/// The ribbon icons' folder, appended to FileUtility.GetAppRootPath().
			/// </summary>
			public const string BigIcons = "\\Resource\\BigIcons";
		}

		public static class FindKeys
		{
			/// <summary>
			/// The one-character separator between the table index and the command index in the
			/// text a clicked menu item sends.
			/// </summary>
			public const string LeftTabButtonBar = "|";
		}
	}
}
