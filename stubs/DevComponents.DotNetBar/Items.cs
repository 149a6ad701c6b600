// 替身（stand-in）：DevComponents DotNetBar 的菜单项（BaseItem 一族），由 RibbonControl、Bar、SuperTabControl 显示。
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class SubItemsCollection : Collection<BaseItem>
    {
        public event EventHandler Changed;

        public void AddRange(BaseItem[] items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, BaseItem item)
        {
            base.InsertItem(index, item);
            OnChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            OnChanged();
        }

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }

    public class BaseItem
    {
        private string _text;
        private bool _visible = true;

        public BaseItem()
        {
            SubItems = new SubItemsCollection();
        }

        public event EventHandler Click;

        /// <summary>文字或可见性改变</summary>
        public event EventHandler Changed;

        public string Name { get; set; }

        public SubItemsCollection SubItems { get; private set; }

        public string Text
        {
            get { return _text; }
            set { _text = value; OnChanged(); }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; OnChanged(); }
        }

        public bool GlobalItem { get; set; }

        public int Width { get; set; }

        public void RaiseClick()
        {
            if (Click != null) Click(this, EventArgs.Empty);
        }

        private void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }

    public class ButtonItem : BaseItem
    {
        public Image Image { get; set; }
        /// <summary>
        /// AutoExpandOnClick, ButtonStyle and SplitButton are only stored here and the menu built
        /// below ignores them, while DotNetBar changes how the button opens and draws.
        /// </summary>
        public bool AutoExpandOnClick { get; set; }
        public eButtonStyle ButtonStyle { get; set; }
        public bool SplitButton { get; set; }
        public bool FontUnderline { get; set; }
        public eItemAlignment ItemAlignment { get; set; }

        /// <summary>做成菜单栏里的菜单项，子项做成下拉菜单</summary>
        internal ToolStripMenuItem ToMenuItem()
        {
            // Only ButtonItem sub-items become drop-down entries, so other kinds such as LabelItem
            // are left out, and Text, Image and Name are copied once, so later changes do not
            // reach the menu, unlike DotNetBar.
            var menuItem = new ToolStripMenuItem(Text, Image) { Name = Name };
            if (FontUnderline) menuItem.Font = new Font(menuItem.Font, FontStyle.Underline);
            if (ItemAlignment == eItemAlignment.Far) menuItem.Alignment = ToolStripItemAlignment.Right;
            foreach (var subItem in SubItems)
            {
                var button = subItem as ButtonItem;
                if (button != null) menuItem.DropDownItems.Add(button.ToMenuItem());
            }
            menuItem.Click += (s, e) => RaiseClick();
            return menuItem;
        }
    }

    public class LabelItem : BaseItem
    {
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public Color SingleLineColor { get; set; }
    }

    public class ItemContainer : BaseItem
    {
        public ItemContainer()
        {
            BackgroundStyle = new ElementStyle();
            TitleStyle = new ElementStyle();
        }

        public ElementStyle BackgroundStyle { get; private set; }
        public ElementStyle TitleStyle { get; private set; }
    }

    public class ProgressBarItem : BaseItem
    {
        public ProgressBarItem()
        {
            BackStyle = new ElementStyle();
        }

        public ElementStyle BackStyle { get; private set; }
        public float ChunkGradientAngle { get; set; }
        public Cursor Cursor { get; set; }
        public eMenuVisibility MenuVisibility { get; set; }
        public bool RecentlyUsed { get; set; }
    }

    public class SuperTabItem : BaseItem
    {
        public Control AttachedControl { get; set; }
    }

    public class ControlBox : BaseItem
    {
        public ControlBox()
        {
            CloseBox = new BaseItem();
            MenuBox = new BaseItem();
        }

        public BaseItem CloseBox { get; private set; }
        public BaseItem MenuBox { get; private set; }
    }
}
