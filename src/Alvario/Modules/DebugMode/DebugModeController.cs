/*
 * Decides at startup whether debug mode is on and, when it is, has the debug view model load its
 * settings. Initialize resolves the view model from the Unity container and then reads a
 * LocalMachine registry value; only an integer value of 1 turns debug mode on. The Load*
 * properties keep settings in plain fields with no change notification, while IsDebugMode raises
 * PropertyChanged when set. SetGaLog forwards a flag to GALogStatusChange subscribers, and
 * CheckActivation reports whether an activation delegate returns 1.
 */
using DevMateKit.DMActivation.API;
using Unity;
using Microsoft.Win32;
using Alvario.Common;
using Alvario.Infrastructure;
using Alvario.Infrastructure.Interfaces;
using Alvario.Modules.DebugMode.Interfaces;
using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace Alvario.Modules.DebugMode
{
    internal class DebugModeController : ViewModelBase, IDebugModeOperation, IController
    {
        /// <summary>
        /// Starts with an empty handler, so raising the event needs no null check even when nobody
        /// has subscribed.
        /// </summary>
        public event EventHandler<GALogEventArgs> GALogStatusChange = (s, a) => { };
        private readonly IUnityContainer container;
        /// <summary>
        /// Null until Initialize runs, so ShowDebugModeWindow and DebugModeInitialize depend on
        /// Initialize having been called first.
        /// </summary>
        private IDebugModeViewModel _debugModeViewModel;
        private bool _isDebugMode = false;

        private bool _loadIsUseGaCode = false;
        private string _loadGaCode;

        private bool _loadIsUseMixPanelCode = false;
        private string _loadMixPanelCode;

        private bool _loadIsEnableMixpanelLog = false;
        private bool _loadIsEnableDataHubLog = false;
        private bool _loadIsEnableGaLog = false;
        private bool _loadIsCrashMe = false;
        private bool _loadIsTestUpdate = false;
        private bool _loadIsFakeClean = false;

        public DebugModeController(IUnityContainer container)
        {
            this.container = container;
        }

        public void Initialize()
        {
            // Resolved before DebugModeInitialize because that step calls LoadDebugModeSettings on
            // this instance.
            _debugModeViewModel = container.Resolve<IDebugModeViewModel>();
            DebugModeInitialize();
        }

        /// <summary>
        /// Does nothing; all setup happens in Initialize.
        /// </summary>
        public void Run()
        {
        }

        public bool CheckActivation()
        {
            DevMateCmpc.Current.CheckDevMate();

            try
            {
                // Looks up a delegate by a numeric key; if it is absent or is not a Func<int>,
                // func is null and Invoke throws, which the empty catch turns into a false result.
                var func = ActivationFramework.Current.FindDelegate(14027587) as Func<int>;

                // Only a result of exactly 1 counts as activated; any other value, or any
                // exception, falls through to false.
                if (func.Invoke() == 1)
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        #region Public Property

        public bool IsDebugMode
        {
            get { return _isDebugMode; }
            // Private setter, so only DebugModeInitialize changes the value, and each set raises
            // PropertyChanged even when the value is unchanged.
            private set
            {
                _isDebugMode = value;
                this.RaisePropertyChanged(() => IsDebugMode);
            }
        }

        /// <summary>
        /// Like the other Load* properties, this only wraps a field and raises no change
        /// notification, so bound views do not refresh when it is set.
        /// </summary>
        public bool LoadIsUseGaCode
        {
            get
            {
                return _loadIsUseGaCode;
            }
            set
            {
                _loadIsUseGaCode = value;
            }
        }

        public string LoadGaCode
        {
            get
            {
                return _loadGaCode;
            }
            set
            {
                _loadGaCode = value;
            }
        }

        public bool LoadIsEnableGaLog
        {
            get
            {
                return _loadIsEnableGaLog;
            }
            set
            {
                _loadIsEnableGaLog = value;
            }
        }

        public bool LoadIsEnableMixpanelLog
        {
            get
            {
                return _loadIsEnableMixpanelLog;
            }
            set
            {
                _loadIsEnableMixpanelLog = value;
            }
        }

        public bool LoadIsEnableDataHubLog
        {
            get
            {
                return _loadIsEnableDataHubLog;
            }
            set
            {
                _loadIsEnableDataHubLog = value;
            }
        }

        public bool LoadIsCrashMe
        {
            get
            {
                return _loadIsCrashMe;
            }
            set
            {
                _loadIsCrashMe = value;
            }
        }

        public bool LoadIsTestUpdate
        {
            get
            {
                return _loadIsTestUpdate;
            }
            set
            {
                _loadIsTestUpdate = value;
            }
        }

        public bool LoadIsFakeClean
        {
            get
            {
                return _loadIsFakeClean;
            }
            set
            {
                _loadIsFakeClean = value;
            }
        }

        public bool LoadIsUseMixPanelCode
        {
            get
            {
                return _loadIsUseMixPanelCode;
            }
            set
            {
                _loadIsUseMixPanelCode = value;
            }
        }

        public string LoadMixPanelCode
        {
            get
            {
                return _loadMixPanelCode;
            }
            set
            {
                _loadMixPanelCode = value;
            }
        }
        #endregion

        /// <summary>
        /// Raises GALogStatusChange synchronously on the caller's thread, wrapping the flag in
        /// GALogEventArgs.
        /// </summary>
        public void SetGaLog(bool value)
        {
            GALogStatusChange(this, new GALogEventArgs(value));
        }

        public void ShowDebugModeWindow()
        {
            _debugModeViewModel.Show();
        }

        private void DebugModeInitialize()
        {
            // Assigned through the property so PropertyChanged fires; settings load only when the
            // registry turns debug mode on.
            IsDebugMode = GetDebugMode();
            if (IsDebugMode)
            {
                _debugModeViewModel.LoadDebugModeSettings();
            }
        }

        private bool GetDebugMode()
        {
            int value = 0;
            string valueName = "DebugMode";
            RegistryKey registryKey = null;
            try
            {
                registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Alvario\\AlvarioMs");
                if (registryKey != null)
                {
                    List<string> list = new List<string>(registryKey.GetValueNames());
                    // Checking the value names first keeps GetValue from being called for an
                    // absent value, where it would return null and ToString would throw.
                    if (list.Contains(valueName))
                    {
                        // A DWORD 1 or the string "1" gives true; a DWORD 0 or 2, or a string such
                        // as "yes", gives false.
                        if (int.TryParse(registryKey.GetValue(valueName).ToString(), out value) && value == 1)
                        {
                            return true;
                        }
                    }
                }
            }
            finally
            {
                // Runs on every path, including the early return true; exceptions from OpenSubKey
                // are not caught and reach Initialize's caller.
                if (registryKey != null)
                {
                    registryKey.Close();
                }
            }

            return false;
        }
    }
}
