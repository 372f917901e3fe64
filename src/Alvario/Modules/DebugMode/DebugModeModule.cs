/*
 * Registers the debug-mode types with Unity: the controller as a container-controlled singleton,
 * so every IDebugModeOperation resolve shares one instance and its subscribers; the view model
 * gets a new instance per resolve.
 */
using Unity;
using Alvario.Infrastructure.Interfaces;
using Alvario.Modules.DebugMode.Interfaces;
using Alvario.Modules.DebugMode.ViewModel;
using Alvario.Modules.DebugMode.View;

namespace Alvario.Modules.DebugMode
{
    public class DebugModeModule : IModule
    {
        public void Register(IUnityContainer container)
        {
            container.RegisterType(typeof(Alvario.Infrastructure.Interfaces.IDebugModeOperation), typeof(DebugModeController), new Unity.Lifetime.ContainerControlledLifetimeManager());
            container.RegisterType(typeof(Alvario.Modules.DebugMode.Interfaces.IDebugModeViewModel), typeof(Alvario.Modules.DebugMode.ViewModel.DebugModeViewModel));
        }
    }
}
