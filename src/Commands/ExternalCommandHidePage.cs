/*
 * Hides the pane through ExternalCommandShowPage.SetPageVisibility with visible false and records
 * SE_Hide in StateController; a failure returns Result.Failed with its text in message.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using VerticalMenu.Utility;

namespace VerticalMenu.Commands
{
	/// <summary>
	/// 隐藏面板
	/// </summary>
	[Transaction(TransactionMode.Manual)]
	[Journaling(JournalingMode.NoCommandData)]
	[Regeneration(RegenerationOption.Manual)]
	public class ExternalCommandHidePage : IExternalCommand, IExternalCommandAvailability
	{
		public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			return ExternalCommandShowPage.SetPageVisibility(commandData, false, StateController.StateEnum.SE_Hide, ref message);
		}

		public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
		{
			// The command is offered whatever the selection.
			return true;
		}
	}
}
