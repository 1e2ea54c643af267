/*
 * Exercises the K-factor list and its add/edit dialog against a store loaded from the default
 * path. The list view model opens dialogs through a callback that this fixture records. A test can
 * then take the created dialog, set its fields, run its process command and check the store
 * directly. Deletion goes through a replaceable confirm function, and the dialog's validation is
 * checked by itself on a standalone dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Stubs.Platform;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.SettingsModule.ViewModels;
using Xunit;

namespace SettingsModule.Tests
{
    public class KFactorTests
    {
        private readonly SettingsStore _store = SettingsStore.Load(SettingsStore.DefaultPath);
        private readonly List<KFactorDialogViewModel> _dialogs = new List<KFactorDialogViewModel>();
        private readonly KFactorsViewModel _viewModel;

        public KFactorTests()
        {
            // Dialogs surface through this opener callback. The cast makes a test fail at once if
            // a different view model type is opened.
            _viewModel = new KFactorsViewModel(new SettingsFacade(_store), vm => _dialogs.Add((KFactorDialogViewModel)vm));
        }

        /// <summary>
        /// Returns null rather than throwing when the name is absent, which lets a deletion be
        /// checked with Assert.Null.
        /// </summary>
        private KFactor Stored(string name)
        {
            return _store.KFactors.SingleOrDefault(k => k.Name == name);
        }

        [Fact]
        public void ListsTheKFactorsOfTheStoreSortedByName()
        {
            var store = new SettingsStore();
            store.KFactors.Add(new KFactor { Id = Guid.NewGuid(), Name = "Zinc", Value = 0.3m });
            store.KFactors.Add(new KFactor { Id = Guid.NewGuid(), Name = "Acetone", Value = 0.2m });

            // A fresh store with two entries added out of order keeps the sort check independent
            // of the default data.
            var viewModel = new KFactorsViewModel(new SettingsFacade(store), vm => { });

            Assert.Equal(new[] { "Acetone", "Zinc" }, viewModel.AllKFactors.Select(k => k.Name));
        }

        [Fact]
        public void AddEditAndDeleteReachTheStore()
        {
            _viewModel.OpenAddKFactorDialogCommand.Execute(null);
            var add = _dialogs.Single();
            add.KFactorName = "Glycerol";
            add.KFactorValue = 0.3m;
            add.ProcessKFactorCommand.Execute(null);
            Assert.Equal(0.3m, Stored("Glycerol").Value);

            _viewModel.SelectedKFactor = _viewModel.AllKFactors.Single(k => k.Name == "Ethanol");
            _viewModel.OpenEditKFactorDialogCommand.Execute(null);
            var edit = _dialogs.Last();
            edit.KFactorValue = 0.25m;
            // Changing the value in the dialog must not touch the store yet; only the process
            // command writes it.
            Assert.Equal(0.2m, Stored("Ethanol").Value);
            edit.ProcessKFactorCommand.Execute(null);
            Assert.Equal(0.25m, Stored("Ethanol").Value);

            var asked = 0;
            // Returns false on the first call (asked becomes 1) and true on the second (asked
            // becomes 2). So the first delete is refused and leaves the entry, and the second one
            // removes it.
            _viewModel.ConfirmFunc = (message, caption) => ++asked == 2;
            _viewModel.SelectedKFactor = _viewModel.AllKFactors.Single(k => k.Name == "Buffer A");
            _viewModel.DeleteKFactorCommand.Execute(null);
            Assert.NotNull(Stored("Buffer A"));
            _viewModel.DeleteKFactorCommand.Execute(null);
            Assert.Null(Stored("Buffer A"));
            Assert.Equal(2, asked);
        }

        [Fact]
        public void ReadOnlyKFactorsCanBeNeitherEditedNorDeleted()
        {
            _viewModel.SelectedKFactor = _viewModel.AllKFactors.Single(k => k.Name == "Water");

            Assert.False(_viewModel.OpenEditKFactorDialogCommand.CanExecute(null));
            Assert.False(_viewModel.DeleteKFactorCommand.CanExecute(null));
            // Executing anyway checks that the commands guard themselves, not only through
            // CanExecute.
            _viewModel.OpenEditKFactorDialogCommand.Execute(null);
            _viewModel.DeleteKFactorCommand.Execute(null);
            Assert.Empty(_dialogs);
            Assert.NotNull(Stored("Water"));
        }

        [Theory]
        [InlineData("Water", "0.5", true)]
        [InlineData("Water", "1", true)]
        [InlineData("Water", "1.01", false)]
        [InlineData("Water", "0", false)]
        [InlineData("  ", "0.5", false)]
        public void DialogNeedsANameWithACharacterAndAValueAboveZeroUpToOne(string name, string value, bool valid)
        {
            // A start value of 0.5 and a non-blank name make the starting state valid, so each
            // row's outcome comes only from its own inputs.
            var dialog = new KFactorDialogViewModel(new KFactor { Name = "Start", Value = 0.5m }, "add", (k, o) => { });

            dialog.KFactorName = name;
            dialog.KFactorValue = decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture);

            // Valid means a value in (0, 1] and a name with a non-space character. Here 0.5 and 1
            // pass, 1.01 and 0 fail, and a name of only spaces fails. HasErrors must always be the
            // opposite of IsKFactorValid.
            Assert.Equal(valid, dialog.IsKFactorValid);
            Assert.Equal(!valid, dialog.HasErrors);
        }
    }
}
