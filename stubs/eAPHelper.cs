// Stand-in for Framework.Utility.eAPHelper, part of a library that is not in this repository.
// Only the member the controls call is here: it reads the DPI of the screen.
using System;
using System.Drawing;
using Framework.Library.Enum;

namespace Framework.Utility
{
    public class eAPHelper
    {
        /// <summary>
        /// The screen's DPI setting: Normal_125 from 120 dpi up, Setting_100 below.
        /// </summary>
        public static DPISetting GetDPISetting()
        {
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                return (g.DpiX >= 120) ? DPISetting.Normal_125 : DPISetting.Setting_100;
            }
        }
    }
}
