// Stand-in for the larger program's clean and dialog windows, which are not part of this code:
// each shows a message box that names the window it stands for.
using System.Windows;

namespace Alvario.Infrastructure
{
    public class FakeCallWindows
    {
        public static FakeCallWindows Current { get; } = new FakeCallWindows();

        public void ShowCleanWindows(object parameter)
        {
            MessageBox.Show("The program's clean windows would open here.", "Clean Windows");
        }

        public void ShowDialogWindows(object parameter)
        {
            MessageBox.Show("The program's dialog windows would open here.", "Dialog Windows");
        }
    }
}
