/*
 * Builds the menu's command table from the menu data supplied by Application and reports success
 * to the caller. GetCommandInfos may set bIsArch, fetches the menu data and passes it to Convert,
 * which copies every table and command into CommandTableInfos, TableInfos and CommandInfos.
 */
using WelviVio.Public;
using System;

namespace VerticalMenu
{
    /// <summary>
    /// 命令信息读取管理器
    /// </summary>
    public class CommandInfoReader
    {
		/// <summary>
		/// 根据菜单信息读取对应的命令表
		/// </summary>
		/// <param name="commandTableInfos">读取的命令表</param>
		/// <returns>命令表是否读取成功</returns>
		public static bool GetCommandInfos(ref CommandTableInfos commandTableInfos, ref bool bIsArch)
		{
			try
			{
				int iDis = Application.GetDisciplineType();
				if (iDis == 1)
				{
					// Only ever set to true here; a caller's false stays unchanged for other
					// discipline values.
					bIsArch = true;
				}

				Application cPublicApplication = new Application();
				VerticalMenuCommandTableInfos cShowCommandTableInfo = cPublicApplication.GetHYMenuInfos();

				// No menu data still counts as success, and commandTableInfos keeps whatever the
				// caller passed in.
				if (cShowCommandTableInfo == null)
					return true;
				else
					return Convert(cShowCommandTableInfo, ref commandTableInfos);
			}
			catch (Exception)
			{
				// Any exception gives false, and bIsArch may already have been set by then.
				return false;
			}
		}

		private static bool Convert(VerticalMenuCommandTableInfos commandTableInfos, ref CommandTableInfos tableInfos)
		{
			System.Collections.Generic.List<TableInfos> listCommandTableInfos = new System.Collections.Generic.List<TableInfos>();
			foreach (VerticalMenuTableInfos itemTableInfos in commandTableInfos.TableInfoList)
			{
				string str_tableName = itemTableInfos.TableName;

				System.Collections.Generic.List<CommandInfos> commandInfoList = new System.Collections.Generic.List<CommandInfos>();
				foreach (VerticalMenuCommandInfos itemCommandInfo in itemTableInfos.CommandInfoList)
				{
					// Example: "HyRvtEnt_Wall.addin" gives "Wall". Replace removes every
					// occurrence, not only a leading prefix or trailing suffix.
					string str_cmdName = itemCommandInfo.CmdText.Replace("HyRvtEnt_", "").Replace(".addin", "");
					string str_cmdText = itemCommandInfo.CmdText;
					string str_dllName = itemCommandInfo.DllName;
					string str_className = itemCommandInfo.ClassName;
					string str_imageName = itemCommandInfo.ImageName;
					string str_tooltip = itemCommandInfo.Tooltip;
					string cStr_panelName = itemCommandInfo.PanelName;

					CommandInfos temInfo = new CommandInfos(str_cmdName, str_cmdText, str_dllName, str_className, str_imageName, str_tooltip, cStr_panelName);
					commandInfoList.Add(temInfo);
				}

				TableInfos tempTableInfo = new TableInfos(str_tableName, commandInfoList);
				listCommandTableInfos.Add(tempTableInfo);
			}

			// Replaces the caller's reference with a new object rather than filling the existing
			// one.
			tableInfos = new CommandTableInfos(listCommandTableInfos);
			return true;
		}
    }
}
