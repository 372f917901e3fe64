/*
 * Lets a module add its types to a Unity container before anything resolves them.
 */
using Unity;

namespace Alvario.Infrastructure.Interfaces
{
    public interface IModule
    {
        void Register(IUnityContainer container);
    }
}
