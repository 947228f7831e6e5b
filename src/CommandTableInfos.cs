using System.Collections.Generic;

namespace VerticalMenu
{
	/// <summary>
	/// 快速命令
	/// </summary>
	public class CommandTableInfos
	{
		/// <summary>
		/// 快捷命令表
		/// </summary>
		public List<TableInfos> TableInfoList { get; set; }
		/// <summary>
		/// 获取或设置页签中板块名称列表
		/// </summary>
		public List<string> Titles
		{
			get
			{
				List<string> titles = new List<string>();
				// Titles follow the order of TableInfoList and keep duplicates; a null
				// TableInfoList throws here.
				foreach (TableInfos Table in TableInfoList)
				{
					titles.Add(Table.TableName);
				}
				return titles;
			}
		}

		/// <summary>
		/// 快捷命令
		/// </summary>
		public CommandTableInfos()
		{
			this.TableInfoList = new List<TableInfos>();
		}

		/// <summary>
		/// 快捷命令
		/// </summary>
		/// <param name="tableInfoList">页签</param>
		public CommandTableInfos(List<TableInfos> tableInfoList)
		{
			// The list is held by reference, not copied, so later changes to it show through this
			// object.
			this.TableInfoList = tableInfoList;
		}

		/// <summary>
		/// 快捷命令
		/// </summary>
		/// <param name="infos">快捷命令</param>
		public CommandTableInfos(CommandTableInfos infos)
		{
			// Shares the source's table list, so both objects see the same edits afterwards.
			this.TableInfoList = infos.TableInfoList;
		}

		/// <summary>
		/// 根据命令名称获取对应的命令文本及命令所属命令表名称和命令面板名称
		/// </summary>
		/// <param name="cmdName">命令名称</param>
		/// <param name="cmdText">命令文本</param>
		/// <param name="tabName">表名称</param>
		/// <param name="panelName">面板名称</param>
		/// <returns>是否存在该命令</returns>
		public bool GetCmdTabAndPanelName(string cmdName, ref string cmdText, ref string tabName, ref string panelName)
		{
			// Tables are searched in order and the first match wins, so a name repeated in two
			// tables always resolves to the earlier one; on a miss the ref values keep whatever
			// they held.
			foreach (TableInfos TableInfo in this.TableInfoList)
			{
				if (TableInfo.GetCmdPanelName(cmdName, ref cmdText, ref panelName))
				{
					tabName = TableInfo.TableName;
					return true;
				}
			}

			return false;
		}
	}
}
