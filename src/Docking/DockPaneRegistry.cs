/*
 * Holds the shared id Revit uses to find the menu's dockable pane.
 */
using Autodesk.Revit.UI;
using System;

namespace Docking
{
	internal class DockPaneRegistry
	{
		public static DockablePaneId FocusViewId = new DockablePaneId(new Guid("A1638D69-6994-4DCE-956F-7E5AD8BFAEB8"));
	}
}
