/*
 * Code-behind for the settings view: it applies language and theme choices through view-model
 * commands and builds a clickable log path line. When the text block loads, the localized
 * description is split at its placeholder and rebuilt as text, a hyperlink showing the log path,
 * and more text. Clicking the link opens Explorer rooted at that path, and the click handler is
 * removed again when the text block unloads.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Brimerel.MIP.UI.SettingsModule.ViewModels;
using Run = System.Windows.Documents.Run;

namespace Brimerel.MIP.UI.SettingsModule.Views
{
    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView
    {
        public SettingsView(ISettingsViewModel viewModel)
        {
            // The view model is set before InitializeComponent, so the bindings see it as soon as
            // they are created.
            DataContext = viewModel;
            InitializeComponent();
        }


        private void LogPath_Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            var settingsViewModel = DataContext as ISettingsViewModel;
            if (settingsViewModel == null)
            {
                return;
            }

            var path = settingsViewModel.LogPath;
            // The path is quoted so Explorer treats a path containing spaces or commas as one
            // argument.
            var arg = String.Format("/root, \"{0}\"", path);
            Process.Start(new ProcessStartInfo("explorer.exe", arg));
        }

        private void CreateLogPathInfo()
        {
            var settingsViewModel = DataContext as ISettingsViewModel;
            if (settingsViewModel == null)
            {
                return;
            }

            // The resource text must contain exactly one "{0}". For example, "Logs are in {0}."
            // splits into "Logs are in " and "."; with no placeholder or with two there are not
            // two parts and the text block is left unchanged.
            var logPathDescriptions = Brimerel.MIP.UI.SettingsModule.Resources.Settings.SettingsLogPathDescription.Split(new[] { "{0}" }, StringSplitOptions.None);
            if (logPathDescriptions.Length != 2)
            {
                return;
            }

            CreateLogPathInfo(logPathDescriptions[0], settingsViewModel.LogPath, logPathDescriptions[1]);
        }

        private void CreateLogPathInfo(string part1, string logPath, string part2)
        {
            var hyperlink = new Hyperlink(new Run(logPath));
            hyperlink.Click += LogPath_Hyperlink_Click;

            var items = new Inline[]
            {
                new Run(part1),
                hyperlink,
                new Run(part2)
            };

            // Clearing first keeps a second load of the text block from adding a second copy of
            // the line and link.
            LogPathDescriptionTextBlock.Inlines.Clear();
            LogPathDescriptionTextBlock.Inlines.AddRange(items);
        }

        /// <summary>
        /// Applies a language the user picks; the selection the binding makes before the view is
        /// loaded is the stored one and is not applied again.
        /// </summary>
        private void LanguageCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (IsLoaded && LanguageCombo.SelectedItem != null)
            {
                ((ISettingsViewModel)DataContext).SetLanguage.Execute(LanguageCombo.SelectedItem);
            }
        }

        /// <summary>
        /// Applies a theme the user picks, by its key.
        /// </summary>
        private void ThemeCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (IsLoaded && ThemeCombo.SelectedValue != null)
            {
                ((ISettingsViewModel)DataContext).SetTheme.Execute(ThemeCombo.SelectedValue);
            }
        }

        /// <summary>
        /// Rebuilt on every load, so the link shows the log path the view model holds at load time.
        /// </summary>
        private void LogPathDescriptionTextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            CreateLogPathInfo();
        }

        private void LogPathDescriptionTextBlock_Unloaded(object sender, RoutedEventArgs e)
        {
            // Only the first hyperlink is detached, matching the single link that
            // CreateLogPathInfo adds.
            var link = LogPathDescriptionTextBlock.Inlines.FirstOrDefault(x => x is Hyperlink) as Hyperlink;
            if (link == null)
                return;
            link.Click -= LogPath_Hyperlink_Click;
        }
    }
}
