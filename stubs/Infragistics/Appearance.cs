// Stand-in for the Infragistics WinForms controls, written for OBDANEX from how its Form1 uses them.
// Shared part: Appearance and the enums. Enums hold only the members Form1 names (plus Default).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }
    public enum UIElementButtonStyle { FlatBorderless }
    public enum UIElementBorderStyle { Solid, Dotted }
    public enum GradientStyle { Vertical, Horizontal }
    public enum GradientAlignment { Element }
    public enum TextTrimming { EllipsisCharacter }
    public enum HeaderStyle { WindowsXPCommand }

    public class FontData { public string BoldAsString { get; set; } }

    // A bag of looks. ApplyTo puts what Windows Forms has a property for onto a control; the rest is only kept.
    public class Appearance
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public Color BorderColor { get; set; }
        public Color ForeColor { get; set; }
        public Color ForeColorDisabled { get; set; }
        public string TextHAlignAsString { get; set; }
        public string TextVAlignAsString { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public FontData FontData { get; } = new FontData();

        internal void ApplyTo(Control c)
        {
            if (!BackColor.IsEmpty) c.BackColor = BackColor;
            if (!ForeColor.IsEmpty) c.ForeColor = ForeColor;
            if (FontData.BoldAsString == "True") c.Font = new Font(c.Font, c.Font.Style | FontStyle.Bold);
            if (c is Label l && (TextHAlignAsString ?? TextVAlignAsString) != null)
                l.TextAlign = (ContentAlignment)Enum.Parse(typeof(ContentAlignment),
                    (TextVAlignAsString ?? "Middle") + (TextHAlignAsString ?? "Left"));
        }
    }
}
