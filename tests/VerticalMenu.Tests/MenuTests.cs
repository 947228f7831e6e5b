/*
 * xUnit tests that read the menu shipped beside the tested assembly through CommandInfoReader.
 * They check its discipline flag, table titles, command order and resolved file paths, the lookup
 * of a command's tab and panel by name, and the click text split at the separator.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace VerticalMenu.Tests
{
	public class MenuTests
	{
		private static readonly string AppRoot = Path.GetDirectoryName(typeof(CommandInfoReader).Assembly.Location);

		private static CommandTableInfos ReadShippedMenu(ref bool bIsArch)
		{
			CommandTableInfos tables = new CommandTableInfos();
			// GetCommandInfos fills tables by reference and reports the architecture discipline
			// through bIsArch; a false return fails the calling test.
			Assert.True(CommandInfoReader.GetCommandInfos(ref tables, ref bIsArch));
			return tables;
		}

		[Fact]
		public void GetCommandInfos_ReadsTheShippedMenuInOrder()
		{
			bool bIsArch = false;
			CommandTableInfos tables = ReadShippedMenu(ref bIsArch);

			Assert.True(bIsArch);
			Assert.Equal(new[] { "菜单", "常用" }, tables.Titles);
			Assert.Equal(new[] { "显示", "---", "隐藏" }, tables.TableInfoList[0].CommandInfoList.Select(c => c.CmdName));

			CommandInfos show = tables.TableInfoList[0].CommandInfoList[0];
			Assert.Equal("HyRvtEnt_显示.addin", show.CmdText);
			Assert.Equal("VerticalMenu.Commands.ExternalCommandShowPage", show.ClassName);
			Assert.Equal(Path.Combine(AppRoot, "VerticalMenu.dll"), show.DllName);
			Assert.True(File.Exists(show.DllName));
			Assert.True(File.Exists(show.ImageName));
		}

		[Fact]
		public void GetCmdTabAndPanelName_FindsTheFirstTableHoldingTheName()
		{
			bool bIsArch = false;
			CommandTableInfos tables = ReadShippedMenu(ref bIsArch);
			string cmdText = null, tabName = null, panelName = null;

			Assert.True(tables.GetCmdTabAndPanelName("显示", ref cmdText, ref tabName, ref panelName));
			Assert.Equal(new[] { "HyRvtEnt_显示.addin", "菜单", "面板" }, new[] { cmdText, tabName, panelName });

			// "隐藏" stands in both tables; the first one answers.
			Assert.True(tables.GetCmdTabAndPanelName("隐藏", ref cmdText, ref tabName, ref panelName));
			Assert.Equal(new[] { "HyRvtEnt_隐藏.addin", "菜单", "面板" }, new[] { cmdText, tabName, panelName });

			// Lookup goes by command name, not by CmdText, and a miss leaves the ref outputs as
			// the earlier call set them.
			Assert.False(tables.GetCmdTabAndPanelName("HyRvtEnt_隐藏.addin", ref cmdText, ref tabName, ref panelName));
			Assert.Equal(new[] { "HyRvtEnt_隐藏.addin", "菜单", "面板" }, new[] { cmdText, tabName, panelName });
		}

		[Fact]
		public void ClickText_SplitsAtTheSeparatorIntoTableAndCommandIndex()
		{
			// As SinglePanel writes it and MainPage.GetMouseClickedCmd reads it.
			string items = string.Format(Resources.StringLookup.GetString(1280), 12, 3);
			// Worked: the format gives "12|3", so the separator is at index 2, the table part is
			// "12" and the command part starts at index 3 with length 4 - 2 - 1 = 1.
			int tabEndIndex = items.IndexOf(Strings.FindKeys.LeftTabButtonBar);

			Assert.Equal("12", items.Substring(0, tabEndIndex));
			Assert.Equal("3", items.Substring(tabEndIndex + 1, items.Length - tabEndIndex - 1));
		}
	}
}
