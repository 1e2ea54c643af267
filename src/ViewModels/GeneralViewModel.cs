/*
 * Opens a TestViewModel child dialog on TestCommand. Any earlier instance is disposed first, and
 * the new dialog gets AcceptAction as its callback. Accepting the dialog disposes it and clears
 * TestModel.
 */
using System.Linq.Expressions;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;

namespace Brimerel.MIP.UI.SettingsModule.ViewModels
{
    using System;

    public class GeneralViewModel : ViewModelBase
    {
        public GeneralViewModel()
            : base(Guid.NewGuid())
        {
            TestCommand = new RelayCommand(x => ExecuteTestCommand());
        }

        public RelayCommand TestCommand { get; private set; }

        public TestViewModel TestModel { get; private set; }

        private void AcceptAction(bool parameter)
        {
            TestModel.Dispose();
            TestModel = null;
        }

        private void ExecuteTestCommand()
        {
            if (TestModel != null)
            {
                TestModel.Dispose();
                TestModel = null;
            }

            TestModel = new TestViewModel(AcceptAction);
            // The change is announced before IsOpen is set, so bindings see the new instance
            // before it opens.
            OnPropertyChanged(() => TestModel);

            TestModel.IsOpen = true;
        }
    }
}
