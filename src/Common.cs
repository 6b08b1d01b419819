using System.Drawing;

namespace Framework.UIComponent
{
    /// <summary>
    /// Skin, control states and the colours shared by every control.
    /// </summary>
    public class Common
    {
        public enum SkinEnum
        {
            Consumer,
            Commercial,
        }

        public enum ControlStateEnum
        {
            NORMAL,
            HOVER,
            PRESSED,
            DISABLED,
        }

        private static SkinEnum skinStyle = SkinEnum.Commercial;

        /// <summary>
        /// The skin that controls read when they choose their art and text colours.
        /// </summary>
        public static SkinEnum SkinStyle
        {
            get { return skinStyle; }
            set { skinStyle = value; }
        }

        public static Color commonBackColor = Color.FromArgb(246, 246, 246);
        public static Color commonDisabledTextColor = Color.FromArgb(153, 153, 153);
        public static Color consumerEnabledTextColor = Color.FromArgb(36, 72, 12);
        public static Color commercialEnabledTextColor = Color.FromArgb(2, 41, 68);
    }
}
