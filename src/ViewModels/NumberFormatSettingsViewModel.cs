/*
 * Exposes the per-measurement-type number format settings of the application settings object for
 * two-way binding. The constructor loads ApplicationSettings synchronously through the facade. If
 * no task is returned, the field stays null: every getter returns a default (1, or
 * SignificantDigits) and every setter only raises PropertyChanged. When settings are loaded, a
 * setter that changes a value writes it into that object and calls UpdateApplicationSettings. That
 * method persists the whole object, blocks until the facade answers, reloads the settings on
 * success and only then notifies the view. Every facade call here is waited on by the calling
 * thread.
 */
namespace Brimerel.MIP.UI.SettingsModule.ViewModels
{
    using System;
    using Brimerel.MIP.Platform.Domain;
    using Brimerel.MIP.UI.App.WpfUI.Common;
    using Brimerel.MIP.Reader.Domain;

    /// <summary>
    /// The view model for the Number Format Settings
    /// </summary>
    public class NumberFormatSettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// The reader settings facade.
        /// </summary>
        private readonly ISettingsFacade _facade;

        /// <summary>
        /// Application settings to be persisted
        /// </summary>
        private ApplicationSettings _applicationSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="NumberFormatSettingsViewModel" /> class.
        /// </summary>
        /// <param name="facade">The facade.</param>
        /// <param name="viewId">The view id.</param>
        public NumberFormatSettingsViewModel(ISettingsFacade facade, Guid viewId)
            : base(viewId)
        {
            // A null facade is rejected at once, because every later property change depends on
            // it.
            if (facade == null)
            {
                throw new ArgumentNullException("facade");
            }

            _facade = facade;
            // Wait blocks the constructing thread until the settings arrive. A faulted task makes
            // Wait throw an AggregateException out of the constructor.
            var getAppSettingsTask = _facade.GetApplicationSettings();

            // A null task leaves _applicationSettings null, which puts every property into the
            // default behaviour of its getter and setter.
            if (getAppSettingsTask != null)
            {
                getAppSettingsTask.Wait();
                _applicationSettings = getAppSettingsTask.Result;
            }
        }

        /// <summary>
        /// Gets or sets the photometric data number format.
        /// </summary>
        /// <value>The photometric data number format.</value>
        public int PhotometricDataNumberFormat
        {
            get
            {
                // Without loaded settings the view shows format 1.
                if (_applicationSettings == null)
                {
                    return 1;
                }
                else
                {
                    // Returns whatever integer is stored; no range is enforced here.
                    return _applicationSettings.PhotometricDataNumberFormat;
                }
            }

            set
            {
                // The inequality check skips the persist-and-reload round trip when a binding
                // writes back the value already held.
                if (_applicationSettings != null)
                {
                    if (_applicationSettings.PhotometricDataNumberFormat != value)
                    {
                        // The new value goes into the shared settings object before persisting, so
                        // UpdateApplicationSettings sends it together with every unchanged field.
                        _applicationSettings.PhotometricDataNumberFormat = value;
                        UpdateApplicationSettings(() => PhotometricDataNumberFormat);
                    }
                }
                else
                {
                    // With nowhere to store the value, this notification makes the bound control
                    // read the getter again and show the default 1.
                    OnPropertyChanged("PhotometricDataNumberFormat");
                }
            }
        }

        /// <summary>
        /// Gets or sets the fluorometric data number format.
        /// </summary>
        /// <value>The fluorometric data number format.</value>
        public int FluorometricDataNumberFormat
        {
            get
            {
                if (_applicationSettings == null)
                {
                    return 1;
                }
                else
                {
                    return _applicationSettings.FluorometricDataNumberFormat;
                }
            }

            set
            {
                if (_applicationSettings != null)
                {
                    if (_applicationSettings.FluorometricDataNumberFormat != value)
                    {
                        _applicationSettings.FluorometricDataNumberFormat = value;
                        UpdateApplicationSettings(() => FluorometricDataNumberFormat);
                    }
                }
                else
                {
                    OnPropertyChanged("FluorometricDataNumberFormat");
                }
            }
        }

        /// <summary>
        /// Gets or sets the time resolved fluorometric data number format.
        /// </summary>
        /// <value>The time resolved fluorometric data number format.</value>
        public int TrfDataNumberFormat
        {
            get
            {
                if (_applicationSettings == null)
                {
                    return 1;
                }
                else
                {
                    return _applicationSettings.TrfDataNumberFormat;
                }
            }

            set
            {
                if (_applicationSettings != null)
                {
                    if (_applicationSettings.TrfDataNumberFormat != value)
                    {
                        _applicationSettings.TrfDataNumberFormat = value;
                        UpdateApplicationSettings(() => TrfDataNumberFormat);
                    }
                }
                else
                {
                    OnPropertyChanged("TrfDataNumberFormat");
                }
            }
        }

