namespace Brimerel.MIP.UI.SettingsModule.ViewModels
{
    using System;

    using Brimerel.MIP.UI.App.WpfUI.Common;

    /// <summary>
    /// The view model for the get user name dialog.
    /// </summary>
    public class GetUserNameDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// The view id is a fresh Guid, so every dialog instance gets its own identity.
        /// </summary>
        public GetUserNameDialogViewModel()
            : base(Guid.NewGuid())
        {
        }

        /// <summary>
        /// Gets or sets the full name.
        /// </summary>
        public string FullName
        {
            get
            {
                return Get<string>();
            }

            set
            {
                Set(value);
                // The OK state is derived from FullName, so bound buttons must be told to re-read
                // it whenever the name changes.
                OnPropertyChanged(() => IsOkEnabled);
            }
        }

        /// <summary>
        /// Gets the is OK enabled.
        /// </summary>
        public bool IsOkEnabled
        {
            // Only null or empty disables OK; a name of only spaces still enables it.
            get { return !string.IsNullOrEmpty(FullName); }
        }
    }
}
