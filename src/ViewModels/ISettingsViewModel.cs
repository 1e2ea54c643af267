using System.Collections.Generic;
using System.Collections.ObjectModel;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;

namespace Brimerel.MIP.UI.SettingsModule.ViewModels
{
    /// <summary>
    /// Contract for the settings screen view model: appearance, laboratory details, plate handling,
    /// instrument logging and mail settings.
    /// </summary>
    public interface ISettingsViewModel
    {

        #region Public Properties

        /// <summary>
        /// Gets or sets a list of supported themes
        /// </summary>
        IDictionary<string, string> Themes { get; set; }

        /// <summary>
        /// Gets or sets the current theme
        /// </summary>
        string Theme { get; set; }

        /// <summary>
        /// Command that applies the selected theme.
        /// </summary>
        RelayCommand SetTheme { get; set; }

        /// <summary>
        /// Gets or sets the list of supported languages
        /// </summary>
        ObservableCollection<string> Languages { get; set; }

        /// <summary>
        /// Command that applies the selected language.
        /// </summary>
        RelayCommand SetLanguage { get; set; }

        /// <summary>
        /// Gets or sets the name of the laboratory
        /// </summary>
        string LaboratoryName { get; set; }

        /// <summary>
        /// Gets or sets the address of the laboratory
        /// </summary>
        string LaboratoryAddress { get; set; }

        /// <summary>
        /// Gets or sets the phone number of the laboratory
        /// </summary>
        string LaboratoryPhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the email address of the laboratory
        /// </summary>
        string LaboratoryEmail { get; set; }

        /// <summary>
        /// Gets or sets whether plates should be presented to the reader after script execution
        /// </summary>
        bool LeavePlateInAfterExecution { get; set; }

        /// <summary>
        /// Gets or sets whether the plate should be presented to the reader before script execution
        /// </summary>
        bool CheckPlateBeforeExecution { get; set; }

        /// <summary>
        /// Gets or sets whether optical response compensation should be enabled for reads
        /// </summary>
        bool OpticalResponseCompensation { get; set; }

        /// <summary>
        /// Gets or sets whether instrument communication log is generated during each command
        /// </summary>
        bool GenerateIntrumentCommunicationLog { get; set; }

        /// <summary>
        /// Gets or sets the email address for mail communication
        /// </summary>
        string EmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the email server for mail communicaiton
        /// </summary>
        string EmailServer { get; set; }

        /// <summary>
        /// Gets or sets the return command for communicating a 'test connection' request
        /// </summary>
        RelayCommand TestConnectionCommand { get; set; }

        /// <summary>
        /// Gets the location of the log files
        /// </summary>
        string LogPath { get; }

        #endregion

    }

}
