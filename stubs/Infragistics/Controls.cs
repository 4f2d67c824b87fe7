// Stand-in for the Infragistics WinForms controls, written for OBDANEX from how its Form1 uses them.
// Each control is the nearest Windows Forms control plus the few members Form1 sets.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraLabel : Label
    {
        Appearance a;
        public Appearance Appearance { get => a; set { a = value; value?.ApplyTo(this); } }
        /// <summary>
        /// This stub only stores this look, unlike Infragistics, which shows it while the pointer
        /// is over the label.
        /// </summary>
        public Appearance HotTrackAppearance { get; set; }
    }

    public class UltraButton : Button
    {
        /// <summary>
        /// This stub ignores the style, so the button keeps the standard Windows Forms look instead
        /// of the Infragistics flat, borderless drawing.
        /// </summary>
        public UIElementButtonStyle ButtonStyle { get; set; }
    }

    // Child controls go into ClientArea, which fills the panel.
    public class UltraPanel : Panel
    {
        Appearance a;
        public UltraPanel() => Controls.Add(ClientArea);
        public Panel ClientArea { get; } = new Panel { Dock = DockStyle.Fill };
        public Appearance Appearance { get => a; set { a = value; value?.ApplyTo(this); } }
    }
}

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraTextEditor : TextBox, ISupportInitialize
    {
        public event EventHandler ValueChanged;
        public DefaultableBoolean UseFlatMode { get; set; }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); ValueChanged?.Invoke(this, e); }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}

namespace Infragistics.Win.UltraWinProgressBar
{
    public class UltraProgressBar : ProgressBar
    {
        Appearance a;
        public Appearance Appearance { get => a; set { a = value; value?.ApplyTo(this); } }
        public DefaultableBoolean UseFlatMode { get; set; }
    }
}

namespace Infragistics.Win.UltraWinStatusBar
{
    public enum ViewStyle { Standard }

    public class UltraStatusBar : StatusBar, ISupportInitialize
    {
        Appearance a;
        public Appearance Appearance { get => a; set { a = value; value?.ApplyTo(this); } }
        public ViewStyle ViewStyle { get; set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
