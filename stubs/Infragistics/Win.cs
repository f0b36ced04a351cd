// Stands in for Infragistics (Infragistics.Win): the shared enums, appearances, value lists, UI elements
// and editor data filters the RIS client uses, built on Windows Forms.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }
    public enum HAlign { Default, Left, Center, Right }
    public enum VAlign { Default, Middle }
    public enum UIElementBorderStyle { Default, None, Solid, Dotted }
    public enum TextTrimming { Default, EllipsisCharacter }
    public enum GradientStyle { Default, Vertical, Horizontal }
    public enum GradientAlignment { Default, Element }
    public enum HeaderStyle { Default, WindowsXPCommand }
    public enum TextRenderingMode { Default, ClearTypeGridFit }
    public enum ToolTipDisplayStyle { Default, Standard }

    [Flags]
    public enum AppearancePropFlags { BackColor = 1, BackColor2 = 2 }

    /// <summary>Font settings of an appearance.</summary>
    public class FontData
    {
        private readonly Appearance owner;
        private DefaultableBoolean italic;
        internal FontData(Appearance owner) { this.owner = owner; }
        public DefaultableBoolean Italic { get { return italic; } set { italic = value; owner.OnChanged(); } }
    }

    /// <summary>A set of display settings; the owner applies it and is told when it changes.</summary>
    public class Appearance
    {
        private Color foreColor, backColor;
        private HAlign textHAlign, imageHAlign;
        private object image;
        private FontData fontData;

        public Color ForeColor { get { return foreColor; } set { foreColor = value; OnChanged(); } }
        public Color BackColor { get { return backColor; } set { backColor = value; OnChanged(); } }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public HAlign TextHAlign { get { return textHAlign; } set { textHAlign = value; OnChanged(); } }
        public HAlign ImageHAlign { get { return imageHAlign; } set { imageHAlign = value; OnChanged(); } }
        public VAlign ImageVAlign { get; set; }
        /// <summary>An Image or an index into the owner's image list.</summary>
        public object Image { get { return image; } set { image = value; OnChanged(); } }
        public FontData FontData { get { return fontData ?? (fontData = new FontData(this)); } }

        public string TextHAlignAsString
        {
            get { return TextHAlign.ToString(); }
            set { TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value); }
        }

        internal event EventHandler Changed;
        internal void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }

        internal DataGridViewContentAlignment Alignment { get { return Align(TextHAlign); } }

        internal static DataGridViewContentAlignment Align(HAlign align)
        {
            switch (align)
            {
                case HAlign.Left: return DataGridViewContentAlignment.MiddleLeft;
                case HAlign.Center: return DataGridViewContentAlignment.MiddleCenter;
                case HAlign.Right: return DataGridViewContentAlignment.MiddleRight;
                default: return DataGridViewContentAlignment.NotSet;
            }
        }
    }

    /// <summary>The resolved values of an appearance.</summary>
    public struct AppearanceData
    {
        public Color BackColor;
        public Color BackColor2;
    }

    /// <summary>A rectangle of a control on which something is shown.</summary>
    public class UIElement
    {
        public UIElement(Control control, Rectangle rect) { Control = control; Rect = rect; }
        public Control Control { get; }
        public Rectangle Rect { get; }
    }

    /// <summary>Where and for what a popup is shown.</summary>
    public class PopupInfo
    {
    }

    /// <summary>Keeps the drop-down control that each editor currently shows.</summary>
    public static class DropDownManager
    {
        private static readonly Dictionary<Control, Control> current = new Dictionary<Control, Control>();

        public static Control GetCurrentDropDownControl(Control owner)
        {
            Control c;
            return owner != null && current.TryGetValue(owner, out c) ? c : null;
        }

        internal static void SetCurrent(Control owner, Control dropDown)
        {
            if (dropDown == null) current.Remove(owner); else current[owner] = dropDown;
        }
    }

    /// <summary>A list of values a grid column offers: its items come from a data source.</summary>
    public interface IValueList
    {
        object DataSource { get; }
        string DisplayMember { get; }
        string ValueMember { get; }
    }

    /// <summary>A value list bound to a data source; DisplayMember names the shown (and stored) field.</summary>
    public class BindableValueList : IValueList
    {
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        string IValueList.ValueMember { get { return DisplayMember; } }
        public BindingContext BindingContext { get; set; }
    }

    public enum ConversionDirection { EditorToOwner, EditorToDisplay, OwnerToEditor }

    public class EditorDataFilterConvertArgs
    {
        public EditorDataFilterConvertArgs(ConversionDirection direction, object value)
        {
            Direction = direction;
            Value = value;
        }
        public ConversionDirection Direction { get; }
        public object Value { get; }
        public bool Handled { get; set; }
    }

    /// <summary>Converts values between an editor, its owner and the display.</summary>
    public interface IEditorDataFilter
    {
        object Convert(EditorDataFilterConvertArgs args);
    }
}
