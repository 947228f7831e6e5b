using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace VerticalMenu.Assist
{
	/// <summary>
	/// 停靠窗口相关的Revit接口调用
	/// </summary>
	public static class RevitVersionFuncs
	{
		/// <summary>
		/// Sets the rectangle the pane takes in its initial state when it floats.
		/// </summary>
		public static void SetFloatingRectangle(ref DockablePaneProviderData data, int left, int top, int right, int bottom)
		{
			data.InitialState.SetFloatingRectangle(new Rectangle(left, top, right, bottom));
		}
	}
}