        /// <summary>
        /// Gets or sets the luminescence data number format.
        /// </summary>
        /// <value>The luminescence data number format.</value>
        public int LuminescenceDataNumberFormat
        {
            get
            {
                if (_applicationSettings == null)
                {
                    return 1;
                }
                else
                {
                    return _applicationSettings.LuminescenceDataNumberFormat;
                }
            }

            set
            {
                if (_applicationSettings != null)
                {
                    if (_applicationSettings.LuminescenceDataNumberFormat != value)
                    {
                        _applicationSettings.LuminescenceDataNumberFormat = value;
                        UpdateApplicationSettings(() => LuminescenceDataNumberFormat);
                    }
                }
                else
                {
                    OnPropertyChanged("LuminescenceDataNumberFormat");
                }
            }
        }

        /// <summary>
        /// Gets or sets the alpha screen data number format.
        /// </summary>
        /// <value>The alpha screen data number format.</value>
        public int AlphaScreenDataNumberFormat
        {
            get
            {
                if (_applicationSettings == null)
                {
                    return 1;
                }
                else
                {
                    return _applicationSettings.AlphaScreenDataNumberFormat;
                }
            }

            set
            {
                if (_applicationSettings != null)
                {
                    if (_applicationSettings.AlphaScreenDataNumberFormat != value)
                    {
                        _applicationSettings.AlphaScreenDataNumberFormat = value;
                        UpdateApplicationSettings(() => AlphaScreenDataNumberFormat);
                    }
                }
                else
                {
                    OnPropertyChanged("AlphaScreenDataNumberFormat");
                }
            }
        }

        /// <summary>
        /// Gets or sets the calculated data number format.
        /// </summary>
        /// <value>The calculated data number format.</value>
        public int CalculatedDataNumberFormat
        {
            get
            {
                if (_applicationSettings == null)
                {
                    return 1;
                }
                else
                {
                    return _applicationSettings.CalculatedDataNumberFormat;
                }
            }

            set
            {
                if (_applicationSettings != null)
                {
                    if (_applicationSettings.CalculatedDataNumberFormat != value)
                    {
                        _applicationSettings.CalculatedDataNumberFormat = value;
                        UpdateApplicationSettings(() => CalculatedDataNumberFormat);
                    }
                }
                else
                {
                    OnPropertyChanged("CalculatedDataNumberFormat");
                }
            }
        }

        /// <summary>
        /// Gets or sets the calculated data number format type.
        /// </summary>
        /// <value>The calculated data number format.</value>
        public CalculatedDataNumberFormatType CalculatedDataNumberFormatType
        {
            get
            {
                if (_applicationSettings == null)
                {
                    // Without settings the default is the SignificantDigits member rather than a
                    // number.
                    return CalculatedDataNumberFormatType.SignificantDigits;
                }
                else
                {
                    // The settings hold the type as its enum name. Enum.Parse turns it back,
                    // throwing ArgumentException for a string that names no member and
                    // ArgumentNullException for null.
                    return (CalculatedDataNumberFormatType)Enum.Parse(typeof(CalculatedDataNumberFormatType), _applicationSettings.CalculatedDataNumberFormatType);
                }
            }

            set
            {
                if (_applicationSettings != null)
                {
                    // Comparison and storage both use the name, so SignificantDigits becomes
                    // "SignificantDigits", the same form the getter parses.
                    string valueAsString = value.ToString();
                    if (_applicationSettings.CalculatedDataNumberFormatType != valueAsString)
                    {
                        _applicationSettings.CalculatedDataNumberFormatType = valueAsString;
                        UpdateApplicationSettings(() => CalculatedDataNumberFormatType);
                    }
                }
                else
                {
                    OnPropertyChanged("CalculatedDataNumberFormatType");
                }
            }
        }

        /// <summary>
        /// Updates the application settings.
        /// </summary>
        /// <typeparam name="T">The type of the <see cref="System.Linq.Expressions.Expression{T}"/>.</typeparam>
        /// <param name="property">The property.</param>
        private void UpdateApplicationSettings<T>(System.Linq.Expressions.Expression<Func<T>> property)
        {
            // The whole settings object is sent, not just the changed field, and Wait keeps the
            // setter blocked until the facade answers.
            var updateAppSettingsTask = _facade.UpdateApplicationSettings(_applicationSettings);
            updateAppSettingsTask.Wait();
            // When the update reports false, no reload or notification follows, and
            // _applicationSettings keeps the value assigned by the setter.
            if (updateAppSettingsTask.Result)
            {
                // reload the application settings
                var getAppSettingsTask = _facade.GetApplicationSettings();
                getAppSettingsTask.Wait();

                // Replacing the object with the reloaded copy makes later getters return what the
                // facade supplies after the update.
                _applicationSettings = getAppSettingsTask.Result;

                // The expression names the property to raise; T exists only to type that lambda.
                OnPropertyChanged(property);
            }
        }
    }
}
