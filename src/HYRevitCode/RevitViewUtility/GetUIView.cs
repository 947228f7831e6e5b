/*
 * Walks the windows under the current process's main window with user32's EnumChildWindows and
 * stops at the first whose class name is MDIClient. It then gives that window keyboard focus, and
 * does nothing when none is found.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using Autodesk.Revit.DB;

namespace HYRevitCode.RevitViewUtility
{
	/// <summary>
	/// 视图窗口
	/// </summary>
	public static class GetUIView
	{
		private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

		[DllImport("user32.dll")]
		private static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowsProc callback, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern int GetClassName(IntPtr hWnd, StringBuilder className, int maxCount);

		[DllImport("user32.dll")]
		private static extern IntPtr SetFocus(IntPtr hWnd);

		/// <summary>
		/// Gives keyboard focus to the host's view area, the MDI client under the process's main
		/// window.
		/// </summary>
		public static void SetRevitWorkWindowFocused(Document doc)
		{
			IntPtr mdiClient = IntPtr.Zero;
			// EnumChildWindows visits descendants at every depth, not just direct children; the
			// lambda runs only during this synchronous call.
			EnumChildWindows(Process.GetCurrentProcess().MainWindowHandle, (hWnd, lParam) =>
			{
				StringBuilder className = new StringBuilder(256);
				GetClassName(hWnd, className, className.Capacity);
				if (className.ToString() != "MDIClient")
					return true;

				mdiClient = hWnd;
				// Returning false ends the enumeration at the first match.
				return false;
			}, IntPtr.Zero);

			if (mdiClient != IntPtr.Zero)
				SetFocus(mdiClient);
		}
	}
}
