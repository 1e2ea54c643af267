/*
 * A test child-window view model that holds a three-item list and appends a line each time
 * TestCommand runs. CanPressTest gates both TestCommand and the base AcceptCommand through
 * CanExecuteAcceptCommand. Its setter raises CanExecuteChanged on both commands so their enabled
 * state refreshes.
 */
namespace Brimerel.MIP.UI.SettingsModule.ViewModels
{
    using System;
    using Brimerel.MIP.UI.App.WpfUI.Common;
    using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
    using Brimerel.MIP.UI.App.WpfUI.Common.ViewModels;
    using System.Linq.Expressions;
    using System.Collections.ObjectModel;

    public class TestViewModel : ChildWindowViewModelBase<bool>
    {
        private readonly ObservableCollection<string> _testList = new ObservableCollection<string>(new[] { "Test", "List", "Here" });
        private bool _canPressTest = true;

        public TestViewModel(Action<bool> acceptAction)
            :base(acceptAction, Guid.NewGuid())
        {
            // The read-only wrapper exposes _testList live, so items added by ExecuteTestCommand
            // appear in the view without replacing the collection.
            TestList = new ReadOnlyObservableCollection<string>(_testList);

            TestCommand = new RelayCommand(x => ExecuteTestCommand(), x => CanExecuteAcceptCommand());
        }

        public RelayCommand TestCommand { get; private set; }

        public bool CanPressTest
        {
            get { return _canPressTest; }
            set
            {
                _canPressTest = value;
                OnPropertyChanged(() => CanPressTest);
                AcceptCommand.RaiseCanExecuteChanged();
                TestCommand.RaiseCanExecuteChanged();
            }
        }
        public SimpleChildWindowViewModel TestModel { get; private set; }

        public ReadOnlyObservableCollection<string> TestList { get; private set; }

        public override bool CanExecuteAcceptCommand()
        {
            return CanPressTest;
        }

        private void ExecuteTestCommand()
        {
            _testList.Add("This is a test...");
        }
    }
}
