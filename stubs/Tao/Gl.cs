// Stand-in for the Tao framework's Tao.OpenGl.Gl, which no registry serves: only the calls and
// constants that this project uses, each handed on to the machine's OpenGL (libGL.so.1).
using System;
using System.Runtime.InteropServices;

namespace Tao.OpenGl
{
    public static class Gl
    {
        /// <summary>
        /// Every call binds straight to libGL.so.1, so this stub loads only where that library
        /// exists; Tao's Gl names opengl32.dll and reaches libGL on other systems through a dll map
        /// in its config file.
        /// </summary>
        const string Lib = "libGL.so.1";

        public const int GL_FALSE = 0, GL_TRUE = 1;
        public const int GL_LINES = 0x0001, GL_QUADS = 0x0007;
        public const int GL_DEPTH_BUFFER_BIT = 0x0100, GL_COLOR_BUFFER_BIT = 0x4000;
        public const int GL_GREATER = 0x0204, GL_SRC_ALPHA = 0x0302, GL_ONE_MINUS_SRC_ALPHA = 0x0303;
        public const int GL_LIGHTING = 0x0B50, GL_DEPTH_TEST = 0x0B71, GL_NORMALIZE = 0x0BA1;
        public const int GL_ALPHA_TEST = 0x0BC0, GL_BLEND = 0x0BE2, GL_UNPACK_ALIGNMENT = 0x0CF5;
        public const int GL_UNSIGNED_BYTE = 0x1401, GL_MODELVIEW = 0x1700, GL_PROJECTION = 0x1701;
        public const int GL_RGBA = 0x1908, GL_NEAREST = 0x2600;
        public const int GL_TEXTURE_MAG_FILTER = 0x2800, GL_TEXTURE_MIN_FILTER = 0x2801;
        public const int GL_LIGHT0 = 0x4000, GL_TEXTURE_RECTANGLE_ARB = 0x84F5;

        [DllImport(Lib)] public static extern void glGenTextures(int n, UInt32[] textures);
        [DllImport(Lib)] public static extern void glDeleteTextures(int n, UInt32[] textures);
        [DllImport(Lib)] public static extern void glBindTexture(int target, UInt32 texture);
        [DllImport(Lib)] public static extern void glPixelStorei(int pname, int param);
        [DllImport(Lib)] public static extern void glTexImage2D(int target, int level, int internalformat, int width, int height, int border, int format, int type, byte[] pixels);
        [DllImport(Lib)] public static extern void glTexParameteri(int target, int pname, int param);
        [DllImport(Lib)] public static extern void glDepthMask(int flag);
        [DllImport(Lib)] public static extern void glEnable(int cap);
        [DllImport(Lib)] public static extern void glDisable(int cap);
        [DllImport(Lib)] public static extern void glBlendFunc(int sfactor, int dfactor);
        [DllImport(Lib)] public static extern void glAlphaFunc(int func, float reference);
        [DllImport(Lib)] public static extern void glViewport(int x, int y, int width, int height);
        [DllImport(Lib)] public static extern void glClearColor(float red, float green, float blue, float alpha);
        [DllImport(Lib)] public static extern void glClear(int mask);
        [DllImport(Lib)] public static extern void glMatrixMode(int mode);
        [DllImport(Lib)] public static extern void glLoadIdentity();
        [DllImport(Lib)] public static extern void glOrtho(double left, double right, double bottom, double top, double zNear, double zFar);
        [DllImport(Lib)] public static extern void glMultMatrixd(double[] m);
        [DllImport(Lib)] public static extern void glPushMatrix();
        [DllImport(Lib)] public static extern void glPopMatrix();
        [DllImport(Lib)] public static extern void glTranslated(double x, double y, double z);
        [DllImport(Lib)] public static extern void glRotated(double angle, double x, double y, double z);
        [DllImport(Lib)] public static extern void glScaled(double x, double y, double z);
        [DllImport(Lib)] public static extern void glBegin(int mode);
        [DllImport(Lib)] public static extern void glEnd();
        [DllImport(Lib)] public static extern void glColor3d(double red, double green, double blue);
        [DllImport(Lib)] public static extern void glNormal3d(double x, double y, double z);
        [DllImport(Lib)] public static extern void glTexCoord2d(double s, double t);
        [DllImport(Lib)] public static extern void glVertex3d(double x, double y, double z);
    }
}
