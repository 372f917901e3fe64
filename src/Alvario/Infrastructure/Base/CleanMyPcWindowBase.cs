using System.Windows;

namespace Alvario.Infrastructure.Base
{
    /// <summary>
    /// Base of the program's windows.
    /// </summary>
    public class CleanMyPcWindowBase : Window
    {
    }
}
