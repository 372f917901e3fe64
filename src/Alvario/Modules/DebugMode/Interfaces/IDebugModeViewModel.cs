/*
 * Debug-mode window model: loads the stored debug settings and opens its window.
 */
namespace Alvario.Modules.DebugMode.Interfaces
{
    public interface IDebugModeViewModel
    {
        void Show();

        void LoadDebugModeSettings();
    }
}
