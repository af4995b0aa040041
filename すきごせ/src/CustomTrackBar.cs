/*
 * A TrackBar whose background paints white over the clip region and the client area, then beige
 * when the repainted region is shorter than half the control's height.
 */
using System.Windows.Forms;
using System.Drawing;

namespace すきごせ
{
    public class CustomTrackBar : TrackBar
    {
        public CustomTrackBar()
        {
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.White, e.ClipRectangle);
            e.Graphics.FillRectangle(Brushes.White, this.ClientRectangle);
            if (this.Height / 2 > e.ClipRectangle.Height)
            {
                e.Graphics.FillRectangle(Brushes.Beige, e.ClipRectangle);
            }
            // Runs after the custom fills.
            base.OnPaintBackground(e);
        }
    }
}
