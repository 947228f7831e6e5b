using System;
using System.Windows.Controls;
using VerticalMenu.Utility;

namespace VerticalMenu
{

	/// <summary>
	/// 快捷命令基础信息
	/// </summary>
	public class CommandInfos
	{
		/// <summary>
		/// 命令中文描述
		/// </summary>
		public string CmdName { get; set; }
		/// <summary>
		/// 命令文本
		/// </summary>
		public string CmdText { get; set; }
		/// <summary>
		/// dll地址
		/// </summary>
		public string DllName { get; set; }
		/// <summary>
		/// 类名
		/// </summary>
		public string ClassName { get; set; }
		/// <summary>
		/// 图标地址
		/// </summary>
		public string ImageName { get; set; }
		/// <summary>
		/// 文本框
		/// </summary>
		public string Tooltip { get; set; }
		/// <summary>
		/// 所属面板名称
		/// </summary>
		public string PanelName { get; set; }

		/// <summary>
		/// 快捷命令设置
		/// </summary>
		public CommandInfos() { }

		/// <summary>
		/// 快捷命令设置
		/// </summary>
		/// <param name="cmdName">命令中文描述</param>
		/// <param name="cmdText">命令文本</param>
		/// <param name="dllName">dll地址</param>
		/// <param name="className">类名</param>
		/// <param name="imageName">图标地址</param>
		/// <param name="tooltip">文本框</param>
		/// <param name="panelName">所属面板名称</param>
		public CommandInfos(string cmdName, string cmdText, string dllName, string className, string imageName, string tooltip, string panelName)
		{
			this.CmdName = cmdName;
			this.CmdText = cmdText;
			this.DllName = dllName;
			this.ClassName = className;
			this.ImageName = imageName;
			this.Tooltip = tooltip;
			this.PanelName = panelName;
		}

		/// <summary>
		/// 快捷命令设置
        /// </summary>
		/// <param name="infos">快捷命令</param>
		public CommandInfos(CommandInfos infos)
		{
			this.CmdName = infos.CmdName;
			this.CmdText = infos.CmdText;
			this.DllName = infos.DllName;
			this.ClassName = infos.ClassName;
			this.ImageName = infos.ImageName;
			this.Tooltip = infos.Tooltip;
			this.PanelName = infos.PanelName;
		}

		/// <summary>
		/// 根据图片名获取图标
		/// </summary>
		/// <param name="imageFillName">图片名</param>
		public static Image GetImageByName(string imageFillName)
		{
			try
			{
				// A missing file falls back to the default icon under the application root, so a
				// bad ImageName still yields an image.
				if (!System.IO.File.Exists(imageFillName))
				{
					imageFillName = FileUtility.GetAppRootPath() + "\\Resource\\Default.img";
				}

				//创建图片
				System.Windows.Controls.Image image = new System.Windows.Controls.Image();
				// Reading the file can throw, for instance when the fallback image is also absent;
				// the catch shows a message and returns null, so callers must allow a null Image.
				System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(imageFillName);

				//Bitmap转BitmapSource  
				image.Source = ImageSourceForBitmap(bitmap);
				bitmap.Dispose();
				// Left alignment and a 5-unit top margin space icons in the vertical menu.
				image.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
				image.Margin = new System.Windows.Thickness(0, 5, 0, 0);
				return image;
			}
			catch (System.Exception)
			{
				System.Windows.MessageBox.Show("读取" + imageFillName + "图片文件失败");
				return null;
			}
		}

		private static System.Windows.Media.Imaging.BitmapSource ImageSourceForBitmap(System.Drawing.Bitmap bmp)
		{
			System.Windows.Media.Imaging.BitmapSource bitmapSource;
			IntPtr hBitmap = IntPtr.Zero;

			// A failed conversion gives a null Source rather than an exception, so the image can
			// be returned empty.
			try
			{
				//Convert Win Forms Bitmap  to WPF bitmap and show in an WPF Image
				hBitmap = bmp.GetHbitmap(); //Your Win Forms Bitmap  
				bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
					hBitmap,
					System.IntPtr.Zero,
					System.Windows.Int32Rect.Empty,
					System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
			}
			catch
			{
				bitmapSource = null;
			}
			finally
			{
				// The BitmapSource holds its own copy of the pixels, so the GDI bitmap is released.
				if (hBitmap != IntPtr.Zero)
					DeleteObject(hBitmap);
			}

			return bitmapSource;
		}

		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		private static extern bool DeleteObject(IntPtr hObject);
	}
}
