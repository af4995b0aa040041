/*
 * A ComboBox that paints itself. OnPaint draws the closed box as a flat gray fill with a gray
 * border, a small ▼ near the right edge and the current text. OnDrawItem draws each dropdown row
 * with a blue vertical gradient when selected and white otherwise. UserPaint is what makes OnPaint
 * run for the box, and OwnerDrawFixed is what makes OnDrawItem run for each row.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace すきごせ
{
    public class CustomComboBox : ComboBox
    {
        public CustomComboBox()
        {
            this.SetStyle(ControlStyles.UserPaint, true); // ユーザー側の描く描かないを認可

            DoubleBuffered = true;
            // OwnerDrawFixed gives every row the same height and raises OnDrawItem once per
            // visible row.
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            if((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                Color c1 = Color.FromArgb(219, 237, 253);
                Color c2 = Color.FromArgb(196, 224, 252);
                using LinearGradientBrush gb = new LinearGradientBrush(e.Graphics.VisibleClipBounds, c1, c2, LinearGradientMode.Vertical);
                e.Graphics.FillRectangle(gb, e.Bounds);
            }

            else
            {
                e.Graphics.FillRectangle(Brushes.White, e.Bounds); // その他のときはただの白く塗る
            }

            // Index is -1 when there is no item to draw, and Items[-1] would throw.
            if (e.Index != -1)
            {
                using Font font = new Font("MS UI Gothic", 9 ,FontStyle.Regular);
                e.Graphics.DrawString(Items[e.Index].ToString(), font, Brushes.Black, new PointF(e.Bounds.X + 3, e.Bounds.Y));
            }
            // Queues a repaint of the whole control, so OnPaint runs again after each row is
            // drawn.
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Both colors are equal, so the gradient brush fills one solid gray.
            Color c1 = Color.FromArgb(235, 235, 235);
            Color c2 = Color.FromArgb(235, 235, 235);
            using Pen p1 = new Pen(Color.FromArgb(185, 185, 185));

            using LinearGradientBrush gb = new LinearGradientBrush(e.Graphics.VisibleClipBounds, c1, c2, LinearGradientMode.Vertical);
            e.Graphics.FillRectangle(gb, new Rectangle(0, 0, this.Width, this.Height));
            e.Graphics.DrawRectangle(p1, new Rectangle(0, 0, this.Width - 1, this.Height - 1));

            using Font arrowFont = new Font("メイリオ", 7, FontStyle.Regular, GraphicsUnit.Pixel);
            // With a 21-pixel-tall box, the arrow is drawn at y = 6, 14 pixels in from the right
            // edge.
            e.Graphics.DrawString("▼", arrowFont, Brushes.Black, new Point(this.Width - 14, this.Height - 15));

            using StringFormat sf = new StringFormat();
            sf.Trimming = StringTrimming.Word;
            // Width - 16 keeps the text clear of the arrow, and the height of one text line stops
            // wrapping onto a second row.
            e.Graphics.DrawString(this.Text, this.Font, Brushes.Black, new RectangleF(3, 4, this.Width - 16, this.Font.Size + 2), sf);
        }
    }
}
