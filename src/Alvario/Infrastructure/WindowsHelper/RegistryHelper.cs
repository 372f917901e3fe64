using System;
using Microsoft.Win32;

namespace Alvario.Infrastructure.WindowsHelper
{
    /// <summary>
    /// Keeps the program's per-user flags under HKCU\Software\Alvario\AlvarioMs.
    /// </summary>
    public static class RegistryHelper
    {
        internal const string KeyPath = "Software\\Alvario\\AlvarioMs";

        /// <summary>
        /// A missing key or value reads as false.
        /// </summary>
        public static bool CheckTutorialBoolValue(string name)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                return key != null && Convert.ToInt32(key.GetValue(name, 0)) == 1;
            }
        }

        /// <summary>
        /// Returns whether the value was written.
        /// </summary>
        public static bool SetDataValue(string name, bool value)
        {
            try
            {
                using (var key = Registry.CurrentUser.CreateSubKey(KeyPath))
                {
                    key.SetValue(name, value ? 1 : 0, RegistryValueKind.DWord);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
