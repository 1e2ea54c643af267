using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Stubs.Platform;
using Brimerel.MIP.UI.SettingsModule.Resources;
using Brimerel.MIP.UI.SettingsModule.ViewModels;
using Microsoft.Practices.Prism.Events;
using Moq;
using Xunit;

namespace SettingsModule.Tests
{
    public class AccountSettingsTests
    {
        /// <summary>
        /// The expected group names, users, privilege counts and group count below come from this
        /// data file.
        /// </summary>
        private readonly SettingsStore _store = SettingsStore.Load(SettingsStore.DefaultPath);
        private readonly List<string> _messages = new List<string>();
        /// <summary>
        /// The dialog lambdas in Create read this field when a dialog opens, not when Create runs,
        /// so a test may assign it after building the view model.
        /// </summary>
        private Action<PrivilegesDialogViewModel> _user = dialog => { };

        private PrivilegesViewModel Create(ISettingsFacade facade = null)
        {
            var viewModel = new PrivilegesViewModel(facade ?? new SettingsFacade(_store), () => { }, new EventAggregator(), d => _user(d), d => _user(d));
            viewModel.ShowMessage = (message, caption) =>
            {
                _messages.Add(message);
                return true;
            };
            return viewModel;
        }

        /// <summary>
        /// Reads the store directly, so the tests see what the facade saved rather than what the
        /// view model shows. SingleOrDefault gives null when the group is gone and throws if the
        /// name is stored twice.
        /// </summary>
        private UserGroup Stored(string name)
        {
            return _store.UserGroups.SingleOrDefault(g => g.Name == name);
        }

        [Fact]
        public void AddedGroupIsStoredWithItsPrivilegesAndSelected()
        {
            var viewModel = Create();
            _user = dialog =>
            {
                dialog.UserGroupName = "QC";
                dialog.Privileges.Single(p => p.Activity == Activity.SignData).IsChecked = true;
                Assert.True(dialog.IsUserGroupValid);
                dialog.OkCommand.Execute(null);
            };

            viewModel.OpenAddUserGroupDialogCommand.Execute(null);

            // Only one privilege is checked in the dialog, so Single must find exactly the stored
            // SignData privilege, matched by Id.
            Assert.Equal(_store.Privileges.Single(p => p.Type == Activity.SignData).Id, Stored("QC").Privileges.Single().Id);
            Assert.Equal("QC", viewModel.SelectedUserGroup.Name);
            Assert.True(viewModel.IsViewEnabled);
        }

        [Fact]
        public void FailedAddIsReportedAndEnablesTheViewAgain()
        {
            // A loose mock does nothing on AddUserGroup, so the reply comes only from the Raise
            // below, with Success true but Result false.
            var facade = new Mock<ISettingsFacade>();
            var viewModel = Create(facade.Object);
            _user = dialog =>
            {
                dialog.UserGroupName = "QC";
                dialog.OkCommand.Execute(null);
            };

            viewModel.OpenAddUserGroupDialogCommand.Execute(null);
            facade.Raise(f => f.AddUserGroupEvent += null, new GenericEvent<bool> { Success = true, Result = false });

            Assert.Equal(new[] { Security.UserGroupAddFailed }, _messages);
            Assert.True(viewModel.IsViewEnabled);
        }

        [Theory]
        [InlineData("Operators", false)]
        [InlineData("Q C", false)]
        [InlineData("", false)]
        [InlineData("Operators2", true)]
        public void GroupNameMustBeAlphanumericAndUnique(string name, bool valid)
        {
            var viewModel = Create();
            PrivilegesDialogViewModel opened = null;
            _user = dialog =>
            {
                dialog.UserGroupName = name;
                opened = dialog;
            };
            viewModel.OpenAddUserGroupDialogCommand.Execute(null);

            Assert.Equal(valid, opened.IsUserGroupValid);
            // GetErrors returns a non-generic IEnumerable, hence the Cast.
            Assert.Equal(valid, !opened.GetErrors("UserGroupName").Cast<string>().Any());
        }

