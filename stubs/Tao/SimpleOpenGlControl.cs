// Stand-in for the Tao framework's Tao.Platform.Windows.SimpleOpenGlControl, which no registry
// serves: a control that, under Mono's X11 Windows Forms, makes a GLX context for its own window
// with the machine's libGL and Xlib.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Tao.Platform.Windows
{
    public class SimpleOpenGlControl : UserControl
    {
        IntPtr display, context;

        public SimpleOpenGlControl()
        {
            // OpenGL draws every pixel, so Windows Forms paints no background over it.
            SetStyle(ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            display = XOpenDisplay(IntPtr.Zero);
            // GLX_RGBA, GLX_DOUBLEBUFFER, GLX_DEPTH_SIZE 16, None
            IntPtr visual = glXChooseVisual(display, XDefaultScreen(display), new[] { 4, 5, 12, 16, 0 });
            context = glXCreateContext(display, visual, IntPtr.Zero, true);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            glXMakeCurrent(display, IntPtr.Zero, IntPtr.Zero);
            glXDestroyContext(display, context);
            XCloseDisplay(display);
            base.OnHandleDestroyed(e);
        }

        public void MakeCurrent()
        {
            glXMakeCurrent(display, Handle, context);
        }

        public void SwapBuffers()
        {
            glXSwapBuffers(display, Handle);
        }

        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] static extern int XDefaultScreen(IntPtr display);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);
        [DllImport("libGL.so.1")] static extern IntPtr glXChooseVisual(IntPtr display, int screen, int[] attributes);
        [DllImport("libGL.so.1")] static extern IntPtr glXCreateContext(IntPtr display, IntPtr visual, IntPtr share, bool direct);
        [DllImport("libGL.so.1")] static extern void glXDestroyContext(IntPtr display, IntPtr context);
        [DllImport("libGL.so.1")] static extern bool glXMakeCurrent(IntPtr display, IntPtr drawable, IntPtr context);
        [DllImport("libGL.so.1")] static extern void glXSwapBuffers(IntPtr display, IntPtr drawable);
    }
}
