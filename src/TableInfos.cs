using System;
using System.Collections.Generic;

namespace VerticalMenu
{
	/// <summary>
	/// 表格（页签及板块信息）
	/// </summary>
	public class TableInfos
	{
		/// <summary>
		/// 表格名称（页签名称，如结构）
		/// </summary>
		public string TableName { get; set; }
		/// <summary>
		/// 表格命令集（板块）
		/// </summary>
		public List<CommandInfos> CommandInfoList { get; set; }

		/// <summary>
		/// 表格（页签及板块信息）
		/// </summary>
		public TableInfos()
		{
			// Starts with an empty list so lookups on a default instance find nothing instead of
			// throwing.
			this.CommandInfoList = new List<CommandInfos>();
		}

		/// <summary>
		/// 表格（页签及板块信息）
		/// </summary>
		/// <param name="tableName">表格名</param>
		/// <param name="commandInfoList">板块</param>
		public TableInfos(string tableName, List<CommandInfos> commandInfoList)
		{
			this.TableName = tableName;
			// Stored by reference; the caller's list and this table stay the same object.
			this.CommandInfoList = commandInfoList;
		}

		/// <summary>
		/// 表格（页签及板块信息）
		/// </summary>
		/// <param name="infos">表格</param>
		public TableInfos(TableInfos infos)
		{
			this.TableName = infos.TableName;
			this.CommandInfoList = infos.CommandInfoList;
		}

		/// <summary>
		/// 根据命令名称获取所属的面板名称
		/// </summary>
		/// <param name="cmdName">命令名称</param>
		/// <param name="cmdText">命令文本</param>
		/// <param name="panelName">面板名称</param>
		/// <returns>是否存在该命令</returns>
		public bool GetCmdPanelName(string cmdName, ref string cmdText, ref string panelName)
		{
			// First match wins; on no match cmdText and panelName are left unchanged.
			foreach (CommandInfos commandInfo in this.CommandInfoList)
			{
				// An ordinal-free, culture-sensitive comparison; a null CmdName in the list throws
				// here.
				if (commandInfo.CmdName.CompareTo(cmdName) == 0)
				{
					cmdText = commandInfo.CmdText;
					panelName = commandInfo.PanelName;
					return true;
				}
			}

			return false;
		}
	}
}
