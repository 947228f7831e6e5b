/*
 * A WPF page hosted as a Revit dockable pane that shows a vertical tab menu built from a command
 * table. When a menu item is clicked, the page runs that command through a Revit external event.
 * The constructor builds the LeftTabControl from the table and wires its click event. Each click
 * is decoded into a tab index and a command index, stored on the shared handler, and run when
 * Revit services the raised event. Command data lives in a static field, so clicks do nothing
 * until SetCommandData supplies it. SetInitialDockingParameters must run before Revit calls
 * SetupDockablePane, and the size-change handlers divide by a DPI ratio that is only measured for
 * Revit 2017 and earlier.
 */
using Autodesk.Windows;
using WelviVio.LIB.HYControls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using VerticalMenu.Utility;

namespace VerticalMenu
{
    /// <summary>
    /// MainPage.xaml 的交互逻辑
    /// </summary>
    public partial class MainPage : Page, Autodesk.Revit.UI.IDockablePaneProvider
    {
        #region 静态成员
        /// <summary>
        /// Shared by every page instance and null until SetCommandData is called; while it is null,
        /// clicks are ignored and the DPI ratios are never measured.
        /// </summary>
        static Autodesk.Revit.UI.ExternalCommandData _commandData = null;
        /// <summary>
        /// An empty element set, handed to the command handler as its elements argument.
        /// </summary>
        static Autodesk.Revit.DB.ElementSet _emptyElements = new Autodesk.Revit.DB.ElementSet();
        #endregion

        #region 变量声明

        // 停靠相关
        Guid _dockTargetId;
        /// <summary>
        /// These defaults (Left, and a 1×1 rectangle) stay in force only if
        /// SetInitialDockingParameters is never called. The rectangle values are read only when the
        /// position is Floating.
        /// </summary>
        Autodesk.Revit.UI.DockPosition _dockPosition = Autodesk.Revit.UI.DockPosition.Left;
        int _dockLeft = 1;
        int _dockRight = 1;
        int _dockTop = 1;
        int _dockBottom = 1;

        // 不同版本DPI缩放比例
        double _DPIScaleRatioX = 0.0;
        /// <summary>
        /// Both ratios start at 0, which GetRatioX and GetRatioY treat as out of range and replace
        /// with 1.0 unless GetDPIScaleRatio fills them in.
        /// </summary>
        double _DPIScaleRatioY = 0;

        CommandTableInfos _commandTableInfo = null;

        Autodesk.Revit.UI.ExternalEvent _commandEvent = null;

        CmdsExternalEventHandler _commandHandler;

        #endregion

