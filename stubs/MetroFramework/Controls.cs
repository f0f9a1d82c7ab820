// Stand-in for the MetroFramework UI library (not the library itself): each control is the Windows
// Forms control it is named after, with the extra members the updater sets.
using System;
using System.Windows.Forms;

namespace MetroFramework.Controls
{
    public class MetroLabel : Label
    {
        public MetroLabelSize FontSize { get; set; }
        public MetroLabelWeight FontWeight { get; set; }
        public bool UseStyleColors { get; set; }
    }

    public class MetroButton : Button
    {
        public bool UseSelectable { get; set; }
        public bool UseStyleColors { get; set; }
    }

    public class MetroProgressBar : ProgressBar
    {
        public ProgressBarStyle ProgressBarStyle
        {
            get { return Style; }
            set { Style = value; }
        }

        public MetroProgressBarWeight FontWeight { get; set; }
        public bool HideProgressText { get; set; } = true;
    }

    public class MetroTextBox : TextBox
    {
        public MetroTextBoxWeight FontWeight { get; set; }
        public string PromptText { get; set; }
        public bool UseSelectable { get; set; }
        public bool UseStyleColors { get; set; }

        /// <summary>The lines shown, a null entry as an empty line.</summary>
        public new string[] Lines
        {
            get { return base.Lines; }
            set { Text = string.Join(Environment.NewLine, value); }
        }
    }

    public class MetroCheckBox : CheckBox { }

    public class MetroRadioButton : RadioButton { }

    public class MetroComboBox : ComboBox
    {
        public string PromptText { get; set; }
    }

    public class MetroContextMenu : ContextMenuStrip { }

    public class MetroTabControl : TabControl { }
}
