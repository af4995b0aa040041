namespace すきごせ
{
    /// <summary>
    /// Holds three rotation angles, used as a part's default pose.
    /// </summary>
    public class Vector3
    {
        public double angleX;
        public double angleY;
        public double angleZ;

        public Vector3(double par1, double par2, double par3)
        {
            angleX = par1;
            angleY = par2;
            angleZ = par3;
        }
    }
}
