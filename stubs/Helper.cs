// Stand-in for Framework.Library.Helper, part of a library that is not in this repository.
// Only the member the dialogs call is here.
using System;

namespace Framework.Library
{
    public class Helper
    {
        /// <summary>
        /// True on Windows Vista and later, the Windows versions the dialog frame was made for.
        /// </summary>
        public static bool IsOSSupported()
        {
            OperatingSystem os = Environment.OSVersion;
            return os.Platform == PlatformID.Win32NT && os.Version.Major >= 6;
        }
    }
}
