using System.Drawing;
using Tao.OpenGl;

namespace すきごせ
{
    /// <summary>
    /// One box of a model: w×h×d, its corner at (ox, oy, oz) from its rotation point (x, y, z), in
    /// the model's y-down coordinates. Its faces take the skin's box layout from texturePoint.
    /// </summary>
    public class GlBox
    {
        public Point texturePoint;
        public bool mirror;
        public double scale = 1;
        public double angleX, angleY, angleZ;

        private double w, h, d, x, y, z, ox, oy, oz;

        public GlBox(double w, double h, double d, double x, double y, double z, double ox, double oy, double oz)
        {
            this.w = w; this.h = h; this.d = d;
            this.x = x; this.y = y; this.z = z;
            this.ox = ox; this.oy = oy; this.oz = oz;
        }

        public GlBox(double w, double h, double d, double x, double y, double z, double ox, double oy, double oz, double scale)
            : this(w, h, d, x, y, z, ox, oy, oz)
        {
            this.scale = scale;
        }

        public void setAngle(double x, double y, double z)
        {
            angleX = x; angleY = y; angleZ = z;
        }

        /// <summary>
        /// textured turns the skin texture on for this box, or off.
        /// </summary>
        public void render(bool textured)
        {
            if (textured) Gl.glEnable(Gl.GL_TEXTURE_RECTANGLE_ARB); else Gl.glDisable(Gl.GL_TEXTURE_RECTANGLE_ARB);
            Gl.glPushMatrix();
            Gl.glTranslated(x, y, z);
            Gl.glRotated(angleZ, 0, 0, 1);
            Gl.glRotated(angleY, 0, 1, 0);
            Gl.glRotated(angleX, 1, 0, 0);
            Gl.glScaled(scale, scale, scale);
            double x1 = ox + w, y1 = oy + h, z1 = oz + d;
            Gl.glBegin(Gl.GL_QUADS);
            face(0, 0, -1, 0, ox, oy, oz, x1, oy, oz, x1, oy, z1, ox, oy, z1);
            face(1, 0, 1, 0, ox, y1, oz, x1, y1, oz, x1, y1, z1, ox, y1, z1);
            face(2, -1, 0, 0, ox, oy, oz, ox, y1, oz, ox, y1, z1, ox, oy, z1);
            face(3, 0, 0, -1, ox, oy, oz, x1, oy, oz, x1, y1, oz, ox, y1, oz);
            face(4, 1, 0, 0, x1, oy, oz, x1, y1, oz, x1, y1, z1, x1, oy, z1);
            face(5, 0, 0, 1, ox, oy, z1, x1, oy, z1, x1, y1, z1, ox, y1, z1);
            Gl.glEnd();
            Gl.glPopMatrix();
        }

        /// <summary>
        /// Faces: 0 top, 1 bottom, 2 right side (-x), 3 front (-z), 4 left side (+x), 5 back; v
        /// holds the four corners.
        /// </summary>
        private void face(int f, double nx, double ny, double nz, params double[] v)
        {
            Gl.glNormal3d(nx, ny, nz);
            // A mirrored box takes its pieces as if reflected in x: the sides swap.
            if (mirror && (f == 2 || f == 4)) f = 6 - f;
            for (int i = 0; i < 12; i += 3)
            {
                double px = mirror ? 2 * ox + w - v[i] : v[i], py = v[i + 1] - oy, pz = v[i + 2] - oz;
                double u = texturePoint.X, t = texturePoint.Y + d + py;
                switch (f)
                {
                    case 0: u += d + px - ox; t = texturePoint.Y + d - pz; break;
                    case 1: u += d + w + px - ox; t = texturePoint.Y + d - pz; break;
                    case 2: u += d - pz; break;
                    case 3: u += d + px - ox; break;
                    case 4: u += d + w + pz; break;
                    case 5: u += 2 * d + w + ox + w - px; break;
                }
                Gl.glTexCoord2d(u, t);
                Gl.glVertex3d(v[i], v[i + 1], v[i + 2]);
            }
        }
    }
}
