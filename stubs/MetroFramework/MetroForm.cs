// Stand-in for the MetroFramework UI library (not the library itself): a form that draws a bar in
// its colour style along its top edge.
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Components;

namespace MetroFramework.Forms
{
    public class MetroForm : Form
    {
        private MetroColorStyle style = MetroColorStyle.Blue;

        public bool ApplyImageInvert { get; set; }
        public bool DisplayHeader { get; set; } = true;
        public bool Resizable { get; set; } = true;
        public MetroFormShadowType ShadowType { get; set; }
        public MetroStyleManager StyleManager { get; set; }

        public MetroColorStyle Style
        {
            get { return style; }
            set { style = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (SolidBrush brush = new SolidBrush(Color.FromName(style.ToString())))
                e.Graphics.FillRectangle(brush, 0, 0, ClientSize.Width, 5);
        }
    }
}
