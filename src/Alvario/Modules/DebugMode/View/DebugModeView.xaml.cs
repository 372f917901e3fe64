/*
 * Code-behind for the debug-mode window; the constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;
using Alvario.Infrastructure.Base;

namespace Alvario.Modules.DebugMode.View
{
    /// <summary>
    /// DebugModeView.xaml 的交互逻辑
    /// </summary>
    public partial class DebugModeView : CleanMyPcWindowBase
    {
        public DebugModeView()
        {
            InitializeComponent();
        }
    }
}
