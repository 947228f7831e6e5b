/*
 * Wraps a native window handle, fixed once constructed.
 */
using System;

namespace HYCodeBase.WinForm
{
	/// <summary>
	/// 窗口句柄
	/// </summary>
	public class WindowHandle
	{
		public WindowHandle(IntPtr handle)
		{
			Handle = handle;
		}

		public IntPtr Handle { get; private set; }
	}
}
