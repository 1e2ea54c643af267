using Brimerel.MIP.Platform.Common;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Xpf.Core;
using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Brimerel.MIP.UI.App.WpfUI.Common.Validations;

namespace Brimerel.MIP.UI.SettingsModule.ViewModels
{
    /// <summary>
    /// The result settings view model
    /// </summary>
    public class ResultSettingsViewModel : ViewModelBase, INotifyDataErrorInfo
    {
        #region Private Fields
        private ISettingsFacade _settingsFacade;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultSettingsViewModel"/> class.
        /// </summary>
        public ResultSettingsViewModel() : base(Guid.NewGuid())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultSettingsViewModel"/> class.
        /// </summary>
        public ResultSettingsViewModel(ISettingsFacade settingsFacade) : base(Guid.NewGuid())
        {
            _settingsFacade = settingsFacade;
            // The default confirm function maps a Yes button to true and anything else, including
            // closing the box, to false.
            ConfirmFunc = (msg, capt) => DXMessageBox.Show(msg, capt, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
            ViewMessageBoxAction = (message) =>
            {
                DXMessageBox.Show(message);
            };
            TheViewMessageBoxAction = (message, caption) =>
            {
                DXMessageBox.Show(message, caption);
            };

            // The number format settings share this view's id, so they belong to the same view.
            NumberFormatSettings = new NumberFormatSettingsViewModel(settingsFacade, this.ViewId);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the confirm func.
        /// </summary>
        public Func<string, string, bool> ConfirmFunc { get; set; }

        /// <summary>
        /// Gets or sets the view message box action.
        /// </summary>
        public Action<string> ViewMessageBoxAction { get; set; }

        /// <summary>
        /// Gets or sets the the view message box action.
        /// </summary>
        public Action<string, string> TheViewMessageBoxAction { get; set; }

        public NumberFormatSettingsViewModel NumberFormatSettings
        {
            get { return Get<NumberFormatSettingsViewModel>(); }
            set
            {
                Set(value);
            }
        }

        #endregion
        #region Public Events
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged = (a, b) => { };
        /// <summary>
        /// This view reports no validation errors, so HasErrors is always false and GetErrors
        /// returns null.
        /// </summary>
        public bool HasErrors
        {
            get { return false; }
        }

        public IEnumerable GetErrors(string propertyName)
        {
            return null;
        }
        #endregion
    }
}
