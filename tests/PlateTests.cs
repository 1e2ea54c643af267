/*
 * Tests the plate adapter and plate template pages against a store loaded from the default path,
 * with dialogs captured by the opener callback instead of shown. The adapter tests check which
 * adapters and templates are offered. They also check that linking or unlinking a template changes
 * the stored links of adapter number 1. The template tests run with the current user as the thread
 * principal. They cover ordering, naming of added or renamed templates, instrument fit, deletion
 * with confirmation, the per-user default and the plate size limits that follow the chosen
 * instruments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Stubs.Platform;
using Brimerel.MIP.UI.SettingsModule.ViewModels;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace SettingsModule.Tests
{
    public class PlateAdapterTests
    {
        private readonly SettingsStore _store = SettingsStore.Load(SettingsStore.DefaultPath);
        private readonly PlateAdaptersViewModel _viewModel;
        private int _dialogs;

        public PlateAdapterTests()
        {
            // Only counts dialog openings; no dialog object is kept.
            _viewModel = new PlateAdaptersViewModel(new SettingsFacade(_store), new EventAggregator(), vm => _dialogs++);
            // Every adapter test works on the first listed adapter, which StoredLinks reads back
            // as number 1.
            _viewModel.SelectedPlateAdapter = _viewModel.AllPlateAdapters.First();
        }

        private IEnumerable<Guid> StoredLinks()
        {
            // Link ids in stored order, read straight from the store rather than from the view
            // model.
            return _store.PlateAdapters.Single(a => a.Number == 1).PlateTemplates.Select(t => t.Id);
        }

        [Fact]
        public void Adapters255And333AreNotListed()
        {
            // Only adapters 1 and 2 are expected; 255 and 333 must be left out.
            Assert.Equal(new[] { 1, 2 }, _viewModel.AllPlateAdapters.Select(a => a.Number));
        }

        [Fact]
        public void AvailableTemplatesExcludeTheAssociatedAndTimingOnes()
        {
            _viewModel.OpenAddPlateTemplatesDialogCommand.Execute(null);

            Assert.Equal(1, _dialogs);
            // Templates already linked to the selected adapter, in this expected order.
            Assert.Equal(new[] { "96-well half area", "96-well standard" }, _viewModel.ViewableAssociatedPlateTemplates.Select(t => t.Name));
            // The available list leaves out the templates already linked and the timing plate.
            Assert.Equal(new[] { "Eppis tube rack", "384-well standard" }, _viewModel.ViewableAvailablePlateTemplates.Select(t => t.Name));
            Assert.True(_viewModel.CanAssociatePlateTemplates);
        }

        [Fact]
        public void AssociatingAndRemovingTemplatesStoreTheLinks()
        {
            var added = _viewModel.ViewableAvailablePlateTemplates.Single(t => t.Name == "384-well standard");
            // The command takes the chosen templates as a list of objects.
            _viewModel.AssociatePlateTemplatesCommand.Execute(new List<object> { added });
            Assert.Contains(added.Id, StoredLinks());
            // Once linked, a template leaves the available list.
            Assert.DoesNotContain(_viewModel.ViewableAvailablePlateTemplates, t => t.Id == added.Id);

            var removed = _viewModel.ViewableAssociatedPlateTemplates.Single(t => t.Name == "96-well standard");
            _viewModel.RemoveAssociatedPlateTemplateCommand.Execute(removed);
            // Removing one link keeps the other links in their order, with the newly linked
            // template last.
            Assert.Equal(new[] { "96-well half area", "384-well standard" }, _store.PlateAdapters.Single(a => a.Number == 1).PlateTemplates
                .Select(l => _store.PlateTemplates.Single(t => t.Id == l.Id).Name));
            // The removed template returns to the available list.
            Assert.Contains(_viewModel.ViewableAvailablePlateTemplates, t => t.Id == removed.Id);
        }
    }

    public class PlateTemplateTests
    {
        private readonly SettingsStore _store = SettingsStore.Load(SettingsStore.DefaultPath);
        private readonly List<PlateTemplateDialogViewModel> _dialogs = new List<PlateTemplateDialogViewModel>();
        private readonly List<string> _messages = new List<string>();
        private readonly User _user;
        private readonly PlateTemplatesViewModel _viewModel;

        public PlateTemplateTests()
        {
            _user = new AuthorizationService(_store).GetCurrentUser();
            // Set before the view model is built, so any read of the thread principal during
            // construction or later already finds this user. The default-template test looks up
            // its stored row by this user's Sid.
            Thread.CurrentPrincipal = new GenericPrincipal(new PlatformIdentity(_user), new string[0]);
            _viewModel = new PlateTemplatesViewModel(new SettingsFacade(_store), vm => _dialogs.Add((PlateTemplateDialogViewModel)vm));
            // Captures message box text instead of showing it, so the delete test can compare the
            // exact messages.
            _viewModel.TheViewMessageBoxAction = (message, caption) => _messages.Add(message);
        }

        private PlateTemplate Stored(string name)
        {
            // Null when missing, so removal and renaming can be checked with Assert.Null.
            return _store.PlateTemplates.SingleOrDefault(t => t.Name == name);
        }

        private void Select(string name)
        {
            _viewModel.SelectedPlateTemplateModel = _viewModel.AllPlateTemplateModels.Single(t => t.Name == name);
        }

        [Fact]
        public void ListIsOrderedByWellsThenNameWithoutEppisAndPcr()
        {
            // The expected order puts the templates with the lower well count first, sorted by
            // name, then the 384-well one. The Eppis tube rack is not listed.
            Assert.Equal(new[] { "96-well half area", "96-well standard", "Timing plate", "384-well standard" },
                _viewModel.AllPlateTemplateModels.Select(t => t.Name));
            Assert.Equal("96-well standard", _viewModel.DefaultPlateTemplateModel.Name);
        }

        [Fact]
        public void AddedTemplateStartsFromTheDefaultsOfItsWellCountAndGetsAFreeName()
        {
            // Taken before adding, so the test can check that the new template does not join the
            // templates that supply defaults.
            var startingTemplates = _viewModel.DefaultValueProviderPlateTemplateModels.Count;
            _viewModel.OpenAddPlateTemplateDialogCommand.Execute(null);
            var dialog = _dialogs.Single();
            Assert.Equal("New 96-well plate", dialog.EditedPlateTemplateName);

            // Switching to 384 wells also loads that size's defaults, which preselect two
            // instrument types.
            dialog.SelectedNumWells = 384;
            Assert.Equal(384, dialog.EditedPlateTemplateModel.NumWells);
            Assert.Equal(2, dialog.SelectedInstrumentTypes.Count);
            // The requested name already exists, so the stored template gets " (2)" appended and
            // becomes "96-well standard (2)".
            dialog.EditedPlateTemplateName = "96-well standard";
            dialog.AddPlateTemplateCommand.Execute(null);

            var added = Stored("96-well standard (2)");
            Assert.Equal(384, added.WellCount);
            Assert.False(added.ReadOnly);
            Assert.Contains(_viewModel.AllPlateTemplateModels, t => t.Name == "96-well standard (2)");
            Assert.Equal(startingTemplates, _viewModel.DefaultValueProviderPlateTemplateModels.Count);
        }

        [Fact]
        public void AddDialogWithoutStartingTemplatesTakesTheChosenWellCount()
        {
            // Built directly, without the page's default-providing templates. Choosing 384 wells
            // must still set the model's well count.
            var dialog = new PlateTemplateDialogViewModel(new SettingsFacade(_store), _viewModel.AllPlateTemplateModels.First(), _viewModel.AllInstrumentTypes, "add", (model, operation) => { });

            dialog.SelectedNumWells = 384;

            Assert.Equal(384, dialog.EditedPlateTemplateModel.NumWells);
        }

        [Fact]
        public void SavedTemplateKeepsOnlyTheInstrumentsItsSizeFits()
        {
            Select("96-well half area");
            _viewModel.OpenViewPlateTemplateDialogCommand.Execute(null);
            var dialog = _dialogs.Single();
            dialog.EditedPlateTemplateModel.PhysicalSizeZ = 20m;
            // Two instrument types are chosen with a plate height of 20. After saving, only the
            // one with ProductId 3020 stays linked.
            dialog.SelectedInstrumentTypes = _store.InstrumentTypes.Where(i => i.ProductId == 1510 || i.ProductId == 3020).ToList();

            dialog.ModifyPlateTemplateCommand.Execute(null);

            Assert.Equal(3020, _store.InstrumentTypes.Single(i => i.Id == Stored("96-well half area").InstrumentTypes.Single().Id).ProductId);
        }

        [Fact]
        public void EditedTemplateIsRenamedToAFreeName()
        {
            Select("96-well half area");
            _viewModel.OpenViewPlateTemplateDialogCommand.Execute(null);
            var dialog = _dialogs.Single();
            // A template that is not read-only opens in edit mode.
            Assert.Equal("Edit Plate Template", dialog.DialogTitle);

            // Renaming onto an existing name also gets the free-name suffix, and the old name
            // disappears from the store.
            dialog.EditedPlateTemplateName = "Timing plate";
            dialog.ModifyPlateTemplateCommand.Execute(null);

            Assert.NotNull(Stored("Timing plate (2)"));
            Assert.Null(Stored("96-well half area"));
        }

        [Fact]
        public void DeletingAsksAndReportsButNeverTouchesReadOnlyTemplates()
        {
            var asked = 0;
            // Confirms every time and counts how often it is asked.
            _viewModel.ConfirmPlateTemplateDeletionFunc = (message, caption) => ++asked > 0;

            // This is a read-only template: the delete command neither asks nor removes it.
            Select("96-well standard");
            _viewModel.DeletePlateTemplateCommand.Execute(null);
            Assert.Equal(0, asked);
            Assert.NotNull(Stored("96-well standard"));

            Select("96-well half area");
            _viewModel.DeletePlateTemplateCommand.Execute(null);
            Assert.Equal(1, asked);
            Assert.Null(Stored("96-well half area"));
            // Exactly one success message follows the deletion.
            Assert.Equal(new[] { "Plate template(s) deleted." }, _messages);
            Assert.DoesNotContain(_viewModel.AllPlateTemplateModels, t => t.Name == "96-well half area");
        }

        [Fact]
        public void SetDefaultIsStoredForTheCurrentUser()
        {
            Select("Timing plate");

            _viewModel.SetAsDefaultPlateTemplateCommand.Execute(null);

            // The default is stored as a row keyed by the user's Sid that points at the template
            // id.
            var stored = _store.DefaultPlateTemplates.Single(d => d.UserSid == _user.Sid);
            Assert.Equal(Stored("Timing plate").Id, stored.PlateTemplateId);
            Assert.Equal("Timing plate", _viewModel.DefaultPlateTemplateModel.Name);
        }

        [Fact]
        public void PlateSizeLimitsFollowTheSelectedInstruments()
        {
            _viewModel.OpenAddPlateTemplateDialogCommand.Execute(null);
            var dialog = _dialogs.Single();
            var types = _store.InstrumentTypes;

            dialog.SelectedInstrumentTypes = types.Where(i => i.ProductId == 3020).ToList();
            // Instrument 3020 alone allows X sizes from 122.0 to 128.3.
            Assert.Equal(128.3m, dialog.PlateSizeXMax);
            Assert.Equal(122.0m, dialog.PlateSizeXMin);

            dialog.SelectedInstrumentTypes = types.Where(i => i.ProductId == 3020 || i.ProductId == 374).ToList();
            Assert.Equal(128.3m, dialog.PlateSizeXMax);
            // Adding 374 raises the X minimum to 123.0 while the maximum stays 128.3. This is
            // consistent with taking the overlap of the instruments' ranges: the largest minimum
            // and the smallest maximum.
            Assert.Equal(123.0m, dialog.PlateSizeXMin);
            Assert.Equal(23.5m, dialog.PlateSizeZMax);

            dialog.SelectedInstrumentTypes = new List<InstrumentType>();
            // With no instrument chosen, the limits fall back to fixed values: here 134 for the X
            // maximum and 25 for the Y minimum.
            Assert.Equal(134m, dialog.PlateSizeXMax);
            Assert.Equal(25m, dialog.PlateSizeYMin);
        }
    }
}
