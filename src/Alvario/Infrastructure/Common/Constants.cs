/*
 * Groups the program's fixed strings by use: analytics codes, names of per-user registry flags,
 * helper-program command-line switches and the program's file name. The nested static classes only
 * scope the names. Every member is a compile-time constant, so it is copied into each assembly
 * that reads it, and changing one means rebuilding those assemblies.
 */
namespace Alvario.Common
{
    public static class Constants
    {
        public static class CodeAnalysis
        {
            public static class ConstantString
            {
                // The analytics codes used while the debug settings name no others.
                public const string OriginalGaCode = "UA-00000000-1";
                public const string OriginalMixpanelCode = "00000000000000000000000000000000";
            }
        }

        /// <summary>
        /// Names of the values that RegistryHelper keeps.
        /// </summary>
        public static class RegKey
        {
            /// <summary>
            /// Each name becomes a DWORD value under HKCU\Software\Alvario\AlvarioMs through
            /// RegistryHelper.SetDataValue. CheckTutorialBoolValue reads it as true only when it
            /// equals 1, and an absent value reads as false.
            /// </summary>
            public const string RegistryTutorial = "RegistryTutorial";
            public const string CompleteUninstallTutorial = "CompleteUninstallTutorial";
            public const string ExtensionTutorial = "ExtensionTutorial";
            public const string PrivacyGuardTutorial = "PrivacyGuardTutorial";
            public const string AutorunTutorial = "AutorunTutorial";
        }

        /// <summary>
        /// Command-line arguments of the helper programs.
        /// </summary>
        public static class Arguments
        {
            /// <summary>
            /// Each switch is a single command-line token, so a value with spaces would split
            /// unless quoted.
            /// </summary>
            public const string ReminderPreventUninstallTutorialArgument = "-PreventUninstallTutorial";
            public const string ReminderShowBrowserChangedArgument = "-ShowBrowserChanged";
            public const string ReminderShowGarbageCleanArgument = "-ShowGarbageClean";
            public const string ReminderShowOptimizePerformanceArgument = "-ShowOptimizePerformance";
            public const string ReminderShowScreenCaptureShieldArgument = "-ShowScreenCaptureShield";
            public const string ReminderShowWindowsRestorePointArgument = "-ShowWindowsRestorePoint";
            public const string SecureEraseDropAgentArgument = "-SecureEraseDropAgent";
        }

        /// <summary>
        /// The leading backslash suits plain concatenation with a folder path; Path.Combine would
        /// treat it as rooted and drop the folder.
        /// </summary>
        public static class SystemUtility
        {
            /// <summary>
            /// The program's start, relative to its folder.
            /// </summary>
            public const string Program = "\\AlvarioMs.exe";
        }
    }
}
