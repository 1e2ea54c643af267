/*
 * Backs a WPF screen that queries audit trail records through a settings facade, shows them sorted
 * by a chosen column, and exports or prints them as XML. Each facade request is answered by an
 * event: a handler is subscribed before the call and removes itself when it first runs. Search
 * results land in _rawResults. SortResults copies them in the chosen order into _sortedResults,
 * which the UI sees through the read-only Results wrapper. Export and print both send the Ids and
 * types of the displayed records back to the facade and receive an XML stream, which is saved to a
 * file or laid out in a FlowDocument and printed. A failed user load is reported through
 * INotifyDataErrorInfo, while failed searches and XML results whose own Success flag is false show
 * a message box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Win32;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
using Brimerel.MIP.UI.SettingsModule.Comparers;
using Brimerel.MIP.UI.SettingsModule.Resources;
using PrintDialog = System.Windows.Controls.PrintDialog;

namespace Brimerel.MIP.UI.SettingsModule.ViewModels
{
    public class AuditViewModel : ViewModelBase, INotifyDataErrorInfo
    {
        #region private

        private readonly ISettingsFacade _settingsFacade;
        private readonly IAuthorization _authorization;
        /// <summary>
        /// Maps a property name to its single current error message; GetErrors and HasErrors both
        /// read from it, and the shown code writes only the "Users" key.
        /// </summary>
        private readonly Dictionary<string, string> _errorSources = new Dictionary<string, string>();
        /// <summary>
        /// The collection the UI binds to through Results; SortResults clears and refills it from
        /// _rawResults after each search and each sort change.
        /// </summary>
        private readonly ObservableCollection<IAuditTrailRecord> _sortedResults = new ObservableCollection<IAuditTrailRecord>();
        /// <summary>
        /// Holds the last successful search result in the order the facade returned it; it is null
        /// until the first search succeeds, and a failed search leaves it unchanged.
        /// </summary>
        private IList<IAuditTrailRecord> _rawResults;
        private bool _useUserFilter;
        private bool _useTypeFilter;
        private bool _useDateFilter;
        private DateTime _beforeDate;
        private DateTime _afterDate;
        /// <summary>
        /// Starts empty so that the constructor's first assignment of the date column counts as a
        /// change of column rather than a toggle of direction.
        /// </summary>
        private string _resultSortColumnName = string.Empty;
        private User _selectedUser;
        private bool _resultSortDecending;

        #endregion private

        #region constructors

        /// <summary>
        /// Sets up dates, audit types, commands and sorting, and starts the asynchronous user load,
        /// whose answer arrives later through OnGetUsers.
        /// </summary>
        public AuditViewModel(ISettingsFacade settingsFacade, IAuthorization authorization)
            : base(Guid.NewGuid())
        {
            _settingsFacade = settingsFacade;
            _authorization = authorization;

            BeforeDate = DateTime.Now;
            // Worked example: at 14:30 on the 10th, BeforeDate becomes 23:59:59.999 on the 10th,
            // and subtracting seven days gives 23:59:59.999 on the 3rd, which AfterDate truncates
            // to 00:00 on the 3rd. The default range therefore covers eight calendar days.
            AfterDate = BeforeDate - new TimeSpan(7, 0, 0, 0);

            AuditTypes = new Dictionary<AuditTrailRecordType, string>();
            AddLocalizedAuditRecordType(AuditTrailRecordType.Acquisition);
            AddLocalizedAuditRecordType(AuditTrailRecordType.Settings);
            // Picks the first entry AuditTypes enumerates; the type filter in GetFilteredResults
            // reads SelectedAuditTypes, not this property.
            SelectedAuditType = AuditTypes.First();
            // Starts empty, so turning the type filter on without choosing any types sends an
            // empty type list to the query.
            SelectedAuditTypes = new List<object>();

            HasErrors = false;
            // Wraps _sortedResults once; later sorts change the wrapped collection, not this
            // instance, so bindings to Results stay attached.
            Results = new ReadOnlyObservableCollection<IAuditTrailRecord>(_sortedResults);

            // Subscribes before calling GetUsers so that a result raised during the call still
            // reaches OnGetUsers.
            _settingsFacade.GetUsersEvent += OnGetUsers;
            _settingsFacade.GetUsers();

            SearhForResultCommand = new RelayCommand(x => GetFilteredResults());
            ExportResultsCommand = new RelayCommand(x => ExportResults());
            PrintResultsCommand = new RelayCommand(x => PrintResults());

            // Takes the setter's change branch because _resultSortColumnName is still empty;
            // SortResults then runs while _rawResults is null and only clears the list.
            ResultSortColumnName = Settings.SecurityAuditViewResultDateColumn;
            ResultSortDecending = false;

            // With these defaults and the type filter off, a search asks for the selected user's
            // records of every known type within the date range.
            UseDateFilter = true;
            UseUserFilter = true;
        }

        #endregion constructors

        #region Implementation of INotifyDataErrorInfo
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        #endregion

        #region public

        /// <summary>
        /// Selecting a column sorts by it, and selecting the active column again reverses the
        /// direction.
        /// </summary>
        public string ResultSortColumnName
        {
            get { return _resultSortColumnName; }
            set
            {
                // Null or whitespace is ignored entirely: the column, the direction and the
                // displayed order all stay as they are.
                if(!string.IsNullOrWhiteSpace(value))
                {
                    if(value == _resultSortColumnName)
                    {
                        // For example, choosing the Date column twice goes from ascending to
                        // descending, and a third time goes back to ascending.
                        ResultSortDecending = !ResultSortDecending;
                    }
                    else
                    {
                        _resultSortColumnName = value;
                        OnPropertyChanged(() => ResultSortColumnName);    
                    }

                    // Resorts on both paths, so every valid assignment refreshes the displayed
                    // order.
                    SortResults();
                }
            }
        }

        public bool ResultSortDecending
        {
            get { return _resultSortDecending; }
            // Private, so the direction changes only through the toggle in ResultSortColumnName
            // and through the constructor.
            private set
            {
                _resultSortDecending = value;
                OnPropertyChanged(() => ResultSortDecending);
            }
        }

        public bool UseUserFilter
        {
            get { return _useUserFilter; }
            set
            {
                if (_useUserFilter == value)
                {
                    return;
                }

                _useUserFilter = value;
                OnPropertyChanged(() => UseUserFilter);
            }
        }

        public bool UseTypeFilter
        {
            get { return _useTypeFilter; }
            set
            {
                if (_useTypeFilter == value)
                {
                    return;
                }

                _useTypeFilter = value;
                OnPropertyChanged(() => UseTypeFilter);
            }
        }

        public bool UseDateFilter
        {
            get { return _useDateFilter; }
            set
            {
                if (_useDateFilter == value)
                {
                    return;
                }

                _useDateFilter = value;
                OnPropertyChanged(() => UseDateFilter);
            }
        }

        public User SelectedUser
        {
            get { return _selectedUser; }
            set
            {
                if (Equals(value, _selectedUser))
                {
                    return;
                }

                _selectedUser = value;
                OnPropertyChanged(() => SelectedUser);
            }
        }

        /// <summary>
        /// Holds a deferred LINQ query over the facade's list, filtered to Windows users and
        /// ordered by domain name, so each enumeration reruns the filter and the ordering. It is
        /// null until OnGetUsers succeeds.
        /// </summary>
        public IEnumerable<User> Users { get; private set; }

        public KeyValuePair<AuditTrailRecordType, string> SelectedAuditType
        {
            get;
            set;
        }

        /// <summary>
        /// Each item is cast to AuditTrailRecordType when a search runs, so every entry must be a
        /// boxed value of that enum or the cast throws.
        /// </summary>
        public List<object> SelectedAuditTypes
        {
            get;
            set;
        }

        /// <summary>
        /// Maps each offered audit type to its localized label; when the type filter is off, its
        /// keys are the full type list sent to the query.
        /// </summary>
        public IDictionary<AuditTrailRecordType, string> AuditTypes
        {
            get;
            private set;
        }

        public DateTime AfterDate
        {
            get { return _afterDate; }
            set
            {
                if (_afterDate == value) return;
                // Dropping the time makes the lower bound the start of the chosen day. The
                // equality check compares against the already truncated value, so a later time on
                // the same day still passes it and raises the change again.
                _afterDate = new DateTime(value.Year, value.Month, value.Day, 0, 0, 0, 0);
                OnPropertyChanged(() => AfterDate);
            }
        }

        public DateTime BeforeDate
        {
            get { return _beforeDate; }
            set
            {
                if (_beforeDate == value) return;
                // Moving the time to 23:59:59.999 makes the chosen day inclusive when it is used
                // as the upper bound.
                _beforeDate = new DateTime(value.Year, value.Month, value.Day, 23, 59, 59, 999);
                OnPropertyChanged(() => BeforeDate);
            }
        }

        public ReadOnlyObservableCollection<IAuditTrailRecord> Results { get; private set; }

        public bool HasErrors { get; private set; }

        public RelayCommand SearhForResultCommand { get; private set; }

        public RelayCommand ExportResultsCommand { get; private set; }

        public RelayCommand PrintResultsCommand { get; private set; }

        public RelayCommand OpenArchiveDetailsCommand { get; private set; }

        /// <summary>
        /// Asks the authorization service on every get; nothing in this class raises a change
        /// notification for it.
        /// </summary>
        public bool CanPrintExport
        {
            get
            {
                return _authorization.HasRightsForAny(Activity.PrintExport);
            }
        }

        #endregion public

        #region Implementation of INotifyDataErrorInfo

        /// <summary>
        /// A null or empty name returns every stored message, a known name returns a one-element
        /// array, and any other name returns null.
        /// </summary>
        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                return _errorSources.Values;
            }

            if (_errorSources.ContainsKey(propertyName))
            {
                return new[] { _errorSources[propertyName] };
            }

            return null;
        }

        #endregion Implementation of INotifyDataErrorInfo

        #region events

        /// <summary>
        /// Receives the user list requested by the constructor, fills Users and selects a default
        /// user.
        /// </summary>
        private void OnGetUsers(object sender, GenericEvent<IEnumerable<User>> genericEvent)
        {
            _settingsFacade.GetUsersEvent -= OnGetUsers;
            if (genericEvent.Success)
            {
                Users = genericEvent.Result.Where(u => u.UserType == UserType.Windows).OrderBy(u => u.DomainName);
                SetPropertyErrorStatus("Users", null);

                // Prefers the logged-on user, matched by Sid, then falls back to the first listed
                // user. SelectedUser stays null when no Windows user comes back.
                SelectedUser = Users.FirstOrDefault(u => u.Sid.Equals(_authorization.GetCurrentUser().Sid)) ?? Users.FirstOrDefault();
            }
            else
            {
                // On failure Users keeps its previous value, which is null on the first load, and
                // the message is stored under "Users".
                SetPropertyErrorStatus("Users", genericEvent.Exception.ErrorMessage);
            }

            // Raised on success and on failure so the UI rereads Users in both cases.
            OnPropertyChanged(() => Users);
        }

        private void OnGetAuditTrailRecords(object sender, GenericEvent<AuditTrailRecordModel> genericEvent)
        {
            // Cleared before the success check so the busy state ends even when the search failed.
            IsBusy = false;
            // Unsubscribes because GetFilteredResults subscribes again for every search.
            _settingsFacade.GetAuditTrailRecordsEvent -= OnGetAuditTrailRecords;

            // Covers both a failed facade call and a result that reports its own failure; in
            // either case the previous results stay on screen.
            if (!genericEvent.Success || !genericEvent.Result.Success)
            {
                MessageBox.Show(Settings.AuditRecordsGetFailedMessage,
                    Settings.AuditRecordsGetFailedCaption,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            _rawResults = genericEvent.Result.Records;

            // Shows the new records in the current column and direction rather than in the order
            // the facade returned them.
            SortResults();
        }

        private void OnGetXmlStringFromAuditTrailRecords(object sender, GenericEvent<XmlRecordModel> genericEvent)
        {
            // Unsubscribes because ExportResults subscribes again on every export.
            _settingsFacade.GetXmlStringFromAuditTrailRecordsEvent -= OnGetXmlStringFromAuditTrailRecords;
            IsBusy = false;

            // These cases return with no message and no file; IsBusy is already cleared.
            if (!genericEvent.Success || genericEvent.Result == null)
            {
                return;
            }

            if (genericEvent.Success)
            {
                if (!genericEvent.Result.Success)
                {
                    MessageBox.Show(Settings.AuditRecordsGetFailedMessage,
                        Settings.AuditRecordsGetFailedCaption,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                if (genericEvent.Result.RecordStream != null && genericEvent.Result.RecordStream.CanRead)
                {
                    // The save dialog and the copy run only when a readable stream came back.
                    // The stream is closed after the copy, when the copy fails and when the
                    // dialog is cancelled.
                    var saveFileDialog = new SaveFileDialog();
                    saveFileDialog.RestoreDirectory = false;
                    saveFileDialog.DefaultExt = "xml";
                    saveFileDialog.Filter = "XML documents |*.xml";

                    bool? dialogResult = saveFileDialog.ShowDialog();

                    if (dialogResult == true)
                    {
                        using (genericEvent.Result.RecordStream)
                        using (var file = File.CreateText(saveFileDialog.FileName))
                        {
                            // Copies in 4096-byte blocks through the writer's BaseStream, so the
                            // bytes reach the file as received, without going through the writer's
                            // text encoding.
                            var buffer = new byte[4096];
                            int readBytes;
                            while ((readBytes = genericEvent.Result.RecordStream.Read(buffer, 0, buffer.Length)) != 0)
                            {
                                file.BaseStream.Write(buffer, 0, readBytes);
                            }
                        }

                        // Passes the saved path to the shell so the file opens in the program
                        // registered for its type.
                        Process.Start(saveFileDialog.FileName);
                    }
                    else
                    {
                        genericEvent.Result.RecordStream.Close();
                    }
                }
            }
        }

        #endregion events

        #region private

        private void GetFilteredResults()
        {
            // Set before the request; OnGetAuditTrailRecords clears it when the answer arrives.
            IsBusy = true;
            _settingsFacade.GetAuditTrailRecordsEvent += OnGetAuditTrailRecords;
            // The date bounds are held in local time and converted to UTC for the query. When the
            // type filter is off, every type in AuditTypes is sent, so "no type filter" means all
            // known types. With no user to select, the user filter is not applied.
            _settingsFacade.GetAuditTrailRecords(
                UseUserFilter ? SelectedUser?.Id : (Guid?)null,
                UseTypeFilter ? SelectedAuditTypes.Cast<AuditTrailRecordType>().ToList() : AuditTypes.Keys.ToList(),
                UseDateFilter ? AfterDate.ToUniversalTime() : (DateTime?)null,
                UseDateFilter ? BeforeDate.ToUniversalTime() : (DateTime?)null);
        }

        /// <summary>
        /// Printing uses a separate helper with its own handler, so it does not change IsBusy and
        /// does not share the export handler.
        /// </summary>
        private void PrintResults()
        {
            var resultPrinter = new ResultPrinter(_settingsFacade);
            resultPrinter.Print(Results);
        }

        private void ExportResults()
        {
            // With no displayed records nothing is requested and the busy state is not set.
            if (Results == null || Results.Count < 1)
            {
                return;
            }
            IsBusy = true;
            var resultDictionary = new Dictionary<Guid, AuditTrailRecordType>();
            // Sends only the records currently displayed, keyed by Id with their type;
            // Dictionary.Add throws if two records share an Id.
            foreach (var record in Results.ToList())
            {
                resultDictionary.Add(record.Id, record.AuditType);
            }
            _settingsFacade.GetXmlStringFromAuditTrailRecordsEvent += OnGetXmlStringFromAuditTrailRecords;
            _settingsFacade.GetXmlStringFromAuditTrailRecords(resultDictionary);
        }

        /// <summary>
        /// Rebuilds the displayed list from _rawResults in the order given by the current column
        /// and direction.
        /// </summary>
        private void SortResults()
        {
            _sortedResults.Clear();

            // Returns after clearing, so with no raw data the list ends empty and no change for
            // Results is raised.
            if (_rawResults == null || _rawResults.Count < 1) return;

            // Stays in the facade's order when the column name matches none of the known column
            // names.
            IEnumerable<IAuditTrailRecord> sorted = _rawResults;

            if (ResultSortColumnName == Settings.SecurityAuditViewResultVerifiedColumn)
            {
                // Each branch copies _rawResults with ToList before ordering. The column names are
                // compared with the localized header strings from Settings.
                sorted = ResultSortDecending ? _rawResults.ToList().OrderByDescending(a => a.Verified) : _rawResults.ToList().OrderBy(a => a.Verified);
            }
            else if (ResultSortColumnName == Settings.SecurityAuditViewResultDateColumn)
            {
                // Ascending order uses AuditDateComparer on the whole record, while descending
                // order uses the Date property.
                sorted = ResultSortDecending ? _rawResults.ToList().OrderByDescending(a => a.Date) : _rawResults.ToList().OrderBy(a => a, new AuditDateComparer());
            }
            else if (ResultSortColumnName == Settings.SecurityAuditViewResultUserColumn)
            {
                sorted = ResultSortDecending ? _rawResults.ToList().OrderByDescending(a => a.UserDomainName) : _rawResults.ToList().OrderBy(a => a.UserDomainName);
            }
            else if (ResultSortColumnName == Settings.SecurityAuditViewResultTypeColumn)
            {
                sorted = ResultSortDecending ? _rawResults.ToList().OrderByDescending(a => a.AuditType) : _rawResults.ToList().OrderBy(a => a.AuditType);
            }
            else if (ResultSortColumnName == Settings.SecurityAuditViewResultMessageColumn)
            {
                // Message and details sort through comparers on the whole record in both
                // directions.
                sorted = ResultSortDecending ? _rawResults.ToList().OrderByDescending(a => a, new AuditMessageComparer()) : _rawResults.ToList().OrderBy(a => a, new AuditMessageComparer());
            }
            else if (ResultSortColumnName == Settings.SecurityAuditViewResultDetailsColumn)
            {
                sorted = ResultSortDecending ? _rawResults.ToList().OrderByDescending(a => a, new AuditDetailsComparer()) : _rawResults.ToList().OrderBy(a => a, new AuditDetailsComparer());
            }

            // The deferred ordering runs here, and the records are added one at a time to the
            // observable collection.
            foreach (var sortedResult in sorted)
            {
                _sortedResults.Add(sortedResult);
            }

            OnPropertyChanged(() => Results);
        }

        /// <summary>
        /// Stores, replaces or removes the message for one property, then recomputes HasErrors and
        /// announces it.
        /// </summary>
        private void SetPropertyErrorStatus(string propertyName, string errorMessage)
        {
            if (string.IsNullOrEmpty(errorMessage))
            {
                if (_errorSources.ContainsKey(propertyName))
                {
                    _errorSources.Remove(propertyName);
                }
            }
            else
            {
                if (_errorSources.ContainsKey(propertyName))
                {
                    _errorSources[propertyName] = errorMessage;
                }
                else
                {
                    _errorSources.Add(propertyName, errorMessage);
                }

                // ErrorsChanged fires only when a message is stored or replaced; removing a
                // message updates HasErrors without raising it.
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            }

            // Recomputed on every call so it matches the dictionary; for example, removing the
            // last "Users" entry makes it false.
            HasErrors = _errorSources.Count > 0;
            OnPropertyChanged(() => HasErrors);
        }

        private void AddLocalizedAuditRecordType(AuditTrailRecordType auditTrailRecordType)
        {
            // Builds the resource key from the enum name, for example
            // SecurityAuditViewAuditType_Settings. GetString returns null when the key is missing,
            // and that null becomes the label.
            string localized = Settings.ResourceManager.GetString("SecurityAuditViewAuditType_" + auditTrailRecordType);
            // Add throws if the same type is added twice.
            AuditTypes.Add(auditTrailRecordType, localized);
        }

        #endregion private

        #region private helper class

        /// <summary>
        /// Requests the XML for the given records and, once it arrives, prints it as text through a
        /// WPF print dialog.
        /// </summary>
        private class ResultPrinter
        {
            #region Private Fields

            private readonly ISettingsFacade _settingsFacade;
            
            #endregion Private Fields

            #region Public Constructors

            public ResultPrinter(ISettingsFacade settingsFacade)
            {
                _settingsFacade = settingsFacade;
            }

            #endregion Public Constructors

            #region Public Methods

            /// <summary>
            /// Does nothing for a null or empty collection; otherwise subscribes its handler and
            /// sends the records' Id-to-type map to the facade.
            /// </summary>
            public void Print(ICollection<IAuditTrailRecord> results)
            {
                if (results == null || results.Count < 1)
                {
                    return;
                }
                var resultDictionary = new Dictionary<Guid, AuditTrailRecordType>();
                foreach (var record in results.ToList())
                {
                    resultDictionary.Add(record.Id, record.AuditType);
                }
                _settingsFacade.GetXmlStringFromAuditTrailRecordsEvent += OnGetXmlStringFromAuditTrailRecords;
                _settingsFacade.GetXmlStringFromAuditTrailRecords(resultDictionary);
            }

            private void OnGetXmlStringFromAuditTrailRecords(object sender, GenericEvent<XmlRecordModel> genericEvent)
            {
                // Removes itself first; each Print call subscribes the handler again for its own
                // request.
                _settingsFacade.GetXmlStringFromAuditTrailRecordsEvent -= OnGetXmlStringFromAuditTrailRecords;

                if (!genericEvent.Success || genericEvent.Result == null)
                {
                    return;
                }

                if (genericEvent.Success)
                {
                    if (!genericEvent.Result.Success)
                    {
                        MessageBox.Show(Settings.AuditRecordsGetFailedMessage,
                            Settings.AuditRecordsGetFailedCaption,
                            MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                    if (genericEvent.Result.RecordStream != null && genericEvent.Result.RecordStream.CanRead)
                    {
                        var printDialog = new PrintDialog();

                        var dialogResult = printDialog.ShowDialog();
                        if (dialogResult == true)
                        {
                            // printing
                            genericEvent.Result.RecordStream.Position = 0;
                            using (var reader = new StreamReader(genericEvent.Result.RecordStream, Encoding.UTF8))
                            {
                                // The whole XML text becomes one Run in one Paragraph, so it
                                // prints as plain text.
                                var document = new FlowDocument(new Paragraph(new Run(reader.ReadToEnd())));
                                document.PageHeight = printDialog.PrintableAreaHeight;
                                document.PageWidth = printDialog.PrintableAreaWidth;
                                document.PagePadding = new Thickness(50);
                                document.ColumnGap = 0;
                                // With a printable width of 816 this gives 816 - 0 - 50 - 50 =
                                // 716, so a single column fills the area inside the padding and
                                // the text is not split into columns.
                                document.ColumnWidth = document.PageWidth - document.ColumnGap - document.PagePadding.Left - document.PagePadding.Right;

                                IDocumentPaginatorSource idpSource = document;
                                // Sends the paginated document to the printer chosen in the
                                // dialog, with AuditTrails as the job name.
                                printDialog.PrintDocument(idpSource.DocumentPaginator, "AuditTrails");
                            }
                        }

                        // Runs whether or not printing was confirmed in the dialog.
                        genericEvent.Result.RecordStream.Close();
                    }
                }
            }
            
            #endregion Public Methods
        }

        #endregion private helper class
    }
}
