/*
 * Shows the text in a WPF message box with only OK.
 */
namespace WelviVio.Controls
{
	/// <summary>
	/// 消息框
	/// </summary>
	public static class HYMessageBox
	{
		public static void Show(string text)
		{
			System.Windows.MessageBox.Show(text);
		}
	}
}
