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

            // The first entry is default(SukigoseColor), so nine slots are set including the
            // enum's zero value.
            SukigoseColor[] colors=new SukigoseColor[] { 
                default(SukigoseColor),
                SukigoseColor.Co1,
                SukigoseColor.Co2,
                SukigoseColor.Co3,
                SukigoseColor.Co4,
                SukigoseColor.Co5,
                SukigoseColor.Co6,
                SukigoseColor.Co7,
                SukigoseColor.Co8 };
            foreach (var item in colors)
            {
                // Random.Next(50) excludes its upper bound, so each slot gets 0 to 49.
                _host.SetColorValue(r.Next(50), item);
            }
            // Refresh the preview only after all nine slots are set.
            _host.PreviewUpdate();
        }

        #endregion
    }
}
