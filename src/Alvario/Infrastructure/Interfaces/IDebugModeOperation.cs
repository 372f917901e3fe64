/*
 * The Load properties match the DebugSettings fields one for one. Program reads IsDebugMode only
 * after Initialize and Run, then calls ShowDebugModeWindow before starting the WPF message loop.
 */
using System;

namespace Alvario.Infrastructure.Interfaces
{
    /// <summary>
    /// The debug-mode switches that the rest of the program reads.
    /// </summary>
    public interface IDebugModeOperation
    {
        event EventHandler<GALogEventArgs> GALogStatusChange;

        bool IsDebugMode { get; }

        bool LoadIsUseGaCode { get; set; }

        string LoadGaCode { get; set; }

        bool LoadIsEnableGaLog { get; set; }

        bool LoadIsEnableMixpanelLog { get; set; }

        bool LoadIsEnableDataHubLog { get; set; }

        bool LoadIsCrashMe { get; set; }

        bool LoadIsTestUpdate { get; set; }

        bool LoadIsFakeClean { get; set; }

        bool LoadIsUseMixPanelCode { get; set; }

        string LoadMixPanelCode { get; set; }

        /// <summary>
        /// Raises GALogStatusChange once per call, carrying the given value in GALogEventArgs.
        /// </summary>
        void SetGaLog(bool value);

        void ShowDebugModeWindow();

        bool CheckActivation();
    }
}
