using System.Linq;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.SettingsModule.ViewModels;
using Xunit;

namespace SettingsModule.Tests
{
    public class KFactorTests
    {
        [Fact]
        public void DialogRejectsValueAboveOne()
        {
            var dialog = new KFactorDialogViewModel(new KFactor { Name = "Water", Value = 0.5m }, "add", (k, o) => { });
            Assert.True(dialog.IsKFactorValid);

            dialog.KFactorValue = 1.01m;

            Assert.False(dialog.IsKFactorValid);
            Assert.Single(dialog.GetErrors("KFactorValue").Cast<string>());
        }
    }
}
