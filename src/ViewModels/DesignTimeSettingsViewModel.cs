/*
 * A settings view model that satisfies ISettingsViewModel with plain auto-properties and no
 * behaviour of its own. The constructor fills only the language list, with "en" and "fi". Every
 * other property keeps its default of null or false, including the three commands, so nothing runs
 * when they are bound.
 */
using System.Collections.Generic;

using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
using Brimerel.MIP.UI.SettingsModule.Resources;
using System.Collections.ObjectModel;

namespace Brimerel.MIP.UI.SettingsModule.ViewModels
{
    public class DesignTimeSettingsViewModel : ISettingsViewModel
    {
        /// <summary>
        /// Returns a design time SettingsViewModel.
        /// </summary>
        public DesignTimeSettingsViewModel()
        {
            // Only Languages gets values; Themes stays null, so a binding to it shows no entries.
            Languages = new ObservableCollection<string> { "en", "fi" };
        }

        public string Theme { get; set; }
        public RelayCommand SetTheme { get; set; }
        public RelayCommand SetLanguage { get; set; }
        public RelayCommand TestConnectionCommand { get; set; }
        public ObservableCollection<string> Languages { get; set; }
        public IDictionary<string, string> Themes { get; set; }
        public string EmailAddress { get; set; }
        public string EmailServer { get; set; }
        public bool LeavePlateInAfterExecution { get; set; }
        public bool CheckPlateBeforeExecution { get; set; }
        public bool OpticalResponseCompensation { get; set; }
        public bool GenerateIntrumentCommunicationLog { get; set; }
        public string LaboratoryName { get; set; }
        public string LaboratoryAddress { get; set; }
        public string LaboratoryPhoneNumber { get; set; }
        public string LaboratoryEmail { get; set; }
        public string LogPath { get; set; }
    }
}
