using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Brimerel.MIP.Platform.Common;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
using Brimerel.MIP.UI.App.WpfUI.Common.Validations;


namespace Brimerel.MIP.UI.SettingsModule.ViewModels
{
    /// <summary>
    /// Settings page ViewModel, implement theme and language change and send the related events.
    /// </summary>
    public class SettingsViewModel : ViewModelBase, ISettingsViewModel, INotifyDataErrorInfo
    {
        #region Fields
        private readonly ISettingsFacade _facade;
        private readonly Action _close;
        private readonly ILog _log;
        private ApplicationSettings _applicationSettings;
        private ValidationHandlerEngine<string> _validationHandlerEngine;
        /// <summary>
        /// Each key is the localized language name followed by the culture code in brackets, for
        /// example "English (en)"; each value is the bare culture code that is stored in the
        /// settings. The keys are built once, from the UI culture in force when this view model is
        /// created, so they only follow a language change after a restart.
        /// </summary>
        private Dictionary<string, string> _lanDict = new Dictionary<string, string>()
        {
            {string.Format("{0} ({1})", Resources.Settings.LanguageEN, "en"), "en"},
            {string.Format("{0} ({1})", Resources.Settings.LanguageFR, "fr"), "fr"},
            {string.Format("{0} ({1})", Resources.Settings.LanguageGE, "de"), "de"},
            {string.Format("{0} ({1})", Resources.Settings.LanguagePT, "pt"), "pt"},
            {string.Format("{0} ({1})", Resources.Settings.LanguageES, "es"), "es"},
            {string.Format("{0} ({1})", Resources.Settings.LanguageIT, "it"), "it"},
            {string.Format("{0} ({1})", Resources.Settings.LanguageRU, "ru"), "ru"},
            {string.Format("{0} ({1})", Resources.Settings.LanguageJP, "ja"), "ja"},
            {string.Format("{0} ({1})", Resources.Settings.LanguageCH, "zh-CHS"), "zh-CHS"},
        };
        #endregion

