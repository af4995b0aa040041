/*
 * Uploads an image as an OpenGL rectangle texture and keeps the generated texture name in name[0];
 * Disponse deletes that texture again. Construction needs a current OpenGL context, because it
 * calls glGenTextures.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Tao.OpenGl;

namespace すきごせ
{
    public class Texture
    {
        private Image image;
        public UInt32[] name;

        public Texture(String path)
        {
            // The path constructor disposes its own image after upload, while the Image
            // constructor leaves that image to the caller.
            image = Image.FromFile(path);
            init();
            image.Dispose();
        }

        public Texture(Image image)
        {
            this.image = image;
            init();
        }

        private void init()
        {
            using Bitmap bitmap = new Bitmap(image);

            // Copying into a new Bitmap and locking it as 32bpp ARGB gives four bytes per pixel
            // whatever the source format, with rows width*4 bytes long, so the buffer size below
            // matches.
            BitmapData bitmapData = bitmap.LockBits(
                    new Rectangle(new Point(), bitmap.Size),
                    ImageLockMode.ReadOnly,
                    PixelFormat.Format32bppArgb);

            Byte[] imgData = new Byte[bitmap.Width * bitmap.Height * 4];//透けさせる場合は*4以上
            Marshal.Copy(bitmapData.Scan0, imgData, 0, imgData.Length);
            bitmap.UnlockBits(bitmapData);

            //blue red の値を入れ替え
            byte temp;
            int index;
            // In memory, Format32bppArgb is laid out as B,G,R,A; swapping bytes 0 and 2 gives the
            // R,G,B,A order that GL_RGBA expects.
            for (int i = 0; i < bitmap.Width * bitmap.Height; ++i)
            {
                index = i * 4;

                temp = imgData[index];

                imgData[index] = imgData[index + 2];
                imgData[index + 2] = temp;
            }

            name = new UInt32[1];

            Gl.glGenTextures(1, name);
            // The rectangle target takes non-power-of-two sizes and addresses texels by pixel
            // coordinates rather than 0..1.
            Gl.glBindTexture(Gl.GL_TEXTURE_RECTANGLE_ARB, name[0]);
            Gl.glPixelStorei(Gl.GL_UNPACK_ALIGNMENT, 1);
            Gl.glTexImage2D(Gl.GL_TEXTURE_RECTANGLE_ARB, 0, 4, bitmap.Width, bitmap.Height,
                    0, Gl.GL_RGBA, Gl.GL_UNSIGNED_BYTE, imgData);
            // Nearest filtering keeps each texel a hard-edged block when magnified.
            Gl.glTexParameteri(Gl.GL_TEXTURE_RECTANGLE_ARB, Gl.GL_TEXTURE_MIN_FILTER, Gl.GL_NEAREST);
            Gl.glTexParameteri(Gl.GL_TEXTURE_RECTANGLE_ARB, Gl.GL_TEXTURE_MAG_FILTER, Gl.GL_NEAREST);

        }

        public void Disponse()
        {
            Gl.glDeleteTextures(1, name);
        }
    }
}
