/*
 * Hosts a vertical accordion of SinglePanel children, one per table in the assigned
 * CommandTableInfos, where only the panel at currentCardIndex gets content height and the others
 * show just their titles. Callers set CmndTableInfos and then call Initialize, which builds the
 * panels, wires their events and expands the first one. Title clicks swap which panel is expanded,
 * and item clicks are passed on unchanged through this control's own events. Height bookkeeping
 * lives in controlMinHeight, which AdjustMinHeight recomputes with a floor based on the table
 * count.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using VerticalMenu.Utility;

namespace VerticalMenu.Controls
{
    /// <summary>
    /// LeftTabControl.xaml 的交互逻辑
    /// </summary>
    public partial class LeftTabControl : UserControl
    {
        /// <summary>
        /// 设置表选项集合
        /// </summary>
        public CommandTableInfos CmndTableInfos
        {
            set { commandTableInfos = value; }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public LeftTabControl()
        {
            spListPanel = new List<SinglePanel>();
            titleMinHeight = 23;
            currentCardIndex = 0;
            controlMinHeight = 0;
            InitializeComponent();
            // Captures the height set by the XAML; Initialize later clamps it through
            // AdjustMinHeight before splitting it among panels.
            controlMinHeight = this.Height;
        }
        /// <summary>
        /// 点击标题按钮时触发的事件
        /// </summary>
        public event RoutedEventHandler ClickTitle;
        /// <summary>
        /// 点击命令按钮时触发的事件
        /// </summary>
        public event RoutedEventHandler ClickItem;

        private CommandTableInfos commandTableInfos;
        private List<SinglePanel> spListPanel;
        private double titleMinHeight;            //标题栏最小高度
        private int currentCardIndex;             //当前展开的表编号
        private double controlMinHeight;          //自定义控件最小高度

        /// <summary>
        /// Dereferences commandTableInfos, so every caller needs CmndTableInfos to be set first.
        /// </summary>
        private int GetTableCount()
        {
            return commandTableInfos.TableInfoList.Count;
        }

        /// <summary>
        /// 按照表和按钮的数量、垂直高度，初始化本类
        /// </summary>
        /// <returns>true为成功 false为失败</returns>
        public bool Initialize()
        {
            if (commandTableInfos != null)
            {
                if (GetTableCount() > 0)
                {
                    for (int i = 0; i < GetTableCount(); i++)
                    {
                        SinglePanel sp = new SinglePanel();
                        sp.TabInfos = commandTableInfos.TableInfoList[i];
                        sp.ID = i;
                        // Each panel starts collapsed to its title bar; only the first is expanded
                        // after the loop.
                        sp.controlWidth = stackPanel.Width;
                        sp.controlHeight = 0;
                        sp.ClickItem += new RoutedEventHandler(sp_ClickItem);
                        sp.ClickTitle += new RoutedEventHandler(sp_ClickTitle);
                        sp.HorizontalAlignment = HorizontalAlignment.Stretch;
                        stackPanel.Children.Add(sp);
                        
                        spListPanel.Add(sp);
                    }
                    // Clamps the constructor-time height before it is split; with 3 tables the
                    // floor is 23*3 + 46 = 115.
                    AdjustMinHeight(controlMinHeight);
                    // The expanded panel receives what the titles leave: controlMinHeight 400 with
                    // 3 tables gives 400 - 69 = 331 of list height. Index 0 matches the initial
                    // currentCardIndex.
                    spListPanel[0].controlHeight = controlMinHeight - titleMinHeight * GetTableCount();
                    // Recomputes controlMinHeight from ActualHeight and stretches each child to
                    // this control's width; the first panel keeps the height set just above.
                    ResizePanels();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 自动将控件拉伸到指定高度
        /// </summary>
        /// <param name="height">目标高度</param>
        public void AutomaticallyFixToScreenHeight(double height)
        {
            // Needs Initialize to have run, since it indexes spListPanel. A target no taller than
            // all titles together (69 for 3 tables) is ignored; otherwise 500 gives the expanded
            // panel 431 and the control 500. controlMinHeight is not updated here.
            if (height - titleMinHeight * GetTableCount() > 0)
            {
                spListPanel[currentCardIndex].controlHeight = height - titleMinHeight * GetTableCount();
                this.Height = height;
            }
        }

        #region 事件
        private void sp_ClickItem(object sender, RoutedEventArgs e)
        {
            if (this.ClickItem != null)
                this.ClickItem(sender, e);
        }

        private void sp_ClickTitle(object sender, RoutedEventArgs e)
        {
            // SinglePanel raises ClickTitle with itself as sender, so this cast holds for the
            // events wired in Initialize.
            SinglePanel sp = (SinglePanel)sender;
            // Accordion switch: the clicked panel takes the content height and the previously
            // expanded one collapses to its title. Clicking the already expanded title changes
            // nothing but is still forwarded.
            if (sp.ID != currentCardIndex)
            {
                sp.controlHeight = controlMinHeight - titleMinHeight * GetTableCount();
                spListPanel[currentCardIndex].controlHeight = 0;
                currentCardIndex = sp.ID;
            }
            if (this.ClickTitle != null)
                this.ClickTitle(sender, e);
        }

        private void LeftTabControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ResizePanels();
            // ResizePanels has just refreshed controlMinHeight from the new actual height; the
            // expanded panel is zeroed and then given the recomputed content height, so its height
            // setter runs twice.
            spListPanel[currentCardIndex].controlHeight = 0;
            spListPanel[currentCardIndex].controlHeight = controlMinHeight - titleMinHeight * GetTableCount();
        }
        #endregion

        private void ResizePanels()
        {
            AdjustMinHeight(this.ActualHeight);
            stackPanel.Width = this.ActualWidth;
            foreach(SinglePanel sp in stackPanel.Children)
            {
                sp.Width = stackPanel.Width;
            }
        }

        /// <summary>
        /// 调整自定义控件最小高度（不调整具体子控件的高度）
        /// </summary>
        /// <param name="height">高度</param>
        private void AdjustMinHeight(double height)
        {
            // Two extra title heights beyond one per table mean a clamped controlMinHeight leaves
            // at least 46 of content room after all titles.
            double inc = titleMinHeight * 2;
            double minHeight = titleMinHeight * GetTableCount() + inc;
            // Heights below the floor, compared with a 0.1 tolerance, are raised to it; with 3
            // tables a requested 90 becomes 115.
            if(Common.LessThan(height, minHeight, 0.1))
            {
                height = minHeight;
            }
            controlMinHeight = height;
        }
    }
}