        #region Ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="SettingsViewModel" /> class.
        /// </summary>
        /// <param name="facade">The facade.</param>
        /// <param name="close">The action on close.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        public SettingsViewModel(ISettingsFacade facade, Action close, IEventAggregator eventAggregator, ILog log)
            : base(Guid.Empty)
        {
            if (facade == null)
            {
                throw new ArgumentNullException(@"facade");
            }

            _facade = facade;
            _close = close;
            _log = log;

            Description = Resources.Settings.SettingsDesctiption;
 
            SetTheme = new RelayCommand(themeName => eventAggregator.GetEvent<ThemeChanged>().Publish(themeName as string));
            SetLanguage = new RelayCommand(
                languageName =>
                    {
                        // The command parameter must be one of the display keys from Languages.
                        // Any other string throws KeyNotFoundException, and a null parameter
                        // throws ArgumentNullException.
                        string languageCode = _lanDict[languageName as string];
                        // When no settings were loaded, nothing is saved and only a property
                        // change is raised. The restart notice below is still published in both
                        // cases.
                        if (_applicationSettings != null)
                        {
                            _applicationSettings.UILanguage = languageCode;
                            UpdateApplicationSettings();
                        }
                        else
                        {
                            OnPropertyChanged(() => SelectedLanguage);
                        }

                        // The new language only takes effect after a restart, so the user is told
                        // instead of the UI being reloaded.
                        eventAggregator.GetEvent<SendMessage>().Publish(
                    new SendMessagePayload { IsPopUp = true, SendMessageType = SendMessagePayload.MessageType.Info, Message = Resources.Settings.RestartRequired });
                    });

            TestConnectionCommand = new RelayCommand(TestConnection, CanTestConnection);
            Languages = new ObservableCollection<string>(_lanDict.Keys);
            if (_facade != null)
            {
                // Settings are loaded by blocking on the task, so the constructor returns only
                // after they have arrived. A null task leaves _applicationSettings null, and every
                // property then falls back to its empty default.
                var getAppSettingsTask = _facade.GetApplicationSettings();
                if (getAppSettingsTask != null)
                {
                    getAppSettingsTask.Wait();
                    _applicationSettings = getAppSettingsTask.Result;
                    // A stored code that is not in _lanDict leaves SelectedLanguage unset. The
                    // first language is only chosen when there are no settings or no stored code.
                    if (_applicationSettings != null && _applicationSettings.UILanguage != null)
                    {
                        string uiLanguage = _applicationSettings.UILanguage;
                        if (_lanDict.Values.ToList().Contains(uiLanguage))
                        {
                            // This lookup relies on Dictionary enumerating Keys and Values in the
                            // same order, with Languages built from Keys. For example, stored "de"
                            // is at index 2 of Values, which selects the "de" entry in Languages.
                            SelectedLanguage = Languages[(_lanDict.Values.ToList().IndexOf(uiLanguage))];
                        }
                    }
                    else
                    {
                        SelectedLanguage = Languages.First();
                    }
                }
            }

            // Theme comes from the base class.
            SelectedTheme = Theme;
            // Each key is the theme name passed through SetTheme, and each value is its localized
            // display name.
            Themes = new Dictionary<string, string>
            {
                {"LightGray", Resources.Settings.ThemeStorm},
                {"DXStyle", Resources.Settings.ThemeMist},
                {"Seven", Resources.Settings.ThemeRain},
                {"Office2010Blue", Resources.Settings.ThemeLake}
            };

            // Validation is wired last because EmailValidationHandler reads EmailServer and
            // EmailAddress, which need the settings loaded first. Running it at once shows errors
            // for a stored address that is invalid.
            _validationHandlerEngine = new ValidationHandlerEngine<string>(this);
            _validationHandlerEngine.ViewModelPropertyValidated += OnPropertyValidated;
            _validationHandlerEngine.AddValidationHandler("EmailAddress", EmailValidationHandler);
            _validationHandlerEngine.RunValidationHandlers();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the test connection command.
        /// </summary>
        /// <value>
        /// The test connection command.
        /// </value>
        public RelayCommand TestConnectionCommand
        {
            get { return Get<RelayCommand>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Gets or sets the set theme command.
        /// </summary>
        /// <value>
        /// The set theme command.
        /// </value>
        public RelayCommand SetTheme { get; set; }

        /// <summary>
        /// Gets or sets the set language command.
        /// </summary>
        /// <value>
        /// The set language command.
        /// </value>
        public RelayCommand SetLanguage { get; set; }

        /// <summary>
        /// Gets or sets list of available themes.
        /// </summary>
        public IDictionary<string, string> Themes
        {
            get { return Get<Dictionary<string, string>>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Gets or sets the selected theme.
        /// </summary>
        /// <value>
        /// The selected theme.
        /// </value>
        public string SelectedTheme
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Gets or sets the selected language.
        /// </summary>
        /// <value>
        /// The selected language.
        /// </value>
        public string SelectedLanguage
        {
            get { return Get<string>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        /// <value>
        /// The email address.
        /// </value>
        public string EmailAddress
        {
            get
            {
                if (_applicationSettings == null)
                {
                    return string.Empty;
                }

                return _applicationSettings.EmailAddress;
            }

            set
            {
                if (_applicationSettings != null)
                {
                    _applicationSettings.EmailAddress = value;
                    UpdateApplicationSettings();
                }
                else
                {
                    OnPropertyChanged("EmailAddress");
                }

                // Can-execute is re-evaluated whether or not the value was saved, because
                // CanTestConnection depends on this property.
                TestConnectionCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets or sets the email server.
        /// </summary>
        /// <value>
        /// The email server.
        /// </value>
        public string EmailServer
        {
            get
            {
                if (_applicationSettings == null)
                {
                    return string.Empty;
                }

                return _applicationSettings.EmailServer;
            }

            set
            {
                if (_applicationSettings != null)
                {
                    _applicationSettings.EmailServer = value;
                    UpdateApplicationSettings();
                }
                else
                {
                    OnPropertyChanged("EmailServer");
                }

                // Can-execute is re-evaluated whether or not the value was saved, because
                // CanTestConnection depends on this property.
                TestConnectionCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the plate is left in after execution.
        /// This will leave the plate inside the instrument open after a measurement is completed
        /// </summary>
        /// <value>
        ///   <c>true</c> if leaving the plate in after execution, otherwise <c>false</c>.
        /// </value>
        public bool LeavePlateInAfterExecution
        {
            get
            {
                if (_applicationSettings == null)
                {
                    return false;
                }

                return _applicationSettings.LeavePlateInAfterExecution;
            }

            set
            {
                if (_applicationSettings != null)
                {
                    _applicationSettings.LeavePlateInAfterExecution = value;
                    UpdateApplicationSettings();
                }
                else
                {
                    OnPropertyChanged("LeavePlateInAfterExecution");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="SettingsViewModel"/> is check plate before execution.
        /// </summary>
        /// <value>
        ///   <c>true</c> if checking plate before execution; otherwise, <c>false</c>.
        /// </value>
        public bool CheckPlateBeforeExecution
        {
            get
            {
                if (_applicationSettings == null)
                {
                    return false;
                }

                return _applicationSettings.CheckPlateBeforeExecution;
            }

            set
            {
                if (_applicationSettings != null)
                {
                    _applicationSettings.CheckPlateBeforeExecution = value;
                    UpdateApplicationSettings();
                }
                else
                {
                    OnPropertyChanged("CheckPlateBeforeExecution");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Optical Response compensation is required in measurement process.
        /// </summary>
        public bool OpticalResponseCompensation
        {
            get
            {
                if (_applicationSettings == null)
                {
                    return false;
                }

                return _applicationSettings.OpticalResponseCompensation;
            }

            set
            {
                if (_applicationSettings != null)
                {
                    _applicationSettings.OpticalResponseCompensation = value;
                    UpdateApplicationSettings();
                }
                else
                {
                    OnPropertyChanged("OpticalResponseCompensation");
                }
            }
        }

        /// <summary>
        /// Genberate the instrument communication log
        /// </summary>
        public bool GenerateIntrumentCommunicationLog
        {
            get
            {
                if (_applicationSettings == null)
                {
                    return false;
                }

                return _applicationSettings.GenerateIntrumentCommunicationLog;
            }

            set
            {
                if (_applicationSettings != null)
                {
                    _applicationSettings.GenerateIntrumentCommunicationLog = value;
                    UpdateApplicationSettings();
                }
                else
                {
                    OnPropertyChanged("GenerateIntrumentCommunicationLog");
                }
            }
        }

        /// <summary>
        /// Gets the log path.
        /// </summary>
        public string LogPath
        {
            get
            {
                // This throws if a null log was passed to the constructor, since only facade is
                // checked for null.
                return _log.GetLogPath();
            }
        }

        /// <summary>
        /// Gets or sets the LaboratoryName.
        /// </summary>
        public string LaboratoryName
        {
            get
            {
                if (_applicationSettings == null)
                {
                    // This returns null rather than string.Empty, unlike the e-mail properties.
                    return null;
                }

                return _applicationSettings.LaboratoryName;
            }

            set
            {
                if (_applicationSettings != null)
                {
                    _applicationSettings.LaboratoryName = value;
                    UpdateApplicationSettings();
                }
                else
                {
                    OnPropertyChanged("LaboratoryName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the LaboratoryAddress.
        /// </summary>
        public string LaboratoryAddress
        {
            get
            {
                if (_applicationSettings == null)
                {
                    return null;
                }

                return _applicationSettings.LaboratoryAddress;
            }

            set
            {
                if (_applicationSettings != null)
                {
                    _applicationSettings.LaboratoryAddress = value;
                    UpdateApplicationSettings();
                }
                else
                {
                    OnPropertyChanged("LaboratoryAddress");
                }
            }
        }

        /// <summary>
        /// Gets or sets the LaboratoryPhoneNumber.
        /// </summary>
        public string LaboratoryPhoneNumber
        {
            get
            {
                if (_applicationSettings == null)
                {
                    return null;
                }

                return _applicationSettings.LaboratoryPhoneNumber;
            }

            set
            {
                if (_applicationSettings != null)
                {
                    _applicationSettings.LaboratoryPhoneNumber = value;
                    UpdateApplicationSettings();
                }
                else
                {
                    OnPropertyChanged("LaboratoryPhoneNumber");
                }
            }
        }

        /// <summary>
        /// Gets or sets the LaboratoryEmail.
        /// </summary>
        public string LaboratoryEmail
        {
            get
            {
                if (_applicationSettings == null)
                {
                    return null;
                }

                return _applicationSettings.LaboratoryEmail;
            }

            set
            {
                if (_applicationSettings != null)
                {
                    _applicationSettings.LaboratoryEmail = value;
                    UpdateApplicationSettings();
                }
                else
                {
                    OnPropertyChanged("LaboratoryEmail");
                }
            }
        }
        /// <summary>
        /// Gets or sets the languages.
        /// </summary>
        /// <value>
        /// The languages.
        /// </value>
        public ObservableCollection<string> Languages { get; set; }

        #endregion

        #region Event handlers
        /// <summary>
        /// Occurs when the validation errors have changed for a property or for the entire entity.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Gets a value indicating whether the entity has validation errors.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                // The engine is created in the constructor, so this can be queried at any time
                // after construction.
                return _validationHandlerEngine.HasValidationErrors();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the validation errors for a specified property or for the entire entity.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the property to retrieve validation errors for.
        /// </param>
        /// <returns>
        /// The validation errors for the property or entity.
        /// </returns>
        public IEnumerable GetErrors(string propertyName)
        {
            return _validationHandlerEngine.GetValidationErrors(propertyName);
        }

        /// <summary>
        /// Performs the action on close.
        /// </summary>
        public override void Close()
        {
            _close();
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the handler subscription is removed here. _disposed and the rest of the cleanup
            // belong to the base class.
            if (!_disposed)
            {
                if (disposing)
                {
                    _validationHandlerEngine.ViewModelPropertyValidated -= OnPropertyValidated;
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Utility Funcs
        /// <summary>
        /// Tests connection to email.
        /// </summary>
        /// <param name="param">The parameter.</param>
        private async void TestConnection(object param)
        {
            // The test message is sent from and to the same address, so success proves the server
            // accepted mail for that address. Being async void, any exception thrown here is not
            // caught by the caller.
            bool emailOk = await MailSender.SendMailAsync(EmailServer, EmailAddress, EmailAddress, "Test message", "Test message body.", "");
            if (!emailOk)
            {
                ValidationHelper.ShowMessageBox(Resources.Settings.EmailServerTestFailed, Resources.Settings.EmailServerTestHeader, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                ValidationHelper.ShowMessageBox(
                    string.Format(Resources.Settings.EmailServerTestSucceeded, EmailAddress),
                    Resources.Settings.EmailServerTestHeader,
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Determines whether this instance [can test connection] the specified parameter.
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <returns><c>true</c> if this instance [can test connection] the specified parameter; otherwise, <c>false</c>.</returns>
        private bool CanTestConnection(object param)
        {
            // The command is only enabled when both the server and the address hold non-blank
            // text.
            return !string.IsNullOrWhiteSpace(EmailServer) && !string.IsNullOrWhiteSpace(EmailAddress);
        }

        /// <summary>
        /// Every setter saves the whole settings object at once and blocks the UI thread until the
        /// save finishes. On success the settings are reloaded so the view shows what was actually
        /// stored.
        /// </summary>
        private void UpdateApplicationSettings()
        {
            var updateAppSettingsTask = _facade.UpdateApplicationSettings(_applicationSettings);
            updateAppSettingsTask.Wait();
            if (updateAppSettingsTask.Result)
            {
                var getAppSettingsTask = _facade.GetApplicationSettings();
                getAppSettingsTask.Wait();
                _applicationSettings = getAppSettingsTask.Result;
                // Only these properties are refreshed. The laboratory fields keep their bindings
                // until they are next set.
                OnPropertyChanged(() => EmailAddress);
                OnPropertyChanged(() => EmailServer);
                OnPropertyChanged(() => LeavePlateInAfterExecution);
                OnPropertyChanged(() => CheckPlateBeforeExecution);
                OnPropertyChanged(() => OpticalResponseCompensation);
                OnPropertyChanged(() => GenerateIntrumentCommunicationLog);
            }

            // Validation runs even when the save failed, so errors always reflect the current
            // values.
            _validationHandlerEngine.RunValidationHandlers();
        }

        /// <summary>
        /// Validate the email address
        /// </summary>
        /// <returns>validation error for email if any</returns>
        private List<string> EmailValidationHandler()
        {
            List<string> validationMessages = new List<string>();
            // When both fields are empty there is no error, so e-mail can be left unconfigured. A
            // server without an address is still reported as an invalid address.
            if (string.IsNullOrEmpty(EmailServer) && string.IsNullOrEmpty(EmailAddress))
            {
                return validationMessages;
            }

            string message;
            if (!InputValidationUtil.IsValidEmail(EmailAddress, out message))
            {
                validationMessages.Add(message);
            }

            return validationMessages;
        }

        private void OnPropertyValidated(object sender, PropertyValidationEvent e)
        {
            // This forwards the engine's per-property result to the INotifyDataErrorInfo event so
            // that bindings query GetErrors again.
            NotifyErrorsChanged(e.PropertyName);
        }

        private void NotifyErrorsChanged(string property)
        {
            if (ErrorsChanged != null)
            {
                ErrorsChanged(this, new DataErrorsChangedEventArgs(property));
            }
        }
        #endregion
    }
}
