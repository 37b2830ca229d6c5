/*
 * Extends the XNA graphics device manager with an optional widescreen-only filter. When
 * WideScreenOnly is set, RankDevices removes, in place, every full-screen candidate whose
 * back-buffer width-to-height ratio is below 1.6. Windowed candidates are always kept.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace WindowsGame1
{
    public class CustomGraphicsDeviceManager : GraphicsDeviceManager
    {


        private bool wideScreenOnly = false;
        /// <summary>
        /// Minimum width-to-height ratio a full-screen mode needs to survive the filter; 1.6
        /// matches a 16:10 mode exactly.
        /// </summary>
        private static float WideScreenRatio = 1.6F;

        public CustomGraphicsDeviceManager(Game game)
                 : base(game)
        {

        }
        public bool WideScreenOnly
        {
            get { return wideScreenOnly; }
            set { wideScreenOnly = value; }
        }
        protected void RankDevices(List<GraphicsDeviceInformation> foundDevices)
        {

            if (wideScreenOnly == true)
            {

                // The index advances only when an entry is kept, because RemoveAt shifts the next
                // candidate into slot i.
                for (int i = 0; i < foundDevices.Count; )
                {

                    PresentationParameters pp = foundDevices[i].PresentationParameters;
                    if (pp.IsFullScreen == true)
                    {

                        // The cast avoids integer division: 1280x800 gives 1.6 and is kept, while
                        // 1024x768 gives about 1.33 and is removed.
                        float mode_WideScreenRatio = (float)pp.BackBufferWidth / pp.BackBufferHeight;
                        if (mode_WideScreenRatio < WideScreenRatio)
                        {
                            foundDevices.RemoveAt(i);
                        }
                        else
                        {
                            i++;
                        }
                    }
                    else
                        i++;
                }
            }
        }
    }
}
