using System;

namespace Alvario.Modules.DebugMode
{
    /// <summary>
    /// The debug settings as they are kept in the settings file.
    /// </summary>
    [Serializable]
    public class DebugSettings
    {
        public string GaCode { get; set; }

        public string MixpanelCode { get; set; }

        public bool IsUseGaCode { get; set; }

        public bool IsUseMixpanelCode { get; set; }

        public bool IsEnableGaLog { get; set; }

        public bool IsEnableMixpanelLog { get; set; }

        public bool IsEnableDataHubLog { get; set; }

        public bool IsCrashMe { get; set; }

        public bool IsTestUpdate { get; set; }

        public bool IsFakeClean { get; set; }
    }
}
