using System;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;

namespace Brimerel.MIP.UI.App.WpfUI.Common.ViewModels
{
    /// <summary>
    /// Base class of the models of child windows: the accept command closes the window, then runs the
    /// accept action with the command parameter.
    /// </summary>
    public abstract class ChildWindowViewModelBase<T> : ViewModelBase
    {
        private readonly Action<T> _acceptAction;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChildWindowViewModelBase{T}"/> class.
        /// </summary>
        protected ChildWindowViewModelBase(Action<T> acceptAction, Guid viewId)
            : base(viewId)
        {
            _acceptAction = acceptAction;
            AcceptCommand = new RelayCommand(Accept, _ => CanExecuteAcceptCommand());
        }

        /// <summary>
        /// Gets the command that accepts and closes the window.
        /// </summary>
        public RelayCommand AcceptCommand { get; private set; }

        /// <summary>
        /// Gets or sets whether the window is open.
        /// </summary>
        public bool IsOpen
        {
            get { return Get<bool>(); }
            set { Set(value); }
        }

        /// <summary>
        /// Tells whether the window can be accepted.
        /// </summary>
        public virtual bool CanExecuteAcceptCommand()
        {
            return true;
        }

        private void Accept(object parameter)
        {
            IsOpen = false;
            _acceptAction(parameter is T ? (T)parameter : default(T));
        }
    }

    /// <summary>
    /// The model of a child window that only has to be accepted.
    /// </summary>
    public class SimpleChildWindowViewModel : ChildWindowViewModelBase<bool>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleChildWindowViewModel"/> class.
        /// </summary>
        public SimpleChildWindowViewModel(Action<bool> acceptAction)
            : base(acceptAction, Guid.NewGuid())
        {
        }
    }

    /// <summary>
    /// The model of the dialog showing the details of an audited session.
    /// </summary>
    public class SessionDetailsDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SessionDetailsDialogViewModel"/> class.
        /// </summary>
        public SessionDetailsDialogViewModel(string label, string details)
            : base(Guid.NewGuid())
        {
            Label = label;
            Details = details;
        }

        /// <summary>
        /// Gets the dialog title.
        /// </summary>
        public string Label { get; private set; }

        /// <summary>
        /// Gets the details text.
        /// </summary>
        public string Details { get; private set; }
    }
}
