using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using HYCodeBase.WinForm;
using VerticalMenu.Utility;

namespace VerticalMenu.Commands
{
	/// <summary>
	/// 显示面板
	/// </summary>
	[Transaction(TransactionMode.Manual)]
	[Journaling(JournalingMode.NoCommandData)]
	[Regeneration(RegenerationOption.Manual)]
	public class ExternalCommandShowPage : IExternalCommand, IExternalCommandAvailability
	{
		/// <summary>
		/// The host's main window, resolved by CmdsExternalEventHandler on its first run.
		/// </summary>
		public static WindowHandle _hWndRevit = null;

		public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			return SetPageVisibility(commandData, true, StateController.StateEnum.SE_Show, ref message);
		}

		public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
		{
			return true;
		}

		/// <summary>
		/// Shows or hides the pane and saves the state; a failure gives its text as the message.
		/// </summary>
		internal static Result SetPageVisibility(ExternalCommandData commandData, bool visible, StateController.StateEnum state, ref string message)
		{
			try
			{
				VerticalMenuApplication.Instance.SetWindowVisibility(commandData, visible);
				StateController.SaveState(state);
				return Result.Succeeded;
			}
			catch (Exception ex)
			{
				message = ex.Message;
				return Result.Failed;
			}
		}
	}
}
