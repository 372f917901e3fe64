using System;
using System.Windows;
using Unity;
using Alvario.Infrastructure.Interfaces;
using Alvario.Infrastructure.WindowsHelper;
using Alvario.Modules.DebugMode;

namespace Alvario
{
    /// <summary>
    /// The host's part: it hands in the hidden-debug operation, registers and starts the debug-mode
    /// module, and opens the debug window when the machine is in debug mode.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            var application = new Application();
            var container = new UnityContainer();
            container.RegisterType<IHideDebugModeOperation, HideDebugModeOperation>();
            new DebugModeModule().Register(container);

            var debugModeOperation = container.Resolve<IDebugModeOperation>();
            var controller = (IController)debugModeOperation;
            controller.Initialize();
            controller.Run();

            if (debugModeOperation.IsDebugMode)
            {
                debugModeOperation.ShowDebugModeWindow();
                application.Run();
            }
        }
    }
}
