using Microsoft.Win32;
using Alvario.Infrastructure.Interfaces;

namespace Alvario.Infrastructure.WindowsHelper
{
    public class HideDebugModeOperation : IHideDebugModeOperation
    {
        /// <summary>
        /// Removes every value that RegistryHelper stores, so each reads as unset.
        /// </summary>
        public void ResetStoreValue()
        {
            Registry.CurrentUser.DeleteSubKeyTree(RegistryHelper.KeyPath, false);
        }
    }
}
