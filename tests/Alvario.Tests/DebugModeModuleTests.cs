/*
 * Checks the debug-mode module's registrations through a fresh container in each test: one shared
 * controller, GA-log notifications delivered in order, and a refused activation check.
 */
using System.Collections.Generic;
using Unity;
using Alvario.Infrastructure.Interfaces;
using Alvario.Modules.DebugMode;
using Xunit;

namespace Alvario.Tests
{
    public class DebugModeModuleTests
    {
        /// <summary>
        /// Each test gets its own container, so a singleton from one test never leaks into another.
        /// </summary>
        private static IUnityContainer RegisteredContainer()
        {
            var container = new UnityContainer();
            new DebugModeModule().Register(container);
            return container;
        }

        [Fact]
        public void EveryResolveGivesTheSameController()
        {
            var container = RegisteredContainer();

            // Passes only if the module registers the operation as a single shared instance.
            Assert.Same(container.Resolve<IDebugModeOperation>(), container.Resolve<IDebugModeOperation>());
        }

        [Fact]
        public void SetGaLogReachesSubscribersWithItsValue()
        {
            var operation = RegisteredContainer().Resolve<IDebugModeOperation>();
            var received = new List<bool>();
            operation.GALogStatusChange += (sender, args) => received.Add(args.IsEnableGaLog);

            operation.SetGaLog(true);
            operation.SetGaLog(false);

            // Two calls must give two notifications, in call order, each carrying its argument.
            Assert.Equal(new[] { true, false }, received);
        }

        [Fact]
        public void CheckActivationIsRefusedByTheLicenceService()
        {
            // The activation delegate of the licence classes here returns 0, which must read as
            // not activated.
            Assert.False(RegisteredContainer().Resolve<IDebugModeOperation>().CheckActivation());
        }
    }
}
