/*
 * Gives each of nine host colour channels (red, green and blue for eye, hair and cloth) a random
 * value, then refreshes the host preview; Name and Version return fixed text and Load does
 * nothing.
 */
using System;
using SukigosePlugin;

namespace RandomColor
{
    public class RandomColorPlugin : IPlugin
    {
        #region IPlugin メンバ

        public string Name
        {
            get { return "色ランダムプラグイン"; }
        }

        public string Version
        {
            get { return "1.0"; }
        }

        public void Load()
        {
            
        }

        public void Run(Sukigose _host)
        {
            Random r = new Random();

            SukigoseColor[] colors=new SukigoseColor[] { 
                SukigoseColor.EyeR,
                SukigoseColor.EyeG,
                SukigoseColor.EyeB,
                SukigoseColor.HairR,
                SukigoseColor.HairG,
                SukigoseColor.HairB,
                SukigoseColor.ClothR,
                SukigoseColor.ClothG,
                SukigoseColor.ClothB };
            foreach (var item in colors)
            {
                // Next(50) excludes 50, so each channel gets an independent value from 0 to 49.
                _host.SetColorValue(r.Next(50), item);
            }
            // Called only once, after all nine values are set.
            _host.PreviewUpdate();
        }

        #endregion
    }
}
