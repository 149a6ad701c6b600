// 替身（stand-in）：DevComponents DotNetBar 的样式、颜色表和枚举，只是设计器设置的普通值。
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eButtonColor { OrangeWithBackground }
    public enum eDotNetBarStyle { StyleManagerControlled, Office2007 }
    public enum eStyle { Windows7Blue }
    public enum eCornerType { Square }
    public enum eButtonStyle { ImageAndText }
    public enum eItemAlignment { Near, Far }
    public enum eBarType { StatusBar }
    public enum eGrabHandleStyle { ResizeHandle }
    public enum eMenuVisibility { VisibleAlways }
    public enum eColorSchemePart { PanelBackground, PanelBackground2, PanelBorder, PanelText }
    public enum eBorderType { SingleLine }
    public enum eTooltipColor { Green }

    public class ElementColor
    {
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    public class ElementStyle
    {
        public ElementStyle()
        {
            BackColor1 = new ElementColor();
            BackColor2 = new ElementColor();
            BorderColor = new ElementColor();
            ForeColor = new ElementColor();
        }

        public string Name { get; set; }
        public string Class { get; set; }
        public eCornerType CornerType { get; set; }
        public Color TextColor { get; set; }
        public StringAlignment Alignment { get; set; }
        public ElementColor BackColor1 { get; private set; }
        public ElementColor BackColor2 { get; private set; }
        public ElementColor BorderColor { get; private set; }
        public ElementColor ForeColor { get; private set; }
        public eBorderType Border { get; set; }
        public int GradientAngle { get; set; }
    }

    public class StyleManager : Component
    {
        public StyleManager(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// ManagerStyle is only stored and nothing restyles the forms, whereas DotNetBar's
        /// StyleManager applies it to its controls.
        /// </summary>
        public eStyle ManagerStyle { get; set; }

        public Metro.ColorTables.MetroColorGeneratorParameters MetroColorParameters { get; set; }
    }

    public class Office2007Form : Form
    {
    }

    public class Office2007RibbonForm : Form
    {
        public bool EnableGlass { get; set; }
    }

    public static class MessageBoxEx
    {
        /// <summary>
        /// Each overload forwards to the plain Windows Forms MessageBox, while DotNetBar draws its
        /// own styled box.
        /// </summary>
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return MessageBox.Show(owner, text, caption);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(owner, text, caption, buttons);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }
}

namespace DevComponents.DotNetBar.Metro.ColorTables
{
    public class MetroColorGeneratorParameters
    {
        /// <summary>
        /// Both colors are dropped here, while DotNetBar keeps them to generate the Metro color
        /// table.
        /// </summary>
        public MetroColorGeneratorParameters(Color canvasColor, Color baseColor)
        {
        }
    }
}
