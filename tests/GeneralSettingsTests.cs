/*
 * Drives the settings view model against a store loaded from the default path and checks that
 * changes land in that store or go out as events on a shared event aggregator. Each test gets a
 * view model built in the constructor. It acts through commands or property setters, then reads
 * the store, the captured event payloads or the validation state.
 */
using System.Collections.Generic;
using System.Linq;
using Brimerel.MIP.Stubs.Platform;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.SettingsModule.ViewModels;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace SettingsModule.Tests
{
    public class GeneralSettingsTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test loads its own store and
        /// no in-memory change carries over between tests.
        /// </summary>
        private readonly SettingsStore _store = SettingsStore.Load(SettingsStore.DefaultPath);
        private readonly EventAggregator _events = new EventAggregator();
        private readonly SettingsViewModel _viewModel;

        public GeneralSettingsTests()
        {
            _viewModel = new SettingsViewModel(new SettingsFacade(_store), () => { }, _events, new LogService());
        }

        [Fact]
        public void ChosenLanguageIsStoredAsItsCultureCodeAndARestartNoticeIsSent()
        {
            var messages = new List<SendMessagePayload>();
            // Captures every SendMessage payload, so the test can require exactly one notice.
            _events.GetEvent<SendMessage>().Subscribe(messages.Add);

            _viewModel.SetLanguage.Execute(_viewModel.Languages.Single(l => l.EndsWith("(de)")));

            Assert.Equal("de", _store.ApplicationSettings.UILanguage);
            Assert.True(Assert.Single(messages).IsPopUp);
            // A second view model built on the same store shows that the language is read back
            // from the stored culture code and not only held by the first view model.
            Assert.EndsWith("(de)", new SettingsViewModel(new SettingsFacade(_store), () => { }, _events, new LogService()).SelectedLanguage);
        }

        [Fact]
        public void SetThemePublishesThemeChanged()
        {
            string theme = null;
            _events.GetEvent<ThemeChanged>().Subscribe(t => theme = t);

            // Themes is keyed by theme name, and the last key is the name the ThemeChanged event
            // is expected to carry.
            _viewModel.SetTheme.Execute(_viewModel.Themes.Keys.Last());

            Assert.Equal("Office2010Blue", theme);
        }

        [Fact]
        public void LaboratoryDetailsAndPlateOptionsReachTheStore()
        {
            _viewModel.LaboratoryName = "Cell lab";
            _viewModel.LeavePlateInAfterExecution = true;
            _viewModel.CheckPlateBeforeExecution = false;

            Assert.Equal("Cell lab", _store.ApplicationSettings.LaboratoryName);
            Assert.True(_store.ApplicationSettings.LeavePlateInAfterExecution);
            Assert.False(_store.ApplicationSettings.CheckPlateBeforeExecution);
        }

        [Fact]
        public void EmailAddressIsValidated()
        {
            _viewModel.EmailAddress = "lab at example";
            Assert.True(_viewModel.HasErrors);
            Assert.NotEmpty(_viewModel.GetErrors("EmailAddress").Cast<string>());

            _viewModel.EmailAddress = "qc@example.com";
            Assert.False(_viewModel.HasErrors);
            Assert.Empty(_viewModel.GetErrors("EmailAddress").Cast<string>());

            // Clearing both fields must leave no errors, so an empty address counts as not entered
            // rather than as invalid.
            _viewModel.EmailAddress = string.Empty;
            _viewModel.EmailServer = string.Empty;
            Assert.False(_viewModel.HasErrors);
        }

        [Fact]
        public void TestConnectionNeedsServerAndAddress()
        {
            // Relies on the default store already holding both a server and an address.
            Assert.True(_viewModel.TestConnectionCommand.CanExecute(null));

            // A server made only of whitespace counts as missing.
            _viewModel.EmailServer = " ";
            Assert.False(_viewModel.TestConnectionCommand.CanExecute(null));

            _viewModel.EmailServer = "mail.example.com";
            _viewModel.EmailAddress = string.Empty;
            Assert.False(_viewModel.TestConnectionCommand.CanExecute(null));
        }
    }
}
