/*
 * A Revit external application that reads a command table at startup, builds the menu page, and
 * registers it as a dockable pane that starts hidden. It also adds a ribbon tab with show and hide
 * buttons and moves that tab to the front of the ribbon. Static fields expose the page, the
 * controlled application, this instance and the tables. When a document is created or opened, the
 * pane is shown if the saved state is uninitialized or IsFakeClosing is set. When a document is
 * closing, a state is saved that depends on whether the pane was shown, and hiding the pane's
 * frame records a hidden state. SetWindowVisibility shows or hides the pane and gives the page its
 * command data or takes it away.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Docking;
using WelviVio.Controls;
using System;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace VerticalMenu
{
    [TransactionAttribute(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [JournalingAttribute(Autodesk.Revit.Attributes.JournalingMode.NoCommandData)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    public class VerticalMenuApplication : IExternalApplication
    {
        #region 静态成员
        /// <summary>
        /// Set by CreateWindow; it stays null when the page cannot be built, in which case no pane
        /// is registered.
        /// </summary>
        internal static VerticalMenu.MainPage MainWindow = null;
        internal static UIControlledApplication ControlledApplication = null;
        internal static VerticalMenuApplication Instance = null;
        internal static CommandTableInfos CommandTables = null;
        #endregion

        bool IsFakeClosing;

        public VerticalMenuApplication()
        {
            IsFakeClosing = false;
        }

        /// <summary>
        /// The ribbon tab is moved to the front of the ribbon, an index every ribbon holds.
        /// </summary>
        const int RibbonTabIndex = 0;

        /// <summary>
        /// Reads the menu, registers the pane and the ribbon tab, and subscribes to the document and
        /// pane events; a menu that cannot be read fails the start.
        /// </summary>
        public Autodesk.Revit.UI.Result OnStartup(UIControlledApplication application)
        {
            ControlledApplication = application;
            Instance = this;

            CommandTables = new CommandTableInfos();
            bool bIsArch = false;
            // If the table cannot be read, startup fails before the pane, the ribbon tab or any
            // event handler is registered.
            if (!CommandInfoReader.GetCommandInfos(ref CommandTables, ref bIsArch))
                return Result.Failed;

            // RegisterPage reports its own failures, so a pane problem does not fail startup.
            RegisterPage(application, CommandTables);
            RegisterRibbonTab(application, RibbonTabIndex);

            // Created and opened documents share one handler, which tells them apart by the type
            // of their event arguments.
            application.ControlledApplication.DocumentCreated += app_IniMethod;
            application.ControlledApplication.DocumentOpened += app_IniMethod;
            application.ControlledApplication.DocumentClosing += app_ClosingMethod;
            application.DockableFrameVisibilityChanged += DockableDialogs_DockableFrameVisibilityChanged;
            return Result.Succeeded;
        }

        private void DockableDialogs_DockableFrameVisibilityChanged(object sender, DockableFrameVisibilityChangedEventArgs e)
        {
            // Only the hiding of this plugin's pane is recorded; showing it saves nothing here.
            if (DockPaneRegistry.FocusViewId == e.PaneId)
            {
                if (!e.DockableFrameShown)
                {
                    VerticalMenu.Utility.StateController.SaveState(VerticalMenu.Utility.StateController.StateEnum.SE_Hide);
                }
            }
        }

        public Autodesk.Revit.UI.Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

        /// <summary>
        /// 将生成的RibbonTab注册到RevitUI中
        /// </summary>
        /// <param name="app">Revit应用</param>
        private void RegisterRibbonTab(UIControlledApplication app, int insertIndex)
        {
            try
            {
                // Any exception while building the tab shows one message box, and the remaining
                // buttons and the reordering are skipped.
                app.CreateRibbonTab("FCRC插件");
                RibbonPanel panelSettings = app.CreateRibbonPanel("FCRC插件", "F.C.R.C插件");
                panelSettings.AddSeparator();

                string path = Utility.FileUtility.GetAppRootPath() + Strings.Images.BigIcons;

                PushButtonData dataShow = new PushButtonData("显示", "显示",
                   Utility.FileUtility.GetAssemblyFullName(),
                   typeof(VerticalMenu.Commands.ExternalCommandShowPage).FullName);
                dataShow.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(path + "\\verticalmenu_show_32x32.png"));
                PushButton btnshow = panelSettings.AddItem(dataShow) as PushButton;
                // The command class also acts as the availability class, so it decides when its
                // button is enabled.
                btnshow.AvailabilityClassName = typeof(VerticalMenu.Commands.ExternalCommandShowPage).FullName;

                PushButtonData datahide = new PushButtonData("隐藏", "隐藏",
                  Utility.FileUtility.GetAssemblyFullName(),
                  typeof(VerticalMenu.Commands.ExternalCommandHidePage).FullName);
                datahide.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(path + "\\verticalmenu_hide_32x32.png"));
                PushButton btnhide = panelSettings.AddItem(datahide) as PushButton;
                btnhide.AvailabilityClassName = typeof(VerticalMenu.Commands.ExternalCommandHidePage).FullName;

                // The Revit UI API cannot reorder tabs, so the tab is found by title in the
                // underlying ribbon and moved to insertIndex. The break matters because the
                // collection was changed, and continuing the foreach would throw.
                foreach (Autodesk.Windows.RibbonTab tab in Autodesk.Windows.ComponentManager.Ribbon.Tabs)
                {
                    if (tab.Title.CompareTo("FCRC插件") == 0)
                    {
                        Autodesk.Windows.ComponentManager.Ribbon.Tabs.Remove(tab);
                        Autodesk.Windows.ComponentManager.Ribbon.Tabs.Insert(insertIndex, tab);
                        break;
                    }
                }
            }
            catch (Exception)
            {
                WelviVio.Controls.HYMessageBox.Show("载入窗口失败！");
            }
        }

        /// <summary>
        /// 将窗口与RevitUI绑定
        /// </summary>
        /// <param name="app">Revit应用</param>
        /// <param name="id">窗口唯一标识</param>
        private void InitDockableWindow(UIControlledApplication app, System.Guid id)
        {
            // The id is rebuilt from its own Guid, so the registered pane keeps the id
            // DockPaneRegistry already holds.
            DockPaneRegistry.FocusViewId = new DockablePaneId(id);
            app.RegisterDockablePane(DockPaneRegistry.FocusViewId, "FCRC插件", MainWindow);

            // The pane is hidden right after registration, so it stays out of view until a
            // document event or the show command reveals it.
            if (Autodesk.Revit.UI.DockablePane.PaneExists(DockPaneRegistry.FocusViewId))
            {
                DockablePane pane = app.GetDockablePane(DockPaneRegistry.FocusViewId);
                if (pane != null)
                {
                    pane.Hide();
                }
            }
        }

        /// <summary>
        /// 创建窗口主页面
        /// </summary>
        /// <returns>成功/失败</returns>
        public bool CreateWindow(CommandTableInfos commandTableInfos)
        {
            try
            {
                MainWindow = new VerticalMenu.MainPage(commandTableInfos);
                return true;
            }
            catch (Exception)
            {
                // Clearing the field on failure keeps IsMainWindowAvailable and RegisterPage from
                // using a partly built page.
                MainWindow = null;
                WelviVio.Controls.HYMessageBox.Show("未启动，原因：主页面生成失败");
                return false;
            }
        }

        public void app_IniMethod(object obj, EventArgs args)
        {
            // A newly created family document is skipped. An opened document is skipped only when
            // it has no active view.
            var eventArgs = args as Autodesk.Revit.DB.Events.DocumentCreatedEventArgs;
            if (eventArgs != null)
            {
                if (eventArgs.Document.IsFamilyDocument)  // not ready to show the tool in family document
                {
                    return;
                }
            }

            var eventArgsOpenArgs = args as Autodesk.Revit.DB.Events.DocumentOpenedEventArgs;
            if (eventArgsOpenArgs != null)  // not ready to show the tool in legend view
            {
                Autodesk.Revit.DB.Document doc = eventArgsOpenArgs.Document;
                if (doc.ActiveView == null)
                {
                    return;
                }
            }

            Utility.StateController.StateEnum allowInit = Utility.StateController.GetState();
            // The pane is shown only when the saved state is SE_Uninit or IsFakeClosing is true;
            // any other saved state leaves it as it is.
            if (allowInit == Utility.StateController.StateEnum.SE_Uninit
                || IsFakeClosing)
            {
                // Both checks throw out of the document event rather than showing a pane that is
                // missing or unusable.
                DockablePane p = ControlledApplication.GetDockablePane(DockPaneRegistry.FocusViewId);
                if (p == null)
                    throw new InvalidOperationException("Docking panel not found.");

                if (!IsMainWindowAvailable())
                    throw new InvalidOperationException("Window is null.");

                p.Show();
            }
        }

        public void app_ClosingMethod(object obj, EventArgs args)
        {
            // By default the state records uninitialized and hidden. If the pane is currently
            // shown, ESC is pressed first and the shown variant is recorded instead.
            Utility.StateController.StateEnum state = Utility.StateController.StateEnum.SE_Uninit_Hide;
            if (Utility.StateController.GetState() == Utility.StateController.StateEnum.SE_Show)
            {
                Utility.PressKeys.Press("ESC", false);

                state = Utility.StateController.StateEnum.SE_Uninit_Show;
            }

            Utility.StateController.SaveState(state);
        }

        /// <summary>
        /// 设置窗口的显示或隐藏状态
        /// </summary>
        /// <param name="state">显示为true，隐藏为false</param>
        public void SetWindowVisibility(Autodesk.Revit.UI.ExternalCommandData commandData, bool state)
        {
            // Both failure cases throw before the pane's visibility changes.
            Autodesk.Revit.UI.DockablePane p = commandData.Application.GetDockablePane(DockPaneRegistry.FocusViewId);
            if (p == null)
                throw new InvalidOperationException("Docking panel not found.");

            if (!IsMainWindowAvailable())
                throw new InvalidOperationException("Window is null.");

            if (state)
            {
                // Showing passes the command data, so menu clicks can run commands; hiding clears
                // it, so clicks are ignored.
                p.Show();
                if (MainWindow != null)
                    MainWindow.SetCommandData(commandData);
            }
            else
            {
                p.Hide();
                if (MainWindow != null)
                    MainWindow.SetCommandData(null);
            }
        }

        /// <summary>
        /// 检查主窗口是否可用
        /// </summary>
        /// <returns>可用的/不可用的</returns>
        public bool IsMainWindowAvailable()
        {
            // Reading IsVisible acts as a probe: any exception, such as access from the wrong
            // thread, marks the page as unavailable.
            if (MainWindow == null)
                return false;

            bool result = true;
            try
            {
                bool b = MainWindow.IsVisible;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 注册页面
        /// </summary>
        /// <param name="application">Revit应用</param>
        public void RegisterPage(Autodesk.Revit.UI.UIControlledApplication application, CommandTableInfos commandTableInfos)
        {
            // If the page cannot be built, CreateWindow has already shown a message, and nothing
            // is registered.
            if (!CreateWindow(commandTableInfos))
                return;

            // Argument order is left, right, top, bottom. Left docking with an empty target Guid
            // means the rectangle and the tab target are unused unless the position changes later.
            MainWindow.SetInitialDockingParameters(0, 150, 0, 700, Autodesk.Revit.UI.DockPosition.Left, Guid.Empty);

            try
            {
                // Registration errors are shown in a task dialog instead of being passed up to
                // OnStartup.
                InitDockableWindow(application, DockPaneRegistry.FocusViewId.Guid);
            }
            catch (Exception ex)
            {
                Autodesk.Revit.UI.TaskDialog.Show("FCRC插件", ex.Message);
            }
        }
    }
}
