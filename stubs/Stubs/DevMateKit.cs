// Stand-in for the licence service, which is not part of this code. It always refuses: every
// activation check answers 0, so nothing counts as activated.
using System;

namespace DevMateKit.DMActivation.API
{
    public class DevMateCmpc
    {
        public static DevMateCmpc Current { get; } = new DevMateCmpc();

        public void CheckDevMate()
        {
        }
    }

    public class ActivationFramework
    {
        public static ActivationFramework Current { get; } = new ActivationFramework();

        public object FindDelegate(int id)
        {
            return new Func<int>(() => 0);
        }
    }
}
