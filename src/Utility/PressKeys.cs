using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace VerticalMenu.Utility
{
	/// <summary>
	/// 向宿主窗口发送按键
	/// </summary>
	public static class PressKeys
	{
		private const uint KEYEVENTF_KEYUP = 0x0002;
		private const byte VK_CONTROL = 0x11;
		private const byte VK_ESCAPE = 0x1B;

		[DllImport("user32.dll")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

		/// <summary>
		/// Brings the host's main window to the front and presses the key there: "ESC", or a single
		/// letter or digit, with Ctrl held down when withCtrl is true.
		/// </summary>
		public static void Press(string key, bool withCtrl)
		{
			byte virtualKey = string.Equals(key, "ESC", StringComparison.OrdinalIgnoreCase)
				? VK_ESCAPE
				: (byte)char.ToUpperInvariant(key[0]);

			SetForegroundWindow(Process.GetCurrentProcess().MainWindowHandle);
			if (withCtrl)
				keybd_event(VK_CONTROL, 0, 0, UIntPtr.Zero);
			keybd_event(virtualKey, 0, 0, UIntPtr.Zero);
			keybd_event(virtualKey, 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
			if (withCtrl)
				keybd_event(VK_CONTROL, 0, KEYEVENTF_KEYUP, UIntPtr.Zero);
		}
	}
}
