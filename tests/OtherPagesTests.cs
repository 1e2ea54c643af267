/*
 * Covers the remaining settings pages. Most are built on a settings facade over a store loaded
 * from the default path, and mocks are used where a failure must be simulated. The audit page is
 * checked for its user list, its fallback when users fail to load and its type labels. The result
 * page is checked for a round trip of number formats through the store, and the standard curve
 * page for the names and units it shows. The general page is checked for the open, fill and accept
 * cycle of its test window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Reader.Domain;
using Brimerel.MIP.Stubs.Platform;
using Brimerel.MIP.UI.SettingsModule.ViewModels;
using Moq;
using Xunit;

namespace SettingsModule.Tests
{
    public class SecurityTests
    {
        [Fact]
        public void OfferedUsersAreTheWindowsUsersSortedWithTheCurrentUserSelected()
        {
            var store = SettingsStore.Load(SettingsStore.DefaultPath);
            var authorization = new AuthorizationService(store);
            var current = authorization.GetCurrentUser();

            var viewModel = new AuditViewModel(new SettingsFacade(store), authorization);

            // The expected list holds only Windows users, by domain name in ordinal order.
            var expected = store.Users.Where(u => u.UserType == UserType.Windows).Select(u => u.DomainName).OrderBy(n => n, StringComparer.Ordinal);
            Assert.Equal(expected, viewModel.Users.Select(u => u.DomainName));
            // No user named service may be offered.
            Assert.DoesNotContain(viewModel.Users, u => u.DomainName == "service");
            // The selected user is matched by Sid rather than by reference.
            Assert.Equal(current.Sid, viewModel.SelectedUser.Sid);
        }

        [Fact]
        public void SearchRunsWithoutAUserFilterWhenNoUserCouldBeLoaded()
        {
            // Mocks stand in for both services, so the users event can be raised by hand with an
            // error.
            var facade = new Mock<ISettingsFacade>();
            var viewModel = new AuditViewModel(facade.Object, new Mock<IAuthorization>().Object);
            // Raising GetUsersEvent with only Exception set simulates a failed user load, which
            // leaves no user to filter by.
            facade.Raise(f => f.GetUsersEvent += null, new GenericEvent<IEnumerable<User>> { Exception = new ServiceError { ErrorMessage = "No connection" } });

            viewModel.SearhForResultCommand.Execute(null);

            // The search must still reach the facade, with null in the user position.
            facade.Verify(f => f.GetAuditTrailRecords(null, It.IsAny<List<AuditTrailRecordType>>(), It.IsAny<DateTime?>(), It.IsAny<DateTime?>()));
        }

        [Fact]
        public void EveryTypeTheFilterOffersHasALabel()
        {
            var store = SettingsStore.Load(SettingsStore.DefaultPath);
            var viewModel = new AuditViewModel(new SettingsFacade(store), new AuthorizationService(store));

            // Only these two types, in this order, are offered as filter keys.
            Assert.Equal(new[] { AuditTrailRecordType.Acquisition, AuditTrailRecordType.Settings }, viewModel.AuditTypes.Keys);
            Assert.All(viewModel.AuditTypes.Values, label => Assert.False(string.IsNullOrWhiteSpace(label)));
        }
    }

    public class ResultSettingsTests
    {
        [Fact]
        public void NumberFormatsReachTheStoreAndReadBack()
        {
            var store = SettingsStore.Load(SettingsStore.DefaultPath);
            var formats = new ResultSettingsViewModel(new SettingsFacade(store)).NumberFormatSettings;

            formats.PhotometricDataNumberFormat = 5;
            formats.FluorometricDataNumberFormat = 6;
            formats.TrfDataNumberFormat = 7;
            formats.LuminescenceDataNumberFormat = 8;
            formats.AlphaScreenDataNumberFormat = 9;
            formats.CalculatedDataNumberFormat = 1;
            formats.CalculatedDataNumberFormatType = CalculatedDataNumberFormatType.DecimalNumbers;

            var settings = store.ApplicationSettings;
            Assert.Equal(new[] { 5, 6, 7, 8, 9, 1 }, new[] { settings.PhotometricDataNumberFormat, settings.FluorometricDataNumberFormat, settings.TrfDataNumberFormat, settings.LuminescenceDataNumberFormat, settings.AlphaScreenDataNumberFormat, settings.CalculatedDataNumberFormat });
            // The calculated-data format type is stored as the enum member's name. A second view
            // model on the same store must parse it back to the same enum value.
            Assert.Equal("DecimalNumbers", settings.CalculatedDataNumberFormatType);
            var reread = new ResultSettingsViewModel(new SettingsFacade(store)).NumberFormatSettings;
            Assert.Equal(9, reread.AlphaScreenDataNumberFormat);
            Assert.Equal(CalculatedDataNumberFormatType.DecimalNumbers, reread.CalculatedDataNumberFormatType);
        }
    }

    public class StandardCurveTests
    {
        [Fact]
        public void CurvesAreListedWithInstrumentAndTechnologyNamesAndPointUnits()
        {
            var viewModel = new StandardCurvesViewModel(new SettingsFacade(SettingsStore.Load(SettingsStore.DefaultPath)));

            var protein = viewModel.AllStandardCurveModels.Single(c => c.Name == "Protein assay");
            Assert.Equal(2, viewModel.AllStandardCurveModels.Count);
            Assert.Equal("Photometer 1510", protein.InstrumentTypeName);
            Assert.Equal("Absorbance", protein.MeasurementTechnologyTypeName);
            // Units are kept per point, so one curve can mix them: three points in mg/ml and one
            // in ug/ml.
            Assert.Equal(new[] { "mg/ml", "mg/ml", "mg/ml", "ug/ml" }, protein.CurvePoints.Select(p => p.XUnit));
            // The creation date must come out as local time.
            Assert.Equal(DateTimeKind.Local, protein.CreationDate.Kind);
        }
    }

    public class GeneralViewModelTests
    {
        [Fact]
        public void TestWindowOpensTakesLinesAndClosesOnAccept()
        {
            var viewModel = new GeneralViewModel();

            viewModel.TestCommand.Execute(null);
            var window = viewModel.TestModel;
            Assert.True(window.IsOpen);
            window.TestCommand.Execute(null);
            // One run of the window's test command must yield four lines.
            Assert.Equal(4, window.TestList.Count);

            window.CanPressTest = false;
            Assert.False(window.AcceptCommand.CanExecute(null));
            window.CanPressTest = true;
            var announced = false;
            // Records only an IsOpen change notice raised after the window is already closed.
            window.PropertyChanged += (s, e) => announced |= e.PropertyName == "IsOpen" && !window.IsOpen;
            window.AcceptCommand.Execute(true);

            Assert.True(announced);
            Assert.False(window.IsOpen);
            // Accepting also clears the parent's reference to the window.
            Assert.Null(viewModel.TestModel);
        }
    }
}
