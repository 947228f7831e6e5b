using System.IO;
using System.Reflection;

namespace VerticalMenu.Utility
{
	/// <summary>
	/// 插件文件路径
	/// </summary>
	public static class FileUtility
	{
		/// <summary>
		/// The folder holding VerticalMenu.dll, with no trailing separator.
		/// </summary>
		public static string GetAppRootPath()
		{
			return Path.GetDirectoryName(GetAssemblyFullName());
		}

		/// <summary>
		/// The full path of VerticalMenu.dll.
		/// </summary>
		public static string GetAssemblyFullName()
		{
			return Assembly.GetExecutingAssembly().Location;
		}
	}
}
