/*
 * Supplies an outbound messaging to-do list: a grid of outbox entry logs that failed and were not
 * ignored, with menu commands to ignore or resubmit the selected entries. The host calls
 * InitializeToDoListGrid to build the columns and fill the grid, UpdateToDoListGrid to refill it,
 * and PopulateToDoListActionCommands to offer the commands the user's access allows. Each command
 * handler reads row keys from the grid state, acts on them, then reloads the grid through
 * LoadOutboxEntryLog. Resubmit failures are saved in session state and a message-log window is
 * opened, whose InitialLoad lists them in an error grid. CleanUpStateSettings clears those session
 * values.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using Welririx.Core.AccessControl;

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;


namespace Welririx.Core.Messaging
{
    public class OutboundMessagingLogToDoListApplet : VisualApplet, IToDoList
    {

        #region Result Codes

        /// <summary>
        /// Result codes accessed in the client application.
        /// </summary>
        public struct AppletResultCodes
        {

            /// <summary>
            /// Result code for not finding a control (value = 1).
            /// </summary>
            public const long NOTFOUNDControl = 1;

            /// <summary>
            /// Result code for a failed operation (value = 2).
            /// </summary>
            public const long FAILEDOperation = 2;

            /// <summary>
            /// Result code for failing to load data (value = 3).
            /// </summary>
            public const long FAILEDLoad = 3;

            /// <summary>
            /// Result code for a component being NULL (value = 4).
            /// </summary>
            public static long NULLComponent = 4;
        }

        #endregion Result Codes


        #region Access IDs

        /// <summary>
        /// Access IDs checked in PopulateToDoListActionCommands; a user lacking one does not get
        /// the matching menu command.
        /// </summary>
        private const int accid_ReSubmitMessage = 42666;
        private const int accid_IgnoreMessage = 42667;

        #endregion Access IDs


        #region Session keys

        /// <summary>
        /// Session-state keys for the host grid's original ID, the page being shown, and the failed
        /// results kept for the message-log window.
        /// </summary>
        private const string _SVNOutboxEntryLogGridID = "OutboxEntryLogGridID";
        private const string _CurrentPage = "CurrentPage";
        private const string _ActionResults = "_ActionResults";

        #endregion Session keys


        /// <summary>
        /// Adds nothing beyond the base defaults: the base result is merged into a success result
        /// and returned.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;

            result += base.SetDefaultValues();

            return result;
        }

        /// <summary>
        /// Runs the base cleanup first, then drops the three session values this applet owns, so a
        /// later use starts on the default page with no stale grid ID or failures.
        /// </summary>
        protected override void CleanUpStateSettings()
        {

            base.CleanUpStateSettings();

            this.ClearStateValue(_SVNOutboxEntryLogGridID);
            this.ClearStateValue(_CurrentPage);
            this.ClearStateValue(_ActionResults);
        }

        /// <summary>
        /// Session-backed page selector. The getter stores DefaultPage on the first read, so it
        /// never returns an unset value. OpenMessageLog sets MessageLogGrid before opening the
        /// error window.
        /// </summary>
        MessagingLogAppletPage CurrentPage
        {
            get
            {
                if (this.GetStateValue(_CurrentPage) == null)
                {
                    this.SaveStateValue(_CurrentPage, MessagingLogAppletPage.DefaultPage);
                }

                return this.GetStateValue<MessagingLogAppletPage>(_CurrentPage);
            }
            set
            {
                this.SaveStateValue(_CurrentPage, value);
            }
        }


        #region Form related methods

        /// <summary>
        /// Performs no view setup and always reports success.
        /// </summary>
        public override Result InitView()
        {
            Result result = Result.Success;

            return result;
        }

        /// <summary>
        /// On the message-log page, fills the gdErrors grid with the failed results that
        /// OpenMessageLog stored. On the default page, only the base load runs.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;

            result += base.InitialLoad();

            if (CurrentPage == MessagingLogAppletPage.MessageLogGrid)
            {
                // GetDecoratedName turns the bare ID into the name the control carries on the
                // page. If no grid is found, nothing is filled and no error is added.
                Grid errorGrid =
                    (Grid)FindControl(GetDecoratedName("gdErrors"));

                if (errorGrid != null)
                {
                    Result[] failedResults =
                        this.GetStateValue<Result[]>(_ActionResults);

                    int counter = 0;

                    foreach (Result r in failedResults)
                    {
                        // Row keys are running indexes as strings. With two failed results, the
                        // rows are keyed "0" and "1", and each shows that result's code and
                        // description.
                        string rowKey = errorGrid.AddRow((counter++).ToString());
                        errorGrid.SetCellData(rowKey, "colCode", r.Code);
                        errorGrid.SetCellData(rowKey, "colDescription", r.Description);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Ignores every selected row, then reloads the grid so the ignored entries drop out of the
        /// failed-unignored list. With no grid state for gridId it does nothing and succeeds; with
        /// no selection it shows a localized notice.
        /// </summary>
        public Result OnClickIgnore(string gridId)
        {
            Result result = Result.Success;
            GridState gridState = this.GetControlValueContaining(gridId) as GridState;

            if (gridState != null)
            {
                if (gridState.SelectedRows.Count > 0)
                {
                    foreach (GridState.GridRow row in gridState.SelectedRows)
                    {
                        IOutboxEntryLog outboxEntryLog = NewComponent<IOutboxEntryLog>(CurrentUser);

                        // Cells[0] holds the key because InitializeToDoListGrid adds
                        // gcOutboxEntryLogKey as the first column.
                        outboxEntryLog.OutboxEntryLogKey =
                            Converter.CastToInt(row.Cells[0].Value);

                        // Load and ignore results are accumulated without stopping the loop, so
                        // one failing row does not keep the remaining rows from being ignored.
                        result += outboxEntryLog.LoadByKey();

                        result += outboxEntryLog.Ignore();
                    }

                    // The grid is reloaded only if every row succeeded; otherwise the accumulated
                    // failure is returned without a reload.
                    if (result.IsSuccess)
                    {
                        IOutboxEntryLogCollection outboxEntryLogs = null;
                        result += LoadOutboxEntryLog(out outboxEntryLogs);

                        if (result.IsSuccess)
                        {
                            result += gridState.AddData(outboxEntryLogs);
                        }

                        if (result.IsSuccess)
                        {
                            // Refresh runs only after the new data was added successfully.
                            result += gridState.Refresh(true);
                        }
                    }
                }
                else
                {
                    result += DisplayMessage("OutboxEntryLogNotSelected");
                }
            }
            return result;
        }

        /// <summary>
        /// Collects the selected rows into one collection and hands it to MessagingService.ReSubmit
        /// in a single call, then reloads the grid the same way OnClickIgnore does.
        /// </summary>
        public Result OnClickReSubmit(string gridId)
        {
            Result result = Result.Success;
            GridState gridState = this.GetControlValueContaining(gridId) as GridState;

            if (gridState != null)
            {
                if (gridState.SelectedRows.Count > 0)
                {
                    IOutboxEntryLogCollection outboxEntryLogs =
                        NewComponent<IOutboxEntryLogCollection>(CurrentUser);

                    if (outboxEntryLogs != null)
                    {
                        foreach (GridState.GridRow row in gridState.SelectedRows)
                        {
                            // Entries are keyed but never loaded here, so ReSubmit receives them
                            // with only OutboxEntryLogKey set.
                            IOutboxEntryLog outboxEntryLog = NewComponent<IOutboxEntryLog>(CurrentUser);

                            outboxEntryLog.OutboxEntryLogKey =
                                Converter.CastToInt(row.Cells[0].Value);

                            result += outboxEntryLogs.Add(outboxEntryLog);
                        }

                        // The service call is skipped when the collection ended up empty.
                        if (outboxEntryLogs.Count > 0)
                        {
                            result += MessagingService.ReSubmit(outboxEntryLogs);

                            // When the resubmit fails with a severity ordered at or below Error,
                            // the failures are shown in a separate window instead of being
                            // returned.
                            if (!result.IsSuccess && result.Severity <= ResultSeverity.Error)
                            {
                                // result is replaced by the window-opening result. Once the window
                                // opens, the resubmit failure no longer blocks the grid reload
                                // below.
                                result = OpenMessageLog(result);
                            }
                        }
                    }
                    else
                    {
                        // A null collection component is reported as a critical result with code
                        // NULLComponent (4).
                        result +=
                            new Result(this,
                                AppletResultCodes.NULLComponent,
                                    ResultSeverity.Critical,
                                    "Null OutboxEntryLogCollection Object in OnClickReSubmit");
                    }

                    if (result.IsSuccess)
                    {
                        IOutboxEntryLogCollection loadedOutboxEntryLogs = null;
                        result += LoadOutboxEntryLog(out loadedOutboxEntryLogs);

                        if (result.IsSuccess)
                        {
                            result += gridState.AddData(loadedOutboxEntryLogs);
                        }

                        if (result.IsSuccess)
                        {
                            result += gridState.Refresh(true);
                        }
                    }
                }
                else
                {
                    result += DisplayMessage("OutboxEntryLogNotSelected");
                }
            }
            return result;
        }

        #endregion Form related methods


        #region IToDoList Members

        private Grid _grdOutboxEntryLog;
        private DataTable _childTable;

        /// <summary>
        /// Configures the host-supplied grid for the to-do list and fills it. The grid's incoming
        /// ID is saved to session before the grid is renamed to grdOutboxEntryLog; swapping those
        /// two steps would lose the original ID. Columns are cleared first, so repeated calls do
        /// not duplicate them.
        /// </summary>
        public Result InitializeToDoListGrid(Grid grid, IAccessUser user, StringDictionary parameters)
        {
            Result result = Result.Success;

            this.SaveStateValue(_SVNOutboxEntryLogGridID, grid.ID);

            _grdOutboxEntryLog = grid;

            _grdOutboxEntryLog.ID = "grdOutboxEntryLog";
            _grdOutboxEntryLog.Columns.Clear();
            _grdOutboxEntryLog.RefreshRate = 0;
            // Multi-select lets the Ignore and Resubmit commands act on several rows at once.
            _grdOutboxEntryLog.MultiSelect = true;
            _grdOutboxEntryLog.CanSort = true;
            _grdOutboxEntryLog.CanPage = true;
            _grdOutboxEntryLog.CanGrow = true;

            // Hidden key column, added first so the handlers can read the key from Cells[0];
            // KeyColumn names it as the row key.
            GridColumn column = new GridColumn("gcOutboxEntryLogKey", "OutboxEntryLogKey");

            column.DataType = DataType.Integer;
            column.HideAlways = true;
            column.Bind = "OutboxEntryLog.OutboxEntryLogKey";
            column.ToolTip = "Outbox Entry Log Key";
            _grdOutboxEntryLog.Columns.Add(column);
            _grdOutboxEntryLog.KeyColumn = "gcOutboxEntryLogKey";

            // The message ID is carried in the grid but always hidden.
            column = new GridColumn("gcMessageId", "MessageId");

            column.DataType = DataType.Integer;
            column.HideAlways = true;
            column.Bind = "OutboxEntryLog.MessageId";
            column.ToolTip = "Outbox Entry Message Id";
            _grdOutboxEntryLog.Columns.Add(column);

            column = new GridColumn("gcNoun", "Noun");
            column.DataType = DataType.String;
            column.Width = new System.Web.UI.WebControls.Unit(100, System.Web.UI.WebControls.UnitType.Pixel);
            column.ToolTip = "Message Noun";
            column.Bind = "OutboxEntryLog.Noun";
            // Clicking a noun opens OutboundMessagingLogInfoViewerApplet for the row, using the
            // key from gcOutboxEntryLogKey.
            column.ZoomColumn = "gcOutboxEntryLogKey";
            column.Zoom = "Welririx.Core.Messaging.OutboundMessagingLogInfoViewerApplet";
            _grdOutboxEntryLog.Columns.Add(column);

            column = new GridColumn("gcVerb", "Verb");
            column.DataType = DataType.String;
            column.Width = new System.Web.UI.WebControls.Unit(70, System.Web.UI.WebControls.UnitType.Pixel);
            column.ToolTip = "Message Verb";
            column.Bind = "OutboxEntryLog.Verb";
            _grdOutboxEntryLog.Columns.Add(column);

            column = new GridColumn("gcStatus", "Status");
            column.DataType = DataType.Enumerator;
            column.Width = new System.Web.UI.WebControls.Unit(100, System.Web.UI.WebControls.UnitType.Pixel);
            column.ToolTip = "Message Status";
            column.Bind = "OutboxEntryLog.Status";
            column.Moniker = "Welririx.Core.Messaging.OutboxEntryLog";
            _grdOutboxEntryLog.Columns.Add(column);

            column = new GridColumn("gcCreated", "Created");
            column.DataType = DataType.DateTime;
            // Both date columns use the ddMMMyyHHmm format at 70 pixels wide.
            column.Format = Welririx.UI.Web.Controls.EditBox.TextFormats.ddMMMyyHHmm;
            column.Width = new System.Web.UI.WebControls.Unit(70, System.Web.UI.WebControls.UnitType.Pixel);
            column.ToolTip = "Message Created Date";
            column.Bind = "OutboxEntryLog.CreatedDateTime";
            _grdOutboxEntryLog.Columns.Add(column);

            column = new GridColumn("gcReSubmitted", "Resubmitted");
            column.DataType = DataType.DateTime;
            column.Format = Welririx.UI.Web.Controls.EditBox.TextFormats.ddMMMyyHHmm;
            column.Width = new System.Web.UI.WebControls.Unit(70, System.Web.UI.WebControls.UnitType.Pixel);
            column.ToolTip = "Message Resubmitted Date";
            column.Bind = "OutboxEntryLog.ReSubmittedDate";
            _grdOutboxEntryLog.Columns.Add(column);

            column = new GridColumn("gcReSubmittedBy", "Resubmitted By");
            column.DataType = DataType.String;
            column.Width = new System.Web.UI.WebControls.Unit(80, System.Web.UI.WebControls.UnitType.Pixel);
            column.ToolTip = "Message Resubmitted By";
            column.Bind = "OutboxEntryLog.ReSubmittedBy";
            _grdOutboxEntryLog.Columns.Add(column);

            // The grid is filled only if loading succeeded; after a failed load the columns stay
            // in place with no data.
            IOutboxEntryLogCollection outboxEntryLogs = null;
            result += LoadOutboxEntryLog(out outboxEntryLogs);

            if (result.IsSuccess)
            {
                result += _grdOutboxEntryLog.AddData(outboxEntryLogs);
            }

            return result;
        }


        /// <summary>
        /// Performs no validation and always succeeds.
        /// </summary>
        public Result OnValidate()
        {
            Result result = Result.Success;

            return result;
        }


        /// <summary>
        /// Adds each command only when the current user holds its access ID. The command's second
        /// argument matches the name of its handler method, OnClickIgnore or OnClickReSubmit.
        /// </summary>
        public Result PopulateToDoListActionCommands(MenuCommandCollection oCommands)
        {
            Result result = Result.Success;

            if (CurrentUser.HasAccess(accid_IgnoreMessage))
            {
                oCommands.Add(new MenuCommand("Ignore Selected Message(s)", "OnClickIgnore"));
            }

            if (CurrentUser.HasAccess(accid_ReSubmitMessage))
            {
                oCommands.Add(new MenuCommand("Resubmit Selected Message(s)", "OnClickReSubmit"));
            }

            return result;
        }

        /// <summary>
        /// Refills the given grid state with a fresh load; gridId, user and parameters are not
        /// used.
        /// </summary>
        public Result UpdateToDoListGrid(string gridId, GridState gridState, IAccessUser user, StringDictionary parameters)
        {
            Result result = Result.Success;

            IOutboxEntryLogCollection outboxEntryLogs = null;
            result += LoadOutboxEntryLog(out outboxEntryLogs);

            if (result.IsSuccess)
            {
                result += gridState.AddData(outboxEntryLogs);
            }

            return result;
        }

        #endregion IToDoList Members


        /// <summary>
        /// Stores only the failed results from res and switches CurrentPage, so the new window's
        /// InitialLoad fills the error grid. It then opens MessageLogGrid.aspx under the applet's
        /// page path at 650 by 420 and returns that result.
        /// </summary>
        private Result OpenMessageLog(Result res)
        {
            this.SaveStateValue(_ActionResults, res.GetFailedResults());
            CurrentPage = MessagingLogAppletPage.MessageLogGrid;

            return OpenWindow(base.PagePath + "/MessageLogGrid.aspx", 650, 420);
        }

        /// <summary>
        /// Looks up a localized string by ID and shows it in a message box. If there is no string
        /// table, or the lookup gives null or empty text, nothing is shown and the lookup's result
        /// is returned.
        /// </summary>
        private Result DisplayMessage(string messageId)
        {
            Result result = Result.Success;
            string message = null;

            if (ServerApplication.Strings != null)
            {
                result += ServerApplication.Strings.LoadLocalString(ref message, this, messageId);
            }

            if (result.IsSuccess && !string.IsNullOrEmpty(message))
            {
                result += OpenMessageBox(message);
            }

            return result;
        }

        /// <summary>
        /// Load outbox entry logs.
        /// </summary>
        /// <param name="outboxEntryLogs">Loaded outbox entry log collection.</param>
        /// <returns>Success/Failure and Results collection.</returns>
        private Result LoadOutboxEntryLog(out IOutboxEntryLogCollection outboxEntryLogs)
        {
            Result result = Result.Success;

            IOutboxEntryLogCollection outboxEntryLogCollection =
                NewComponent<IOutboxEntryLogCollection>(CurrentUser);

            if (outboxEntryLogCollection != null)
            {
                // Loads only failed entries that have not been ignored, which is why ignored rows
                // disappear on the next reload.
                result += outboxEntryLogCollection.LoadFailedUnIgnoredOutboxLogEntries();
            }
            else
            {
                result +=
                    new Result(this,
                        AppletResultCodes.NULLComponent,
                            ResultSeverity.Critical,
                                "OutboxEntryLogCollection component is NULL in LoadOutboxEntryLog.");
            }

            // The out value is assigned on both paths and is null when the component could not be
            // created. Every caller adds it to a grid only after checking IsSuccess.
            outboxEntryLogs = outboxEntryLogCollection;

            return result;
        }
    }
}
