/*
 * Code-behind for the privileges view, which asks the user through DevExpress message boxes on
 * behalf of its view model. The PrivilegesViewModel constructor assigns the view's dialog methods
 * to the view model's delegates, so the view model can ask for confirmation without referencing
 * the view. Two mouse-enter handlers keep the user group list's selection on the row whose button
 * the pointer is over.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using Brimerel.MIP.UI.SettingsModule.ViewModels;

namespace Brimerel.MIP.UI.SettingsModule.Views
{
    /// <summary>
    /// Interaction logic for PrivilegesView.xaml
    /// </summary>
    public partial class PrivilegesView
    {
        /// <summary>
        /// This overload only sets the DataContext and wires no confirmation or message delegates.
        /// </summary>
        public PrivilegesView(ISettingsViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        public PrivilegesView(PrivilegesViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;

            // The view model calls these before deleting a user or a group; each returns true only
            // when the user answers Yes.
            viewModel.DeleteUserConfirmation = ShowUserDeletionConfirmationMessageBox;
            viewModel.DeleteUserGroupConfirmation = ShowUserGroupDeletionConfirmationMessageBox;

            // This box has only an OK button, so the delegate reports true whatever the user does.
            viewModel.ShowMessage = (msg, caption) =>
            {
                DXMessageBox.Show(msg, caption, MessageBoxButton.OK);
                return true;
            };
        }

        /// <summary>
        /// The result is discarded because the box has no Yes/No choice.
        /// </summary>
        public void ShowErrorMessageBox(string message)
        {
            ShowMessageBox(message, "Error Occurred", false);
        }

        public bool ShowUserDeletionConfirmationMessageBox()
        {
            return ShowMessageBox(Brimerel.MIP.UI.SettingsModule.Resources.Security.DeleteUserConfirmationMessage, Brimerel.MIP.UI.SettingsModule.Resources.Security.ConfirmationHeader,
                true);
        }

        public bool ShowUserGroupDeletionConfirmationMessageBox()
        {
            return ShowMessageBox(Brimerel.MIP.UI.SettingsModule.Resources.Security.DeleteUserGroupConfirmationMessage, Brimerel.MIP.UI.SettingsModule.Resources.Security.ConfirmationHeader,
                true);
        }

        /// <summary>
        /// With withYesNo the result is true only for Yes, and closing the box or choosing No gives
        /// false. Without it the box uses the default buttons and the method always returns true.
        /// </summary>
        public bool ShowMessageBox(string message, string caption, bool withYesNo)
        {
            if (withYesNo)
            {
                if (DXMessageBox.Show(message, caption, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    return true;
                return false;
            }
            else
            {
                DXMessageBox.Show(message, caption);
                return true;
            }
        }

        /// <summary>
        /// Selecting the hovered row's group before the click makes the list's selection match the
        /// row that owns the button.
        /// </summary>
        private void EditPrivilegesButton_MouseEnter(object sender, MouseEventArgs e)
        {
            // The handler expects its sender to be a Button whose DataContext is an item of the
            // user group list.
            xUserGroupListBox.SelectedItem = (sender as Button).DataContext;

            if (!xUserGroupListBox.IsFocused)
                xUserGroupListBox.Focus();
        }

        private void DeleteUserGroupButton_MouseEnter(object sender, MouseEventArgs e)
        {
            xUserGroupListBox.SelectedItem = (sender as Button).DataContext;

            if (!xUserGroupListBox.IsFocused)
                xUserGroupListBox.Focus();
        }
    }
}
