/*
 * One collapsible section of the vertical menu: a title button above a list of command rows built
 * from a TableInfos. The owner sets ID, width, rows and content height. Title clicks raise
 * ClickTitle with the panel itself, and row clicks raise ClickItem with a string built from ID and
 * the row index. Each content-height change starts a 10 ms System.Timers.Timer. Once MainPage
 * reports command data initialized, its Elapsed handler marshals RefreshPanel onto the UI thread
 * through the Dispatcher, then stops the timer and unhooks the handler.
 */
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace VerticalMenu.Controls
{
    /// <summary>
    /// SinglePanel.xaml 的交互逻辑
    /// </summary>
    public partial class SinglePanel : UserControl
    {
        /// <summary>
        /// 获取表示此本面板对象的ID
        /// </summary>
        public int ID
        {
            get { return num; }
            set { num = value; }
        }
        /// <summary>
        /// 设置本面板的宽度
        /// </summary>
        public double controlWidth
        {
            set
            {
                // Title, list and panel take the same width so they stay aligned;
                // UserControl_SizeChanged keeps the title and list in step afterwards.
                btnTitle.Width =
                    tableListViewScroll.Width =
                    this.Width = value;
            }
        }
        /// <summary>
        /// 设置本面板的高度（不包括标题的高度）
        /// </summary>
        public double controlHeight
        {
            set
            {
                // The value excludes the title: for 331 the list is 331 high and the panel is 331
                // plus the title height; 0 collapses the panel to its title bar.
                tableListViewScroll.Height = value;
                this.Height = value + btnTitle.Height;
                m_CardHeight = value + btnTitle.Height;
                // Every height change, including a collapse to 0, starts the timer.
                StartTimer();
            }
        }
        /// <summary>
        /// 设置该表中的子菜单
        /// </summary>
        public TableInfos TabInfos
        {
            set
            {
                btnTitle.Content = value.TableName;
                // Rows are added to the list's existing items; nothing is cleared first.
                for (int i = 0; i < value.CommandInfoList.Count; i++)
                {
                    CommandInfos ci = value.CommandInfoList[i];
                    StackPanel sp = new StackPanel();
                    // A command named "---" becomes a 1-unit silver separator row with no handler,
                    // tooltip or tag; every other command becomes a clickable image-and-label row.
                    if (ci.CmdName != @"---")
                    {
                        Label label = new Label();
                        label.HorizontalAlignment = HorizontalAlignment.Stretch;
                        label.Content = ci.CmdName;
                        label.Margin = new Thickness(0, 5, 0, 0);
                        ToolTip tooltip = new ToolTip();
                        tooltip.Content = ci.Tooltip;
                        sp.Orientation = Orientation.Horizontal;
                        sp.HorizontalAlignment = HorizontalAlignment.Stretch;
                        Image image = CommandInfos.GetImageByName(ci.ImageName);
                        sp.Children.Add(image);
                        sp.Children.Add(label);
                        sp.Background = Brushes.Transparent;
                        sp.Cursor = Cursors.Hand;
                        // Tag holds the index in CommandInfoList, which counts separators too, so
                        // it matches the command's position in the list.
                        sp.Tag = i;
                        sp.ToolTip = tooltip;
                        sp.MouseDown += new MouseButtonEventHandler(sp_MouseDown);
                    }
                    else
                    {
                        sp.Orientation = Orientation.Horizontal;
                        sp.HorizontalAlignment = HorizontalAlignment.Stretch;
                        sp.Background = Brushes.Silver;
                        sp.Height = 1;
                    }

                    tableListViewScroll.Items.Add(sp);
                }
            }
        }
        /// <summary>
        /// 单击标题时触发的事件
        /// </summary>
        public event RoutedEventHandler ClickTitle;
        /// <summary>
        /// 单击命令时触发的事件
        /// </summary>
        public event RoutedEventHandler ClickItem;
        /// <summary>
        /// 构造函数
        /// </summary>
         public SinglePanel()
        {
             // Starts at one default title height until controlHeight is set.
             m_CardHeight = 23;
            InitializeComponent();
            tableListViewScroll.HorizontalContentAlignment = HorizontalAlignment.Stretch;
         }

         private int num;                            //表编号
         private Timer timer;                        //计时器
         private double m_CardHeight;                //表的整体高度

        private void sp_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.ClickItem != null)
            {
                // The sender passed on is a string formatted from a resource with this panel's ID
                // and the row's Tag, not the row itself, so handlers identify the command from
                // that text.
                this.ClickItem(string.Format(global::Resources.StringLookup.GetString(1280), this.ID, ((StackPanel)sender).Tag), e);
            }
        }

        private void btnTitle_Click(object sender, RoutedEventArgs e)
        {
            if (this.ClickTitle != null)
            {
                // Passes the panel as sender; LeftTabControl casts it back to read ID.
                this.ClickTitle(this, e);
            }
        }

        private void label_Click(object sender, RoutedEventArgs e)
        {
            if (this.ClickItem != null)
            {
                // Uses the same string format as sp_MouseDown, here with the Label's Tag.
                this.ClickItem(string.Format(global::Resources.StringLookup.GetString(1280), this.ID, ((Label)sender).Tag), e);
            }
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            btnTitle.Width = this.ActualWidth;
            tableListViewScroll.Width = this.ActualWidth;
        }

        /// <summary>
        /// Creates the timer once with a 10 ms interval and reuses it; each call adds another
        /// Elapsed subscription.
        /// </summary>
        private void AttachTimer()
        {
            if (timer == null)
            {
                timer = new System.Timers.Timer();
                timer.Interval = 10;
            }
            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
        }

        private void DetachTimer()
        {
            // Removing a new delegate for the same method on the same instance unsubscribes one
            // matching handler, because delegates compare by target and method.
            timer.Elapsed -= new System.Timers.ElapsedEventHandler(timer_Elapsed);
        }

        private void StartTimer()
        {
            // Before MainPage reports command data initialized, a height change starts no timer.
            if (MainPage.IsInitializedCommandData())
            {
                AttachTimer();
                timer.Start();
            }
        }

        private void RefreshPanel()
        {
            if (MainPage.IsInitializedCommandData())
            {
            }
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed runs on a thread-pool thread; while data is not initialized the timer keeps
            // firing every 10 ms, since AutoReset defaults to true, and this check retries.
            if (MainPage.IsInitializedCommandData())
            {
                // Invoke blocks until RefreshPanel has run on the UI thread, which owns the
                // controls.
                this.Dispatcher.Invoke(new Action(RefreshPanel), null);
                // Stopping and unhooking after one successful pass leaves the timer idle until the
                // next StartTimer.
                timer.Stop();
                DetachTimer();
            }
        }
    }
}
