using System.IO;
using System.Xml.Serialization;
using VerticalMenu.Utility;

namespace WelviVio.Public
{
	/// <summary>
	/// Reads the menu file that ships in the add-in's folder.
	/// </summary>
	public class Application
	{
		public const string MenuFileName = "VerticalMenu.Menu.xml";

		/// <summary>
		/// The discipline named in the menu file (1 is architecture), or 0 where it has none.
		/// </summary>
		public static int GetDisciplineType()
		{
			VerticalMenuCommandTableInfos menu = ReadMenu();
			return menu == null ? 0 : menu.Discipline;
		}

		/// <summary>
		/// The menu's tables, with each command's DllName and ImageName made full paths under the
		/// add-in's folder; null when the menu file is absent.
		/// </summary>
		public VerticalMenuCommandTableInfos GetHYMenuInfos()
		{
			VerticalMenuCommandTableInfos menu = ReadMenu();
			if (menu == null)
				return null;

			string root = FileUtility.GetAppRootPath();
			foreach (VerticalMenuTableInfos table in menu.TableInfoList)
			{
				foreach (VerticalMenuCommandInfos command in table.CommandInfoList)
				{
					command.DllName = FullPath(root, command.DllName);
					command.ImageName = FullPath(root, command.ImageName);
				}
			}
			return menu;
		}

		private static string FullPath(string root, string relativePath)
		{
			// Separator rows name no file.
			return string.IsNullOrEmpty(relativePath) ? relativePath : Path.Combine(root, relativePath);
		}

		private static VerticalMenuCommandTableInfos ReadMenu()
		{
			string path = Path.Combine(FileUtility.GetAppRootPath(), MenuFileName);
			if (!File.Exists(path))
				return null;

			using (FileStream stream = File.OpenRead(path))
			{
				return (VerticalMenuCommandTableInfos)new XmlSerializer(typeof(VerticalMenuCommandTableInfos)).Deserialize(stream);
			}
		}
	}
}
