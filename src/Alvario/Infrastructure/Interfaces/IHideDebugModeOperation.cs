/*
 * Clears the stored flags; HideDebugModeOperation deletes the whole registry key and tolerates its
 * absence.
 */
namespace Alvario.Infrastructure.Interfaces
{
    public interface IHideDebugModeOperation
    {
        void ResetStoreValue();
    }
}
