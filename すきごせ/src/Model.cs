/*
 * Abstract base for models that draw themselves with OpenGL.
 */
using Tao.OpenGl;

namespace すきごせ
{
    public abstract class Model
    {
        public abstract void render();
    }
}
