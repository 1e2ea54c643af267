/*
 * Builds the security settings page: an AuditViewModel is created from the settings facade and
 * authorization and wrapped in an AuditView control that is exposed for display. It also records
 * whether the running application version is VERSION_DDE. All values are set once in the
 * constructor with private setters and raise no change notifications.
 */
using System;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.SettingsModule.Views;
using Brimerel.MIP.UI.SettingsModule.ViewModels;

namespace Brimerel.MIP.UI.SettingsModule.ViewModels
{
    public class SecurityViewModel : ViewModelBase
    {
        public System.Windows.Controls.ContentControl AuditView
        { 
            get; 
            private set; 
        }
        public AuditViewModel AuditViewModel { get; private set; }      
        
        public bool IsDdeVersion
        { 
            get; 
            private set; 
        }
        
        public SecurityViewModel(ISettingsFacade settingsFacade, ApplicationVersion applicationVersion, IAuthorization authorization)
            : base(Guid.Empty)
        {
            IsDdeVersion = (applicationVersion == ApplicationVersion.VERSION_DDE);

            // The view model is created first because AuditView takes it as its constructor
            // argument.
            this.AuditViewModel = new AuditViewModel(settingsFacade, authorization);
            this.AuditView = new AuditView(AuditViewModel);
        }

    }
}
