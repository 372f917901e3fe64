/*
 * Carries the GA-log on/off value that SetGaLog passes to GALogStatusChange subscribers; it is
 * fixed at construction.
 */
using System;

namespace Alvario.Infrastructure
{
    public class GALogEventArgs : EventArgs
    {
        public GALogEventArgs(bool isEnableGaLog)
        {
            IsEnableGaLog = isEnableGaLog;
        }

        public bool IsEnableGaLog { get; }
    }
}
