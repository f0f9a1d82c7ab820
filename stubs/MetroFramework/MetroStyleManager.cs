// Stand-in for the MetroFramework UI library (not the library itself): applies a theme (light or
// dark colours) and a colour style to its owner form and the controls on it.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Controls;
using MetroFramework.Forms;

namespace MetroFramework.Components
{
    public class MetroStyleManager : Component, ISupportInitialize
    {
        private ContainerControl owner;
        private MetroThemeStyle theme = MetroThemeStyle.Light;
        private MetroColorStyle style = MetroColorStyle.Blue;
        private bool initializing;

        public MetroStyleManager(IContainer container)
        {
            container.Add(this);
        }

        public ContainerControl Owner
        {
            get { return owner; }
            set { owner = value; Apply(); }
        }

        public MetroThemeStyle Theme
        {
            get { return theme; }
            set { theme = value; Apply(); }
        }

        public MetroColorStyle Style
        {
            get { return style; }
            set { style = value; Apply(); }
        }

        public void BeginInit() { initializing = true; }

        public void EndInit() { initializing = false; Apply(); }

        private void Apply()
        {
            if (initializing || owner == null)
                return;
            if (owner is MetroForm form)
                form.Style = style;
            Apply(owner);
        }

        private void Apply(Control control)
        {
            bool dark = theme == MetroThemeStyle.Dark;
            control.BackColor = dark ? Color.FromArgb(17, 17, 17) : Color.White;
            bool useStyleColors = (control as MetroLabel)?.UseStyleColors ?? (control as MetroButton)?.UseStyleColors ?? (control as MetroTextBox)?.UseStyleColors ?? false;
            // This stub takes style colours from .NET named colours, so Blue gives #0000FF, unlike
            // MetroFramework, which uses its own palette.
            control.ForeColor = useStyleColors ? Color.FromName(style.ToString()) : dark ? Color.FromArgb(170, 170, 170) : Color.Black;
            foreach (Control child in control.Controls)
                Apply(child);
        }
    }

    public class MetroStyleExtender : Component
    {
        public MetroStyleExtender(IContainer container)
        {
            container.Add(this);
        }

        public MetroThemeStyle Theme { get; set; }
    }
}
