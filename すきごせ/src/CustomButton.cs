/*
 * A Windows Forms button that draws its own face in three visual states: normal, hover and
 * pressed. The mouse enter, leave, down and up handlers set two flags and call Invalidate, and
 * OnPaint reads those flags to choose the gradient and border colors. It then draws over the base
 * painting, adding the centered text and an optional image placed at half its own size, so a 32x32
 * image lands at (16,16) whatever the button size.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Drawing.Drawing2D; 
using System.Drawing.Imaging;

namespace すきごせ
{
	public class CustomButton : Button
	{
		private System.ComponentModel.IContainer components;
		public CustomButton()
		{
		}
		
		/// <summary>
		/// pressed is driven by mouse down and up, and bInRegion by mouse enter and leave; OnPaint
		/// reads only these two flags.
		/// </summary>
		private bool pressed;
		private bool bInRegion = false;
		
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
		       // The base button paints first, and everything below is drawn over it.
		       base.OnPaint(e);
		       Color backgroundColorStart = Color.FromArgb(221,221,221);
		       Color backgroundColorEnd = Color.FromArgb(221,221,221);
		       Pen borderColor = new Pen(Color.FromArgb(112,112,112));
		    
		       if(bInRegion == true)
		       {
		           backgroundColorStart = Color.FromArgb(240,244,249);
		           backgroundColorEnd = Color.FromArgb(224,234,249);
		           borderColor.Color = Color.FromArgb(126,180,234);
		       }
		       // Checked after hover, so when both flags are set the pressed colors replace the
		       // hover colors.
		       if(pressed == true)
		       {
		           backgroundColorStart = Color.FromArgb(219,237,253);
		           backgroundColorEnd = Color.FromArgb(196,224,252);                
		           borderColor.Color = Color.FromArgb(86,157,229);
		       }
		       // A vertical gradient across the visible clip bounds, running from the start color
		       // at the top to the end color at the bottom.
		       LinearGradientBrush linGrBrush = new LinearGradientBrush(
		                e.Graphics.VisibleClipBounds,
		                backgroundColorStart,
		                backgroundColorEnd,
		                LinearGradientMode.Vertical);
		       
		       /* button background */
		       e.Graphics.FillRectangle(linGrBrush, new Rectangle(new System.Drawing.Point(0,0), this.Size));
		       /* draw a border */
		       e.Graphics.DrawRectangle(borderColor, new Rectangle(0, 0, this.Width-1, this.Height - 1)); 
		       
		       StringFormat strFormat = new StringFormat();
		       strFormat.Alignment = StringAlignment.Center;
		       strFormat.LineAlignment = StringAlignment.Center;
		       // Show renders an ampersand in Text as an underline under the following character.
		       strFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
		       Brush brush = new SolidBrush(this.ForeColor);
		       
		       
		       e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
		       e.Graphics.DrawString(this.Text,this.Font, brush, this.ClientRectangle,strFormat);
		       // Brush, format, gradient and pen are created on every paint and released here.
		       brush.Dispose();
		       strFormat.Dispose();
		       linGrBrush.Dispose();
		       borderColor.Dispose();
		     
		       // optional Image 
		       if (this.Image != null)
		          e.Graphics.DrawImage(this.Image, (this.Image.Width/2), (this.Image.Height/2));
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			// Each mouse handler sets its flag before Invalidate, so the repaint it queues sees
			// the new state, and then calls the base method.
			pressed = true; 
		  	this.Invalidate();
		  	base.OnMouseDown(e);
		}
		
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
		  	pressed = false; 
		  	this.Invalidate();
		  	base.OnMouseUp(e);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
		  	bInRegion = true; 
		  	this.Invalidate();
		  	base.OnMouseEnter(e);
		}
		
		protected override void OnMouseLeave(EventArgs e)
		{
		  	bInRegion = false;
		  	this.Invalidate();
		  	base.OnMouseLeave(e);
		}
		
		protected override void Dispose (bool disposing)
        {
            // components stays null unless InitializeComponent has run, and the constructor never
            // calls it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
		
	}
}
