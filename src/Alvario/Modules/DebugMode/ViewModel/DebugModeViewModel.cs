/*
 * Backs a debug settings window. It loads saved debug flags and GaCode and MixpanelCode values
 * from a binary file and lets the bound view edit them. It then saves or reverts them, and picks
 * the button labels from how the edits differ from the last saved snapshot. Each setter of a saved
 * setting writes into the working DebugSettings and calls ExecuteState, which compares it field by
 * field with _debugSettingsTemp and picks Normal, SaveChange or SaveChangeAndRestart; the
 * ModeState setter then updates the button texts. Confirm writes the file, copies the values into
 * the snapshot and into IDebugModeOperation, and may restart the app, while Cancel pushes the
 * snapshot back through the setters. Tutorial flags skip this flow and go straight to the
 * registry, and the remaining commands start helper executables or call FakeCallWindows.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Unity;
using Alvario.Common;
using Alvario.Infrastructure;
using Alvario.Infrastructure.Base;
using Alvario.Infrastructure.Interfaces;
using Alvario.Infrastructure.WindowsHelper;
using Alvario.Modules.DebugMode.Interfaces;
using Alvario.Modules.DebugMode.View;

namespace Alvario.Modules.DebugMode.ViewModel
{
    /// <summary>
    /// Acts as the DataContext of every DebugModeView that Show creates, so the view binds directly
    /// to its public properties and command getters.
    /// </summary>
    internal class DebugModeViewModel : ViewModelBase, IDebugModeViewModel
    {
        /// <summary>
        /// Creates both settings objects empty and wires each command to its handler. No file is
        /// read here, so LoadDebugModeSettings has to run before the values mean anything. Setting
        /// ModeState to Normal at the end fills the initial button labels through SetModeState.
        /// </summary>
        public DebugModeViewModel(IUnityContainer container, IDebugModeOperation debugModeOperation)
        {

            this._container = container;
            this._debugModeOperation = debugModeOperation;

            this._debugSettings = new DebugSettings();
            this._debugSettingsTemp = new DebugSettings();

            this._buttonConfirmCommand = new CommandModel(ConfirmCommand);
            this._buttonCancelCommand = new CommandModel(CancelCommand);
            this._buttonCrashMeCommand = new CommandModel(CrashMeCommand);
            this._buttonShowDialogWindowsCommand = new CommandModel(ShowDialogWindows);
            this._buttonShowReminderWindowsCommand = new CommandModel(ShowReminderWindows);
            this._buttonShowAgentWindowsCommand = new CommandModel(ShowAgentWindows);
            this._buttonShowCleanWindowsCommand = new CommandModel(ShowCleanWindows);
            this._buttonResetStoreValueCommand = new CommandModel(ResetStoreValue);

            this.ModeState = DebugModeState.Normal;
        }


        /// <summary>
        /// With this constructor the container, the operation, both settings objects and the
        /// commands stay null. Any setter, Show or command used on such an instance throws a
        /// NullReferenceException.
        /// </summary>
        public DebugModeViewModel()
        { }

        private bool _isInitialize = false;
        private readonly IUnityContainer _container;
        private IDebugModeOperation _debugModeOperation = null;

        private string _gaCode;
        private bool _isUseGaCode;
        private bool _isEnableGaLog;

        private string _mixpanelCode;
        private bool _isUseMixpanelCode;
        private bool _isEnableMixpanelLog;

        private bool _isEnableDataHubLog;

        private bool _isCrashMe;
        private bool _isTestUpdate;
        private bool _isFakeClean;

        private bool _isChangeUseGaCode = false;
        private bool _isChangeGaCode = false;
        private bool _isChangeEnableGaLog = false;

        /// <summary>
        /// Starts at 1.0 and keeps its current value whenever GetScalingNumber throws during
        /// LoadDebugModeSettings.
        /// </summary>
        private double _scalingNumber = 1.0;
        private DebugModeState _modeState;
        private string _buttonConfirm;
        private string _buttonCancel;
        private bool _buttonConfirmVisibility;
        private bool _buttonCancelVisibility;

        private ICommand _buttonConfirmCommand;
        private ICommand _buttonCancelCommand;
        private ICommand _buttonCrashMeCommand;
        private ICommand _buttonShowDialogWindowsCommand;
        private ICommand _buttonShowReminderWindowsCommand;
        private ICommand _buttonShowAgentWindowsCommand;
        private ICommand _buttonShowCleanWindowsCommand;
        private ICommand _buttonShowWindowsCommand;
        private ICommand _buttonResetStoreValueCommand;


        /// <summary>
        /// The window last shown. Show replaces it with a new view once it is no longer visible.
        /// </summary>
        private DebugModeView _window;

        /// <summary>
        /// Working copy. Every setter of a saved setting writes here, and SaveDebugModeSettings
        /// writes this object to the file.
        /// </summary>
        private DebugSettings _debugSettings;
        /// <summary>
        /// Snapshot of the values last loaded or saved. The Change methods compare the working copy
        /// against it, and CancelDebugModeSettings restores from it.
        /// </summary>
        private DebugSettings _debugSettingsTemp;

        /// <summary>
        /// Name passed to BinaryFile for both reading and writing, so load and save always use the
        /// same file.
        /// </summary>
        private string FileName = "debug";

        bool _isRegistryTutorial;

        private bool _isCompleteUninstallTutorial;
        private bool _isExtensionTutorial;
        private bool _isPrivacyGuardTutorial;
        private bool _isAutorunTutorial;
        private bool _isShowHideDebugMode;

        public void Show()
        {
            // Unity's Resolve throws when the interface cannot be built, so IsShowHideDebugMode
            // becomes true only when the resolve succeeds. A failure is written to the console and
            // Show carries on. Nothing here sets the flag back to false.
            try
            {
                //Hide DebugMode
                var hideDebugModeOperation = _container.Resolve<IHideDebugModeOperation>();
                if (hideDebugModeOperation != null)
                {
                    IsShowHideDebugMode = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            // Reads the tutorial flags from the registry again on every Show, so changes made
            // elsewhere since the last opening are picked up.
            this.Initialize();

            // A closed WPF window cannot be shown again, so a view that is not visible is replaced
            // by a new one bound to this same view model. A visible view is reused and only
            // brought forward.
            if (_window == null)
            {
                this._window = new DebugModeView();
                this._window.DataContext = this;
            }
            else
            {
                if (_window.IsVisible == false)
                {
                    this._window = new DebugModeView();
                    this._window.DataContext = this;
                }

            }

            // Turning Topmost on and straight back off raises the window above the others without
            // leaving it pinned on top.
            _window.Topmost = true;
            _window.Show();
            _window.Topmost = false;
        }


        /// <summary>
        /// Copies the loaded values into four places: the backing fields, IDebugModeOperation, the
        /// working copy and the snapshot. Because the working copy and the snapshot end up equal,
        /// every Change method returns false afterwards. Any error other than a missing file is
        /// shown in a message box and stops the copying where it failed. ExecuteState is not
        /// called, so ModeState keeps its current value.
        /// </summary>
        public void LoadDebugModeSettings()
        {
            try
            {
                DebugSettings debugSettings = null;
                try
                {
                    debugSettings = BinaryFile.Instance.ReadFromBinaryFile<DebugSettings>(FileName);
                }
                catch (FileNotFoundException)
                {
                    // A missing file is created holding only the two default codes and then read
                    // back, so a first run continues on the same path as later runs. If that write
                    // or read-back throws, the outer catch shows the message.
                    var setting = new DebugSettings();
                    setting.GaCode = Constants.CodeAnalysis.ConstantString.OriginalGaCode;
                    setting.MixpanelCode = Constants.CodeAnalysis.ConstantString.OriginalMixpanelCode;
                    BinaryFile.Instance.WriteToBinaryFile<DebugSettings>(FileName, setting, false);
                    debugSettings = BinaryFile.Instance.ReadFromBinaryFile<DebugSettings>(FileName);
                }


                // Null codes are replaced with the defaults before anything is copied, so the
                // copies below get the default code instead of null.
                if (debugSettings != null)
                {
                    if (debugSettings.GaCode == null)
                    {
                        debugSettings.GaCode = Constants.CodeAnalysis.ConstantString.OriginalGaCode;
                    }

                    if (debugSettings.MixpanelCode == null)
                    {
                        debugSettings.MixpanelCode =
                            Constants.CodeAnalysis.ConstantString.OriginalMixpanelCode;
                    }

                    // Backing fields are set directly rather than through the properties, so
                    // loading does not run ExecuteState or mark the settings as changed.
                    _isUseGaCode = debugSettings.IsUseGaCode;
                    _gaCode = debugSettings.GaCode;

                    _isUseMixpanelCode = debugSettings.IsUseMixpanelCode;
                    _mixpanelCode = debugSettings.MixpanelCode;

                    _isEnableGaLog = debugSettings.IsEnableGaLog;
                    _isEnableMixpanelLog = debugSettings.IsEnableMixpanelLog;
                    _isEnableDataHubLog = debugSettings.IsEnableDataHubLog;
                    _isCrashMe = debugSettings.IsCrashMe;
                    _isTestUpdate = debugSettings.IsTestUpdate;
                    _isFakeClean = debugSettings.IsFakeClean;

                    // IDebugModeOperation receives the loaded values here, and
                    // SaveDebugModeSettings sends them again after each successful save. No other
                    // method in this class sets its Load properties.
                    _debugModeOperation.LoadIsUseGaCode = debugSettings.IsUseGaCode;
                    _debugModeOperation.LoadGaCode = debugSettings.GaCode;

                    _debugModeOperation.LoadIsUseMixPanelCode = debugSettings.IsUseMixpanelCode;
                    _debugModeOperation.LoadMixPanelCode = debugSettings.MixpanelCode;

                    _debugModeOperation.LoadIsEnableGaLog = debugSettings.IsEnableGaLog;
                    _debugModeOperation.LoadIsEnableDataHubLog = debugSettings.IsEnableDataHubLog;
                    _debugModeOperation.LoadIsEnableMixpanelLog = debugSettings.IsEnableMixpanelLog;

                    _debugModeOperation.LoadIsCrashMe = debugSettings.IsCrashMe;
                    _debugModeOperation.LoadIsTestUpdate = debugSettings.IsTestUpdate;
                    _debugModeOperation.LoadIsFakeClean = debugSettings.IsFakeClean;

                    _debugSettings.IsUseGaCode = debugSettings.IsUseGaCode;
                    _debugSettings.GaCode = debugSettings.GaCode;

                    _debugSettings.IsUseMixpanelCode = debugSettings.IsUseMixpanelCode;
                    _debugSettings.MixpanelCode = debugSettings.MixpanelCode;

                    _debugSettings.IsEnableGaLog = debugSettings.IsEnableGaLog;
                    _debugSettings.IsEnableDataHubLog = debugSettings.IsEnableDataHubLog;
                    _debugSettings.IsEnableMixpanelLog = debugSettings.IsEnableMixpanelLog;

                    _debugSettings.IsCrashMe = debugSettings.IsCrashMe;
                    _debugSettings.IsTestUpdate = debugSettings.IsTestUpdate;
                    _debugSettings.IsFakeClean = debugSettings.IsFakeClean;

                    // The snapshot gets the same values as the working copy. This is why
                    // ExecuteState reports Normal until a setter changes something.
                    _debugSettingsTemp.IsUseGaCode = debugSettings.IsUseGaCode;
                    _debugSettingsTemp.GaCode = debugSettings.GaCode;

                    _debugSettingsTemp.IsUseMixpanelCode = debugSettings.IsUseMixpanelCode;
                    _debugSettingsTemp.MixpanelCode = debugSettings.MixpanelCode;

                    _debugSettingsTemp.IsEnableGaLog = debugSettings.IsEnableGaLog;
                    _debugSettingsTemp.IsEnableDataHubLog = debugSettings.IsEnableDataHubLog;
                    _debugSettingsTemp.IsEnableMixpanelLog = debugSettings.IsEnableMixpanelLog;

                    _debugSettingsTemp.IsCrashMe = debugSettings.IsCrashMe;
                    _debugSettingsTemp.IsTestUpdate = debugSettings.IsTestUpdate;
                    _debugSettingsTemp.IsFakeClean = debugSettings.IsFakeClean;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            try
            {
                // Scaling is computed in its own try, and any exception is swallowed without a
                // message. A failure leaves ScalingNumber at its previous value and does not undo
                // the settings loaded above.
                this.ScalingNumber = GetScalingNumber();
            }
            catch (Exception)
            {
            }
        }

        public void Initialize()
        {
            if (_isInitialize == false)
            {

                _isInitialize = true;
            }

            // The tutorial flags are read into the backing fields, not through the properties, so
            // loading them does not write them back to the registry.
            _isRegistryTutorial = RegistryHelper.CheckTutorialBoolValue(Constants.RegKey.RegistryTutorial);

            _isCompleteUninstallTutorial = RegistryHelper.CheckTutorialBoolValue(Constants.RegKey.CompleteUninstallTutorial);
            _isExtensionTutorial = RegistryHelper.CheckTutorialBoolValue(Constants.RegKey.ExtensionTutorial);
            _isPrivacyGuardTutorial = RegistryHelper.CheckTutorialBoolValue(Constants.RegKey.PrivacyGuardTutorial);
            _isAutorunTutorial = RegistryHelper.CheckTutorialBoolValue(Constants.RegKey.AutorunTutorial);
        }

        /// <summary>
        /// Returns the working GaCode, which includes any unsaved edit, not the value last saved to
        /// the file.
        /// </summary>
        public string GetGaCode()
        {
            return this.GaCode;
        }

        /// <summary>
        /// Every saved-setting setter below follows the same steps: store the field, notify the
        /// view, copy the value into the working DebugSettings, then let ExecuteState recompute the
        /// buttons. All steps run on every assignment, even when the value is unchanged.
        /// </summary>
        public string GaCode
        {
            get
            {
                return _gaCode;
            }
            set
            {
                _gaCode = value;
                RaisePropertyChanged("GaCode");
                _debugSettings.GaCode = GaCode;
                ExecuteState();
            }
        }


        /// <summary>
        /// Decides whether a GaCode edit needs a restart: ExecuteState treats a changed code as a
        /// restart only while this is true. Changing this flag itself always calls for a restart.
        /// </summary>
        public bool IsUseGaCode
        {
            get
            {
                return _isUseGaCode;
            }
            set
            {
                _isUseGaCode = value;
                RaisePropertyChanged("IsUseGaCode");

                _debugSettings.IsUseGaCode = this.IsUseGaCode;
                ExecuteState();
            }
        }

        public string MixpanelCode
        {
            get
            {
                return _mixpanelCode;
            }
            set
            {
                _mixpanelCode = value;
                RaisePropertyChanged("MixpanelCode");
                _debugSettings.MixpanelCode = MixpanelCode;
                ExecuteState();
            }
        }

        /// <summary>
        /// Plays the same part for MixpanelCode that IsUseGaCode plays for GaCode in ExecuteState's
        /// restart check.
        /// </summary>
        public bool IsUseMixpanelCode
        {
            get
            {
                return _isUseMixpanelCode;
            }
            set
            {
                _isUseMixpanelCode = value;
                RaisePropertyChanged("IsUseMixpanelCode");
                _debugSettings.IsUseMixpanelCode = this.IsUseMixpanelCode;
                ExecuteState();
            }
        }

        /// <summary>
        /// This flag and IsEnableDataHubLog, IsEnableMixpanelLog, IsCrashMe and IsTestUpdate appear
        /// only in ExecuteState's first check. Changing any of them alone gives SaveChange, not a
        /// restart.
        /// </summary>
        public bool IsEnableGaLog
        {
            get
            {
                return _isEnableGaLog;
            }
            set
            {
                _isEnableGaLog = value;
                RaisePropertyChanged("IsEnableGaLog");
                _debugSettings.IsEnableGaLog = this.IsEnableGaLog;

                ExecuteState();
            }
        }

        public bool IsCrashMe
        {
            get
            {
                return _isCrashMe;
            }
            set
            {
                _isCrashMe = value;
                RaisePropertyChanged("IsCrashMe");
                _debugSettings.IsCrashMe = this.IsCrashMe;

                ExecuteState();
            }
        }

        public bool IsEnableDataHubLog
        {
            get
            {
                return _isEnableDataHubLog;
            }
            set
            {
                _isEnableDataHubLog = value;
                RaisePropertyChanged("IsEnableDataHubLog");
                _debugSettings.IsEnableDataHubLog = this.IsEnableDataHubLog;

                ExecuteState();
            }
        }

        public bool IsEnableMixpanelLog
        {
            get
            {
                return _isEnableMixpanelLog;
            }
            set
            {
                _isEnableMixpanelLog = value;
                RaisePropertyChanged("IsEnableMixpanelLog");
                _debugSettings.IsEnableMixpanelLog = this.IsEnableMixpanelLog;
                ExecuteState();
            }
        }

        public bool IsTestUpdate
        {
            get
            {
                return _isTestUpdate;
            }
            set
            {
                _isTestUpdate = value;
                RaisePropertyChanged("IsTestUpdate");
                _debugSettings.IsTestUpdate = this.IsTestUpdate;

                ExecuteState();
            }
        }

        /// <summary>
        /// Not part of DebugSettings. Only Show sets it, and it is neither saved to the file nor
        /// compared by ExecuteState.
        /// </summary>
        public bool IsShowHideDebugMode
        {
            get
            {
                return _isShowHideDebugMode;
            }
            set
            {
                _isShowHideDebugMode = value;
                RaisePropertyChanged("IsShowHideDebugMode");
            }
        }

        /// <summary>
        /// Appears only in ExecuteState's second check, so changing it alone gives
        /// SaveChangeAndRestart.
        /// </summary>
        public bool IsFakeClean
        {
            get
            {
                return _isFakeClean;
            }
            set
            {
                _isFakeClean = value;
                RaisePropertyChanged("IsFakeClean");
                _debugSettings.IsFakeClean = this.IsFakeClean;

                ExecuteState();
            }
        }


        /// <summary>
        /// SetModeState runs before the field is stored, so while it updates the button properties,
        /// _modeState still holds the previous state. No PropertyChanged is raised for ModeState
        /// itself; the view sees the change through the button properties.
        /// </summary>
        public DebugModeState ModeState
        {
            get
            {
                return _modeState;
            }
            set
            {
                SetModeState(value);
                _modeState = value;
            }
        }

        public bool ButtonConfirmVisibility
        {
            get
            {

                return _buttonConfirmVisibility;
            }
            set
            {
                _buttonConfirmVisibility = value;
                RaisePropertyChanged("ButtonConfirmVisibility");
            }
        }

        public bool ButtonCancelVisibility
        {
            get
            {

                return _buttonCancelVisibility;
            }
            set
            {
                _buttonCancelVisibility = value;
                RaisePropertyChanged("ButtonCancelVisibility");
            }
        }

        public string ButtonConfirm
        {
            get
            {
                return _buttonConfirm;
            }
            set
            {
                _buttonConfirm = value;
                RaisePropertyChanged("ButtonConfirm");
            }
        }

        public string ButtonCancel
        {
            get
            {
                return _buttonCancel;
            }
            set
            {
                _buttonCancel = value;
                RaisePropertyChanged("ButtonCancel");
            }
        }


        /// <summary>
        /// The tutorial flags are written to the registry as soon as they are set, outside the save
        /// and cancel flow. Cancel does not undo them, and they never change ModeState.
        /// </summary>
        public bool IsRegistryTutorial
        {
            get
            {
                return _isRegistryTutorial;
            }
            set
            {
                _isRegistryTutorial = value;
                RaisePropertyChanged("IsRegistryTutorial");
                RegistryHelper.SetDataValue(Constants.RegKey.RegistryTutorial, value);
            }
        }

        public bool IsCompleteUninstallTutorial
        {
            get
            {
                return this._isCompleteUninstallTutorial;
            }
            set
            {
                this._isCompleteUninstallTutorial = value;
                this.RaisePropertyChanged("IsCompleteUninstallTutorial");
                RegistryHelper.SetDataValue(Constants.RegKey.CompleteUninstallTutorial, value);
            }
        }

        public bool IsExtensionTutorial
        {
            get
            {
                return this._isExtensionTutorial;
            }
            set
            {
                this._isExtensionTutorial = value;
                this.RaisePropertyChanged("IsExtensionTutorial");
                RegistryHelper.SetDataValue(Constants.RegKey.ExtensionTutorial, value);
            }
        }

        public bool IsPrivacyGuardTutorial
        {
            get
            {
                return this._isPrivacyGuardTutorial;
            }
            set
            {
                this._isPrivacyGuardTutorial = value;
                this.RaisePropertyChanged("IsPrivacyGuardTutorial");
                RegistryHelper.SetDataValue(Constants.RegKey.PrivacyGuardTutorial, value);
            }
        }

        public bool IsAutorunTutorial
        {
            get
            {
                return this._isAutorunTutorial;
            }
            set
            {
                this._isAutorunTutorial = value;
                this.RaisePropertyChanged("IsAutorunTutorial");
                RegistryHelper.SetDataValue(Constants.RegKey.AutorunTutorial, value);
            }
        }

        public double ScalingNumber
        {
            get
            {
                return _scalingNumber;
            }
            set
            {
                _scalingNumber = value;
                RaisePropertyChanged("ScalingNumber");
            }
        }
        /// <summary>
        /// Each command getter returns the CommandModel built in the constructor, so a binding gets
        /// the same instance on every read.
        /// </summary>
        public ICommand ButtonConfirmCommand
        {
            get { return _buttonConfirmCommand; }
        }

        public ICommand ButtonCancelCommand
        {
            get { return _buttonCancelCommand; }
        }

        public ICommand ButtonCrashMeCommand
        {
            get { return _buttonCrashMeCommand; }
        }

        public ICommand ButtonShowCleanWindowsCommand
        {
            get { return _buttonShowCleanWindowsCommand; }
        }

        public ICommand ButtonShowReminderWindowsCommand
        {
            get { return _buttonShowReminderWindowsCommand; }
        }

        public ICommand ButtonShowDialogWindowsCommand
        {
            get { return _buttonShowDialogWindowsCommand; }
        }

        public ICommand ButtonShowAgentWindowsCommand
        {
            get { return _buttonShowAgentWindowsCommand; }
        }

        public ICommand ButtonResetStoreValueCommand
        {
            get { return _buttonResetStoreValueCommand; }
        }

        /// <summary>
        /// Fits a 4:3 box into the work area and scales it against a 1080x720 base, capped at 1.0.
        /// For a 1040x1920 work area the 95% pass gives 988x1317.3, so heightScaling is about
        /// 1.372, widthScaling is about 1.220, and the result is capped to 1.0.
        /// </summary>
        private double GetScalingNumber()
        {
            // The loop shrinks a 4:3 box, starting at 95% of the work-area height and dropping one
            // percent per pass until the box fits. For a 1000x1000 work area, every pass from 95%
            // down to 76% is wider than 1000 (76% gives 760x1013.3), and 75% gives 750x1000, which
            // fits.
            double scalingNumber = 1.0;

            double height = SystemParameters.WorkArea.Height, width = 0;
            const double BaseHeight = 720, BaseWidth = 1080;
            double heightScaling = 1.0, widthScaling = 1.0;
            var percent = 95.0;
            while (true)
            {
                height = SystemParameters.WorkArea.Height;
                height = (height / 100.0) * percent;
                width = (height / 3.0) * 4.0;

                percent--;
                // The width test is what ends the loop. The height test cannot fail while percent
                // stays at or below 95.
                if (height > SystemParameters.WorkArea.Height || width > SystemParameters.WorkArea.Width)
                {
                    continue;
                }

                break;
            }


            // Each expression reduces to a plain ratio: 1 - (720 - h)/720 is h/720, and the width
            // line is width/1080. Since width is fixed at 4/3 of the height, widthScaling works
            // out to h/810, which is the smaller of the two for any positive height. In the
            // 1000x1000 case, 750/720 is about 1.042 and 1000/1080 is about 0.926, so 0.926 is
            // used.
            heightScaling = scalingNumber - (((BaseHeight - height) / (BaseHeight / 100.0)) / 100.0);
            widthScaling = scalingNumber - (((BaseWidth - width) / (BaseWidth / 100.0)) / 100.0);


            // If both ratios are exactly 1.0, the default is kept; otherwise the smaller ratio
            // wins. The cap below stops large work areas from scaling above the base size.
            if (heightScaling != 1.0 || widthScaling != 1.0)
            {
                if (heightScaling < widthScaling)
                {
                    scalingNumber = heightScaling;
                }
                else
                {
                    scalingNumber = widthScaling;
                }
            }

            if (scalingNumber > 1.0)
            {
                scalingNumber = 1.0;
            }

            return scalingNumber;

        }

        /// <summary>
        /// Only the confirm label, its visibility and the cancel label change. Normal hides confirm
        /// and offers Close. Both save states show a save label and offer Cancel. Any other value
        /// leaves the buttons as they were.
        /// </summary>
        private void SetModeState(DebugModeState debugModeState)
        {
            switch (debugModeState)
            {
                case DebugModeState.Normal:
                    this.ButtonConfirm = "";
                    this.ButtonConfirmVisibility = false;
                    this.ButtonCancel = ConstantStringHelper.Close;
                    break;
                case DebugModeState.SaveChange:
                    this.ButtonConfirm = ConstantStringHelper.SaveChanges;
                    this.ButtonConfirmVisibility = true;
                    this.ButtonCancel = ConstantStringHelper.Cancel;
                    break;
                case DebugModeState.SaveChangeAndRestart:
                    this.ButtonConfirm = ConstantStringHelper.SaveChangesAndRestart;
                    this.ButtonConfirmVisibility = true;
                    this.ButtonCancel = ConstantStringHelper.Cancel;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The file is written first. If the write throws, the catch shows the message, and the
        /// snapshot, IDebugModeOperation and ModeState keep their old values, so the edits stay
        /// pending. Restart comes last, after ModeState is already back to Normal.
        /// </summary>
        void SaveDebugModeSettings(bool isRestart = false)
        {
            try
            {
                BinaryFile.Instance.WriteToBinaryFile<DebugSettings>(FileName, _debugSettings, false);
                // Copying the working values into the snapshot makes every Change check false, so
                // the ExecuteState call below returns the mode to Normal.
                _debugSettingsTemp.IsUseGaCode = _debugSettings.IsUseGaCode;
                _debugSettingsTemp.GaCode = _debugSettings.GaCode;

                _debugSettingsTemp.IsUseMixpanelCode = _debugSettings.IsUseMixpanelCode;
                _debugSettingsTemp.MixpanelCode = _debugSettings.MixpanelCode;

                _debugSettingsTemp.IsEnableGaLog = _debugSettings.IsEnableGaLog;
                _debugSettingsTemp.IsEnableDataHubLog = _debugSettings.IsEnableDataHubLog;
                _debugSettingsTemp.IsEnableMixpanelLog = _debugSettings.IsEnableMixpanelLog;

                _debugSettingsTemp.IsCrashMe = _debugSettings.IsCrashMe;
                _debugSettingsTemp.IsTestUpdate = _debugSettings.IsTestUpdate;
                _debugSettingsTemp.IsFakeClean = _debugSettings.IsFakeClean;

                // IDebugModeOperation receives the new values only after the write has succeeded.
                _debugModeOperation.LoadIsUseGaCode = _debugSettings.IsUseGaCode;
                _debugModeOperation.LoadGaCode = _debugSettings.GaCode;

                _debugModeOperation.LoadIsUseMixPanelCode = _debugSettings.IsUseMixpanelCode;
                _debugModeOperation.LoadMixPanelCode = _debugSettings.MixpanelCode;

                _debugModeOperation.LoadIsEnableGaLog = _debugSettings.IsEnableGaLog;
                _debugModeOperation.LoadIsEnableDataHubLog = _debugSettings.IsEnableDataHubLog;
                _debugModeOperation.LoadIsEnableMixpanelLog = _debugSettings.IsEnableMixpanelLog;

                _debugModeOperation.LoadIsCrashMe = _debugSettings.IsCrashMe;
                _debugModeOperation.LoadIsTestUpdate = _debugSettings.IsTestUpdate;
                _debugModeOperation.LoadIsFakeClean = _debugSettings.IsFakeClean;

                ExecuteState();

                // A restart happens only when the confirm came from SaveChangeAndRestart.
                if (isRestart)
                {
                    Restart();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Assigning through the properties runs ExecuteState for each field. The mode can pass
        /// through intermediate states, but once every field matches the snapshot it ends at
        /// Normal.
        /// </summary>
        void CancelDebugModeSettings()
        {
            this.IsUseGaCode = this._debugSettingsTemp.IsUseGaCode;
            this.GaCode = this._debugSettingsTemp.GaCode;

            this.IsUseMixpanelCode = _debugSettingsTemp.IsUseMixpanelCode;
            this.MixpanelCode = _debugSettingsTemp.MixpanelCode;

            this.IsEnableGaLog = this._debugSettingsTemp.IsEnableGaLog;
            this.IsEnableMixpanelLog = this._debugSettingsTemp.IsEnableMixpanelLog;
            this.IsEnableDataHubLog = this._debugSettingsTemp.IsEnableDataHubLog;

            this.IsCrashMe = this._debugSettingsTemp.IsCrashMe;
            this.IsTestUpdate = this._debugSettingsTemp.IsTestUpdate;
            this.IsFakeClean = this._debugSettingsTemp.IsFakeClean;
        }

        /// <summary>
        /// Closes the window only in Normal. In either save state it reverts the edits and leaves
        /// the window open; the revert brings ModeState back to Normal, so a second click closes
        /// the window.
        /// </summary>
        private void CancelCommand(object obj)
        {
            switch (ModeState)
            {
                case DebugModeState.Normal:
                    if (_window != null)
                    {
                        _window.Close();
                    }

                    break;
                case DebugModeState.SaveChange:
                    CancelDebugModeSettings();
                    break;
                case DebugModeState.SaveChangeAndRestart:
                    CancelDebugModeSettings();
                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// Building a StreamReader from String.Empty throws an ArgumentException. Nothing here
        /// catches it, so the exception leaves the command handler.
        /// </summary>
        private void CrashMeCommand(object obj)
        {
            new StreamReader(String.Empty);
        }

        private void ShowCleanWindows(object obj)
        {
            FakeCallWindows.Current.ShowCleanWindows(null);
        }


        private void ResetStoreValue(object obj)
        {
            // If Resolve throws, the catch logs to the console and ModeState is left unchanged.
            // The restart state is set only after the reset call returns.
            try
            {
                var hideDebugModeOperation = _container.Resolve<IHideDebugModeOperation>();
                if (hideDebugModeOperation != null)
                {
                    hideDebugModeOperation.ResetStoreValue();
                }

                // This state is not tied to any field difference. The next property change that
                // runs ExecuteState replaces it.
                ModeState = DebugModeState.SaveChangeAndRestart;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        private void ShowAgentWindows(object obj)
        {
            RunSecureEraseDropAgent(Constants.Arguments.SecureEraseDropAgentArgument);
        }

        /// <summary>
        /// Starts six separate ReminderSystem processes in a row, one per argument, and waits for
        /// none of them.
        /// </summary>
        private void ShowReminderWindows(object obj)
        {
            RunReminderSystem(Constants.Arguments.ReminderPreventUninstallTutorialArgument);
            RunReminderSystem(Constants.Arguments.ReminderShowBrowserChangedArgument);
            RunReminderSystem(Constants.Arguments.ReminderShowGarbageCleanArgument);
            RunReminderSystem(Constants.Arguments.ReminderShowOptimizePerformanceArgument);
            RunReminderSystem(Constants.Arguments.ReminderShowScreenCaptureShieldArgument);
            RunReminderSystem(Constants.Arguments.ReminderShowWindowsRestorePointArgument);
        }

        private void RunReminderSystem(string arg)
        {
            // Helper executables are looked up next to this assembly rather than in the current
            // directory, so they are found whatever directory the app was started from.
            var path = Assembly.GetExecutingAssembly().Location;
            new Process
            {
                StartInfo =
                {
                    FileName = Path.GetDirectoryName(path) + "\\ReminderSystem.exe",
                    WorkingDirectory = Path.GetDirectoryName(path),
                    Arguments = arg,
                }
            }.Start();
        }

        /// <summary>
        /// Uses the same lookup as RunReminderSystem for DropAgentExe.exe with one argument. The
        /// started process is not waited on.
        /// </summary>
        private void RunSecureEraseDropAgent(string arg)
        {
            var path = Assembly.GetExecutingAssembly().Location;
            var dropAgentProcess = new Process
            {
                StartInfo =
                {
                    FileName = Path.GetDirectoryName(path) + "\\DropAgentExe.exe",
                    WorkingDirectory = Path.GetDirectoryName(path),
                    Arguments = arg,
                }
            };

            dropAgentProcess.Start();
        }


        private void ShowDialogWindows(object obj)
        {
            FakeCallWindows.Current.ShowDialogWindows(null);
        }


        /// <summary>
        /// Mirrors CancelCommand. Normal closes the window; the save states write the edits, with a
        /// restart only for SaveChangeAndRestart. After a plain save the window stays open, now
        /// showing Close.
        /// </summary>
        private void ConfirmCommand(object obj)
        {
            switch (ModeState)
            {
                case DebugModeState.Normal:
                    if (_window != null)
                    {
                        _window.Close();
                    }

                    break;
                case DebugModeState.SaveChange:
                    SaveDebugModeSettings(false);
                    break;
                case DebugModeState.SaveChangeAndRestart:
                    SaveDebugModeSettings(true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each Change method compares one field of the working copy with the snapshot. The string
        /// versions use C#'s value equality for strings, so a code edited and then typed back to
        /// the same characters counts as unchanged.
        /// </summary>
        bool ChangeUseGaCode()
        {
            return (_debugSettings.IsUseGaCode != _debugSettingsTemp.IsUseGaCode);
        }

        bool ChangeGaCode()
        {
            return (_debugSettings.GaCode != _debugSettingsTemp.GaCode);
        }

        bool ChangeEnableGaLog()
        {
            return (_debugSettings.IsEnableGaLog != _debugSettingsTemp.IsEnableGaLog);
        }

        bool ChangeIsCrashMe()
        {
            return (_debugSettings.IsCrashMe != _debugSettingsTemp.IsCrashMe);
        }

        bool ChangeIsTestUpdate()
        {
            return (_debugSettings.IsTestUpdate != _debugSettingsTemp.IsTestUpdate);
        }

        bool ChangeIsFakeClean()
        {
            return (_debugSettings.IsFakeClean != _debugSettingsTemp.IsFakeClean);
        }

        bool ChangeIsUseMixpanelCode()
        {
            return (_debugSettings.IsUseMixpanelCode != _debugSettingsTemp.IsUseMixpanelCode);
        }

        bool ChangeMixpanelCode()
        {
            return (_debugSettings.MixpanelCode != _debugSettingsTemp.MixpanelCode);
        }

        bool ChangeIsEnableMixpanelLog()
        {
            return (_debugSettings.IsEnableMixpanelLog != _debugSettingsTemp.IsEnableMixpanelLog);
        }

        bool ChangeIsEnableDataHubLog()
        {
            return (_debugSettings.IsEnableDataHubLog != _debugSettingsTemp.IsEnableDataHubLog);
        }

        /// <summary>
        /// Recomputes the mode from scratch on each call, so undoing an edit by hand returns to
        /// Normal. The second check runs after the first and overrides it. Editing GaCode while
        /// IsUseGaCode is false gives SaveChange, and the same edit while it is true gives
        /// SaveChangeAndRestart. Flipping IsUseGaCode or IsFakeClean alone also gives
        /// SaveChangeAndRestart, although neither is in the first check.
        /// </summary>
        private void ExecuteState()
        {
            var modeState = DebugModeState.Normal;

            if (
                ChangeGaCode()
                || ChangeEnableGaLog()
                || ChangeIsCrashMe()
                || ChangeIsTestUpdate()
                || ChangeIsEnableMixpanelLog()
                || ChangeIsEnableDataHubLog()
                || ChangeMixpanelCode()
            )
            {
                modeState = DebugModeState.SaveChange;
            }

            if (
                ChangeUseGaCode()
                || (IsUseGaCode && ChangeGaCode())
                || ChangeIsUseMixpanelCode()
                || ChangeIsFakeClean()
                || (IsUseMixpanelCode && ChangeMixpanelCode())
            )
            {
                modeState = DebugModeState.SaveChangeAndRestart;
            }


            // Assigning through the property runs SetModeState, which rewrites the button labels
            // on every call, even when the mode is unchanged.
            this.ModeState = modeState;
        }

        void Restart()
        {
            // The constant is appended to the current directory with no separator added, so it
            // must begin with one to point inside that directory. The current directory is used
            // here, unlike the assembly directory used by the helper launchers.
            var avgDownloader = Directory.GetCurrentDirectory() + Constants.SystemUtility.Program;
            // If the file is absent, nothing happens and the app keeps running with the new
            // settings already saved.
            if (File.Exists(avgDownloader))
            {
                var proc = new Process
                {
                    StartInfo =
                    {
                        FileName = avgDownloader,
                        WorkingDirectory = Directory.GetCurrentDirectory(),
                        Arguments = ""
                    }
                };

                proc.Start();
                // Shutdown is called only after Start returns and only inside the File.Exists
                // branch, so a failed Start throws before the app is closed.
                Application.Current.Shutdown();
            }
        }

    }
}