        #region 虚拟化可视树
        /// <summary>
        /// Depth-first search that returns the first descendant of type T. Each child is tested
        /// before its own subtree is searched, and null comes back when no match exists.
        /// </summary>
        private T FindVisualChild<T>(System.Windows.DependencyObject o) where T : System.Windows.DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(o); i++)
            {
                System.Windows.DependencyObject child = VisualTreeHelper.GetChild(o, i);
                if (child != null && child is T)
                {
                    return (T)child;
                }
                else
                {
                    T childOfChild = FindVisualChild<T>(child);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        /// InitializeComponent must run first, because Init adds the menu to mainPanel, which the
        /// XAML creates. The handler captures the static command data as it is at this moment,
        /// which may still be null; SetCommandData updates it later.
        /// </summary>
        public MainPage(CommandTableInfos commandTableInfos)
        {
            InitializeComponent();
            Init(commandTableInfos);

            _commandHandler = new CmdsExternalEventHandler(_commandData, _emptyElements);
            _commandEvent = Autodesk.Revit.UI.ExternalEvent.Create(_commandHandler);
        }

        public static bool IsInitializedCommandData()
        {
            if (_commandData == null)
                return false;

            return true;
        }

        /// <summary>
        /// Passing null, as the hide path does, makes every later click return early until non-null
        /// data is set again.
        /// </summary>
        public void SetCommandData(Autodesk.Revit.UI.ExternalCommandData commandData)
        {
            _commandData = commandData;

            if (_commandHandler != null)
            {
                _commandHandler.CommandData = commandData;
            }

        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        public static void Refresh()
        {
            // Pushes a nested message loop that a Background-priority callback ends. Everything
            // queued at higher priority, such as layout and rendering, is therefore processed
            // before this method returns. An InvalidOperationException from PushFrame is
            // swallowed.
            DispatcherFrame frame = new DispatcherFrame();
            var dispatcher = Dispatcher.CurrentDispatcher;
            dispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrames), frame);

            try
            {
                Dispatcher.PushFrame(frame);
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// 退出消息循环
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        static object ExitFrames(object obj)
        {
            ((DispatcherFrame)obj).Continue = false;
            return null;
        }

        /// <summary>
        /// 初始化用户界面
        /// </summary>
        void Init(CommandTableInfos o)
        {
            // The table is kept so GetMouseClickedCmd can later resolve the index pair from a
            // click.
            _commandTableInfo = o;

            // The tab control becomes mainPanel's first child. Both size-change handlers cast
            // Children[0] to LeftTabControl, so it must stay first.
            VerticalMenu.Controls.LeftTabControl left_tabctrl = new VerticalMenu.Controls.LeftTabControl();
            left_tabctrl.CmndTableInfos = _commandTableInfo;
            // Initialize is called only after CmndTableInfos is set, so the tab control builds
            // from this table.
            left_tabctrl.Initialize();
            left_tabctrl.ClickItem += OnMethod_Common_Commands;
            left_tabctrl.HorizontalAlignment = HorizontalAlignment.Stretch;
            mainPanel.Children.Add(left_tabctrl);
        }

        /// <summary>
        /// 获取DPI适应比例
        /// </summary>
        /// <param name="ratioX">X比例</param>
        /// <param name="ratioY">Y比例</param>
        void GetDPIScaleRatio(ref double ratioX, ref double ratioY)
        {
            // The ratios are left unchanged when there is no command data, when the version string
            // does not convert, or when the version is above 2017. For example, "2016" measures
            // the DPI scale, while "2019" returns early and the caller's clamp turns the initial 0
            // into 1.0.
            if (_commandData != null)
            {
                string versionStr = _commandData.Application.Application.VersionNumber;
                int versionInt = -1;
                if (!ConvertStrToInt(versionStr, out versionInt))
                    return;

                if (versionInt > 2017)
                    return;
               WinDPIManager.GetWpfXYDpiScale(this, ref ratioX, ref ratioY);
            }
        }

        /// <summary>
        /// 字符转换成整型
        /// </summary>
        /// <param name="s">字符</param>
        /// <param name="result">结果</param>
        /// <returns>成功/失败</returns>
        bool ConvertStrToInt(string s, out int result)
        {
            // Any conversion failure produces 0 and false. A null string converts to 0 without an
            // exception.
            try
            {
                result = Convert.ToInt32(s);
                return true;
            }
            catch (Exception)
            {
                result = 0;
                return false;
            }
        }

        /// <summary>
        /// 获取DPI适应比例X
        /// </summary>
        /// <returns>DPI比例</returns>
        double GetRatioX()
        {
            // GetDPIScaleRatio runs on every call and may overwrite both fields. Only X is then
            // clamped: a value of 0 or below, or above 10, becomes 1.0. For example, 1.25 is kept
            // and 0 becomes 1.0.
            GetDPIScaleRatio(ref _DPIScaleRatioX, ref _DPIScaleRatioY);
            if (VerticalMenu.Utility.Common.Lessthan_Or_Equal(_DPIScaleRatioX, 0) || VerticalMenu.Utility.Common.GreaterThan(_DPIScaleRatioX, 10))
                _DPIScaleRatioX = 1.0;

            return _DPIScaleRatioX;
        }

        /// <summary>
        /// 获取DPI适应比例Y
        /// </summary>
        /// <returns>DPI比例</returns>
        double GetRatioY()
        {
            // Same measure-then-clamp pattern as GetRatioX, applied to the vertical ratio.
            GetDPIScaleRatio(ref _DPIScaleRatioX, ref _DPIScaleRatioY);
            if (VerticalMenu.Utility.Common.Lessthan_Or_Equal(_DPIScaleRatioY, 0) || VerticalMenu.Utility.Common.GreaterThan(_DPIScaleRatioY, 10))
                _DPIScaleRatioY = 1.0;

            return _DPIScaleRatioY;
        }

        /// <summary>
        /// 容纳菜单项的画布大小变化——对应的布局适应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DockableDialogs_Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Converts the physical panel height into unscaled units; for example, a height of 900
            // with a ratio of 1.5 passes 600 to the tab control.
            Controls.LeftTabControl tab = (Controls.LeftTabControl)mainPanel.Children[0];
            tab.AutomaticallyFixToScreenHeight(mainPanel.ActualHeight / GetRatioY());
        }

        private void OnMethod_Common_Commands(object sender, RoutedEventArgs e)
        {
            // Without command data there is no application context, so the click is dropped.
            if (_commandData == null)
                return;

            // The sender's string form carries the tab index and the command index, separated by a
            // key.
            CommandInfos cmdInfo = GetMouseClickedCmd(sender.ToString());
            if (cmdInfo != null)
            {
                // The command is stored on the handler before Raise. Revit runs the handler later,
                // in an API context, not inside this click call.
                _commandHandler.CurrentCmdInfos = cmdInfo;
                _commandEvent.Raise();
            }
        }

        /// <summary>
        /// 设置停靠窗口的初始位置
        /// </summary>
        /// <param name="data">停靠窗数据</param>
        public void SetupDockablePane(Autodesk.Revit.UI.DockablePaneProviderData data)
        {
            // Revit reads this data when the pane is registered, so the docking fields must
            // already be set at that point.
            data.FrameworkElement = this;

            data.InitialState = new Autodesk.Revit.UI.DockablePaneState();
            data.InitialState.DockPosition = _dockPosition;
            Autodesk.Revit.UI.DockablePaneId id;
            // Guid.Empty means no target pane, so TabBehind stays null.
            if (_dockTargetId == Guid.Empty)
                id = null;
            else
                id = new Autodesk.Revit.UI.DockablePaneId(_dockTargetId);

            // The target id matters only for Tabbed; every other position ignores it.
            if (_dockPosition == Autodesk.Revit.UI.DockPosition.Tabbed)
                data.InitialState.TabBehind = id;

            if (_dockPosition == Autodesk.Revit.UI.DockPosition.Floating)
            {
                // The helper takes the edges in left, bottom, right, top order, which differs from
                // the order the fields are declared in.
                Assist.RevitVersionFuncs.SetFloatingRectangle(ref data, _dockLeft, _dockBottom, _dockRight, _dockTop);
            }
        }

        /// <summary>
        /// 设置窗口的初始化停靠参数
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="top"></param>
        /// <param name="bottom"></param>
        /// <param name="position"></param>
        /// <param name="targetGuid">当position 值为Tabbed时使用</param>
        public void SetInitialDockingParameters(int left, int right, int top, int bottom, Autodesk.Revit.UI.DockPosition position, Guid targetGuid)
        {
            // This only stores values; they take effect when Revit next calls SetupDockablePane.
            _dockPosition = position;
            _dockLeft = left;
            _dockRight = right;
            _dockTop = top;
            _dockBottom = bottom;
            _dockTargetId = targetGuid;
        }

        /// <summary>
        /// 获取鼠标左键点击的指令条目
        /// </summary>
        /// <param name="items">识别值</param>
        /// <returns>存在：目标条目；不存在：null</returns>
        private CommandInfos GetMouseClickedCmd(string items)
        {
            try
            {
                // The text is split at the first separator: digits before it give the tab index
                // and digits after it give the command index. For example, "2", the separator,
                // then "5" returns TableInfoList[2].CommandInfoList[5]. The code assumes the
                // separator is one character long.
                int tabEndIndex = items.IndexOf(Strings.FindKeys.LeftTabButtonBar);
                string tabStr = items.Substring(0, tabEndIndex);
                string cmdStr = items.Substring(tabEndIndex + 1, items.Length - tabEndIndex - 1);
                int tabIndex = Convert.ToInt32(tabStr);
                int cmdIndex = Convert.ToInt32(cmdStr);
                return _commandTableInfo.TableInfoList[tabIndex].CommandInfoList[cmdIndex];
            }
            catch (Exception)
            {
                // A missing separator, non-numeric text, an index out of range, or a null table
                // all end up here as null.
                return null;
            }
        }

        /// <summary>
        /// 刷新当前视图
        /// </summary>
        private static void RefreshCurrentView()
        {
            // Forces a redraw by switching the active view to another view and straight back. It
            // first tries any other open UI view, then falls back to the first non-template plan,
            // ceiling plan, 3D, elevation or section view in the document. Any exception is
            // swallowed.
            try
            {
                Autodesk.Revit.UI.UIApplication uiapp = _commandData.Application;
                Autodesk.Revit.DB.View old_active_view = uiapp.ActiveUIDocument.ActiveView;
                System.Collections.Generic.IList<Autodesk.Revit.UI.UIView> views = uiapp.ActiveUIDocument.GetOpenUIViews();
                foreach (var v in views)
                {
                    // When there is no active view, the first open view is taken.
                    if (old_active_view == null || v.ViewId.IntegerValue != old_active_view.Id.IntegerValue)
                    {
                        Autodesk.Revit.DB.View current_view = _commandData.Application.ActiveUIDocument.Document.GetElement(v.ViewId) as Autodesk.Revit.DB.View;
                        uiapp.ActiveUIDocument.ActiveView = current_view;
                        uiapp.ActiveUIDocument.ActiveView = old_active_view;
                        return;
                    }
                }

                //
                // If we got here, revert using the first graphic view available if not current view
                //

                Autodesk.Revit.DB.FilteredElementCollector viewCollector = new Autodesk.Revit.DB.FilteredElementCollector(uiapp.ActiveUIDocument.Document);
                Autodesk.Revit.DB.FilteredElementIterator itor = viewCollector.OfClass(typeof(Autodesk.Revit.DB.View)).GetElementIterator();
                itor.Reset();
                while (itor.MoveNext())
                {
                    Autodesk.Revit.DB.View graphicView = itor.Current as Autodesk.Revit.DB.View;
                    if (graphicView == null || graphicView.IsTemplate)
                        continue;
                    if (graphicView.Id.IntegerValue == old_active_view.Id.IntegerValue)
                        continue;
                    // Only graphic view types qualify, so schedules, sheets and other non-graphic
                    // views are skipped.
                    if (graphicView.ViewType == Autodesk.Revit.DB.ViewType.CeilingPlan ||
                        graphicView.ViewType == Autodesk.Revit.DB.ViewType.FloorPlan ||
                        graphicView.ViewType == Autodesk.Revit.DB.ViewType.ThreeD ||
                        graphicView.ViewType == Autodesk.Revit.DB.ViewType.Elevation ||
                        graphicView.ViewType == Autodesk.Revit.DB.ViewType.Section
                        )
                    {
                        uiapp.ActiveUIDocument.ActiveView = graphicView;
                        uiapp.ActiveUIDocument.ActiveView = old_active_view;
                        return;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void DockableDialogs_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The page width is divided by the X ratio; for example, a width of 300 at ratio 1.5
            // gives a 200-unit panel, and the tab control is sized to match.
            mainPanel.Width = Width / GetRatioX();
            Controls.LeftTabControl tab = (Controls.LeftTabControl)mainPanel.Children[0];
            tab.Width = mainPanel.Width;
        }
    }
}
