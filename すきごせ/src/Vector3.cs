/*
 * Holds three angles, used by the loader and ModelCustom for default part poses.
 */
namespace すきごせ
{
    public class Vector3
    {
        public double angleX;
        public double angleY;
        public double angleZ;

        public Vector3(double x, double y, double z)
        {
            angleX = x;
            angleY = y;
            angleZ = z;
        }
    }
}
