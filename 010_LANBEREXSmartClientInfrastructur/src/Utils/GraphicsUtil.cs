using System;
using System.Drawing;

namespace LANBEREX.SmartClient.Infrastructure.Library
{
    /// <summary>
    /// Display measures for sizing controls laid out at 96 dots per inch.
    /// </summary>
    public static class GraphicsUtil
    {
        /// <summary>
        /// The screen's dots per inch over 96: 1 at 100% display scaling, 1.5 at 150%.
        /// </summary>
        public static float GetScalingFactor()
        {
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                return graphics.DpiX / 96f;
            }
        }
    }
}
