using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using HYCodeBase.WinForm;
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using VerticalMenu.Commands;
using WelviVio.Public;
using HYRevitCode.RevitViewUtility;
using System.Diagnostics;

namespace VerticalMenu
{
	/// <summary>
	/// Runs the chosen menu command inside Revit's external event, since the API may only be called
	/// when Revit raises that event.
	/// </summary>
	public class CmdsExternalEventHandler : IExternalEventHandler
	{
		/// <summary>
		/// 用于在Execute中使用
		/// </summary>
		private ExternalCommandData externalCommandData;

		private string Message;

		private ElementSet Elements;

		/// <summary>
		/// 执行外部外部命令  
		/// </summary>
		private CommandInfos curCmdInfos = null;

		/// <summary>
		/// 设置当前命令参数
		/// </summary>
		public ExternalCommandData CommandData {
			set {
				this.externalCommandData = value;
			}
		}

		/// <summary>
		/// 当前修改的命令
		/// </summary>
		public CommandInfos CurrentCmdInfos
		{
			set { this.curCmdInfos = value; }
		}

		/// <summary>
		/// 初始化CmdsExternalEventHandle类
		/// </summary>
		/// <param name="commandData">命令参数</param>
		/// <param name="elements">元素</param>
		public CmdsExternalEventHandler(ExternalCommandData commandData, ElementSet elements)
		{
			this.Message             = "";
			this.externalCommandData = commandData;
			this.Elements            = elements;
		}

		[DllImport("user32.dll", EntryPoint = "SendMessageA")]
		public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// 注册IExternalEventHandle所定义的execute方法，该方法是外部命令实际执行的方法。
		/// </summary>
		public void Execute(UIApplication app)
		{
			this.Message = "";

			try
			{ 
				// Nothing runs unless a command was set through CurrentCmdInfos; each run clears
				// it, so one raise runs the command at most once.
				if (null != this.curCmdInfos)
				{
					// The main window handle is resolved once from the current process and cached
					// for later runs.
					if (null == ExternalCommandShowPage._hWndRevit)
					{
						ExternalCommandShowPage._hWndRevit = new WindowHandle(Process.GetCurrentProcess().MainWindowHandle);
					}
					// WM_SETFOCUS is sent to the main window before the command starts, ahead of
					// moving focus to the work view.
					int WM_SETFOCUS = 0x0007;
					SendMessage(ExternalCommandShowPage._hWndRevit.Handle, WM_SETFOCUS, IntPtr.Zero, IntPtr.Zero);

					//将revit设置为焦点
					GetUIView.SetRevitWorkWindowFocused(app.ActiveUIDocument.Document);

					Assembly assembly = System.Reflection.Assembly.LoadFrom(this.curCmdInfos.DllName);
					// If the type is missing or is not an IExternalCommand, command is null and
					// the call below throws into the catch, which clears the pending command.
					IExternalCommand command = assembly.CreateInstance(this.curCmdInfos.ClassName) as IExternalCommand;

					command.Execute(this.externalCommandData, ref this.Message, this.Elements);
					this.curCmdInfos = null;
				}
			}
			catch (Exception ex)
			{
				// Clearing here as well keeps a failed command from being retried on the next
				// raise; the user is told why the click did nothing.
				this.curCmdInfos = null;
				WelviVio.Controls.HYMessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// 外部命令的名称。
		/// </summary>
		/// <returns>命令名.</returns>
		public String GetName()
		{
			return "Revit 2016unakashiEvent";
		}
	}
}
