/*
 * Two-step start: Program calls Initialize and then Run on the resolved debug-mode operation.
 */
namespace Alvario.Infrastructure.Interfaces
{
    public interface IController
    {
        void Initialize();

        void Run();
    }
}
