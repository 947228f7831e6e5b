// Stand-in for Revit's API (AdWindows.dll, Autodesk.Windows): only the members this add-in calls,
// with plain bodies. Revit's own assembly replaces it when the add-in is installed.
using System.Collections.ObjectModel;

namespace Autodesk.Windows
{
	public static class ComponentManager
	{
		private static readonly RibbonControl ribbon = new RibbonControl();

		public static RibbonControl Ribbon
		{
			get { return ribbon; }
		}
	}

	public class RibbonControl
	{
		private readonly RibbonTabCollection tabs = new RibbonTabCollection();

		public RibbonTabCollection Tabs
		{
			get { return tabs; }
		}
	}

	public class RibbonTabCollection : Collection<RibbonTab>
	{
	}

	public class RibbonTab
	{
		public string Title { get; set; }
	}
}
