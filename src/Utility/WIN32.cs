using System;
using System.Runtime.InteropServices;

namespace Framework.UIComponent.Utility
{
    /// <summary>
    /// Native window calls. Where the system lacks one (for example outside Windows), the call
    /// does nothing: windows show and hide without animation and composition reads as off.
    /// </summary>
    public class WIN32
    {
        [DllImport("user32.dll", EntryPoint = "AnimateWindow")]
        private static extern bool NativeAnimateWindow(IntPtr hWnd, int time, int flags);

        [DllImport("dwmapi.dll", EntryPoint = "DwmIsCompositionEnabled")]
        private static extern int NativeDwmIsCompositionEnabled(out bool enabled);

        public static bool AnimateWindow(IntPtr hWnd, int time, int flags)
        {
            try
            {
                return NativeAnimateWindow(hWnd, time, flags);
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
            catch (DllNotFoundException)
            {
                return false;
            }
        }

        public static bool DwmIsCompositionEnabled()
        {
            bool enabled = false;
            try
            {
                // A failed call (non-zero HRESULT) leaves enabled false.
                if (NativeDwmIsCompositionEnabled(out enabled) != 0)
                    enabled = false;
            }
            catch (EntryPointNotFoundException)
            {
            }
            catch (DllNotFoundException)
            {
            }
            return enabled;
        }
    }
}