        [Fact]
        public void EditedGroupIsStoredUnderItsOwnName()
        {
            var viewModel = Create();
            viewModel.SelectedUserGroup = viewModel.AllUserGroups.Single(g => g.Name == "Operators");
            _user = dialog =>
            {
                Assert.True(dialog.IsUserGroupValid);
                dialog.UserGroupDescription = "Run and sign assays";
                dialog.Privileges.Single(p => p.Activity == Activity.SignData).IsChecked = true;
                dialog.OkCommand.Execute(null);
            };

            viewModel.OpenEditUserGroupDialogCommand.Execute(null);

            Assert.Equal("Run and sign assays", Stored("Operators").Description);
            // Three holds only if the data file gives Operators two privileges other than
            // SignData.
            Assert.Equal(3, Stored("Operators").Privileges.Count);
            Assert.Equal("Run and sign assays", viewModel.AllUserGroups.Single(g => g.Name == "Operators").Description);
        }

        [Fact]
        public void DeletingRefusesTheAdminGroupAndGroupsWithUsersAndAsksForTheRest()
        {
            var viewModel = Create();
            // No answer is taken for Administrators or Operators, since they are refused with a
            // message. The false keeps Guests on the first try, and the true removes it on the
            // second. A third Dequeue would throw, and the empty queue at the end shows that both
            // answers were used.
            var answers = new Queue<bool>(new[] { false, true });
            viewModel.DeleteUserGroupConfirmation = () => answers.Dequeue();

            viewModel.DeleteUserGroupCommand.Execute(viewModel.AllUserGroups.Single(g => g.Name == "Administrators"));
            viewModel.DeleteUserGroupCommand.Execute(viewModel.AllUserGroups.Single(g => g.Name == "Operators"));
            Assert.Equal(2, _messages.Count);
            Assert.Equal(3, _store.UserGroups.Count);

            viewModel.DeleteUserGroupCommand.Execute(viewModel.AllUserGroups.Single(g => g.Name == "Guests"));
            Assert.NotNull(Stored("Guests"));
            viewModel.DeleteUserGroupCommand.Execute(viewModel.AllUserGroups.Single(g => g.Name == "Guests"));
            Assert.Null(Stored("Guests"));
            Assert.DoesNotContain(viewModel.AllUserGroups, g => g.Name == "Guests");
            Assert.Empty(answers);
        }

        [Fact]
        public void RemovedUserLeavesTheStoredGroup()
        {
            var viewModel = Create();
            viewModel.DeleteUserConfirmation = () => true;
            viewModel.SelectedUserGroup = viewModel.AllUserGroups.Single(g => g.Name == "Operators");

            viewModel.RemoveUserFromUserGroupCommand.Execute(viewModel.SelectedUserGroupUsers.Single(u => u.DomainName == "LAB\\bob"));

            Assert.Equal(new[] { "LAB\\carol" }, viewModel.SelectedUserGroupUsers.Select(u => u.DomainName));
            // Stored groups name their users by Id only, so the remaining member is compared by Id
            // with the stored user.
            var remaining = Stored("Operators").Users.Select(u => u.Id);
            Assert.Equal(new[] { _store.Users.Single(u => u.DomainName == "LAB\\carol").Id }, remaining);
        }

        [Fact]
        public void AutoLockTimeIsStoredAsAtLeastSixtySeconds()
        {
            var viewModel = Create();

            // 30 seconds is raised to the 60-second minimum, and 90.7 loses its fraction and is
            // stored as 90.
            viewModel.AutoLockTime = TimeSpan.FromSeconds(30);
            Assert.Equal(60, _store.ApplicationSettings.AutoLockTimeInSeconds);

            viewModel.AutoLockTime = TimeSpan.FromSeconds(90.7);
            Assert.Equal(90, _store.ApplicationSettings.AutoLockTimeInSeconds);
        }

        [Fact]
        public void RequireCommentsIsOfferedInComplianceOnly()
        {
            Assert.False(Create().EnableComentsAvailable);
            Assert.True(Create().EnableLoginAvailable);

            // Set in the store before the next Create, so that view model is built with
            // Compliance; the two built above read the file's version.
            _store.ApplicationSettings.ApplicationVersion = (int)ApplicationVersion.Compliance;
            var viewModel = Create();
            Assert.True(viewModel.EnableComentsAvailable);
            Assert.False(viewModel.EnableLoginAvailable);

            viewModel.EnableComents = true;
            Assert.True(_store.ApplicationSettings.CommentRequired);
        }
    }
}
