/*
 * A button that paints the chosen color as a centered 16x16 square instead of text and lets the
 * user pick a new color from a ColorDialog when clicked. GetColor returns the current choice,
 * which starts as white.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace すきごせ
{
    public partial class ColorSelectButton : Button
    {
        private Color mainColor = Color.FromArgb(255, 255, 255);

        public ColorSelectButton()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            // The text is cleared on every paint, so only the color square shows even if Text is
            // set elsewhere.
            this.Text = "";
            base.OnPaint(pevent);
            using SolidBrush brush = new SolidBrush(mainColor);
            pevent.Graphics.FillRectangle(brush, new Rectangle(this.Width / 2 - 8, this.Height / 2 - 8, 16, 16));
        }

        protected override void OnClick(EventArgs e)
        {
            using ColorDialog cdlg = new ColorDialog();
            cdlg.FullOpen = false;
            cdlg.AnyColor = false;
            cdlg.Color = mainColor;
            cdlg.SolidColorOnly = true;
            if (cdlg.ShowDialog() == DialogResult.OK)
            {
                mainColor = cdlg.Color;
            }
            // The base click runs after the dialog closes, so Click handlers already see the new
            // color, or the old one if the user cancelled.
            base.OnClick(e);
        }

        public Color GetColor()
        {
            return mainColor;
        }
    }
}
