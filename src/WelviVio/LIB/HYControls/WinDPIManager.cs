using System.Windows;
using System.Windows.Media;

namespace WelviVio.LIB.HYControls
{
	/// <summary>
	/// 屏幕DPI缩放
	/// </summary>
	public static class WinDPIManager
	{
		/// <summary>
		/// The visual's device scale in x and y; both are left as they are while the visual has no
		/// presentation source.
		/// </summary>
		public static void GetWpfXYDpiScale(Visual visual, ref double ratioX, ref double ratioY)
		{
			PresentationSource source = PresentationSource.FromVisual(visual);
			if (source == null || source.CompositionTarget == null)
				return;

			Matrix toDevice = source.CompositionTarget.TransformToDevice;
			ratioX = toDevice.M11;
			ratioY = toDevice.M22;
		}
	}
}
