/*
 * Lists inbound message log entries in a to-do list grid and lets the user ignore or reprocess the
 * selected ones. InitializeToDoListGrid builds the columns and loads the first data.
 * UpdateToDoListGrid reloads the same list each time the page returns. OnClickIgnore and
 * OnClickReProcess act on the selected rows and then reload through LoadInboxEntryLog into the
 * grid state. When reprocessing fails, OpenMessageLog saves the failed results in applet state and
 * switches CurrentPage to MessageLogGrid, so that InitialLoad can fill an error grid from them
 * when the popup page loads.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Web.UI;
using System.Data;

using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Core.Messaging
{
    /// <summary>
    /// Applet to top level list of failed Inbox Log Entries. 
    /// Enables you to View Data, view failed results, IGNORE Messages, ReProcess Messages.
    /// </summary>
	public class InboundMessagingLogToDoListApplet : VisualApplet, IToDoList
    {
        #region StateKeys
        /// <summary>
        /// State key for the ID the incoming grid had; InitializeToDoListGrid saves it before
        /// overwriting the grid's ID with its own.
        /// </summary>
        private const string _SVNInboxEntryLogGridID = "InboxEntryLogGridID";
        /// <summary>
        /// State key behind the CurrentPage property.
        /// </summary>
        private const string _CurrentPage = "CurrentPage";
        /// <summary>
        /// State key for the array of failed Results that OpenMessageLog stores and InitialLoad
        /// reads back to fill the error grid.
        /// </summary>
        private const string _ActionResults = "_ActionResults";
        #endregion StateKeys

        #region Applet overrides

        /// <summary>
        /// This is called to do any cleanup on the state before saving
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            // Remember to call base Applet cleanup of state controller
            base.CleanUpStateSettings();

            // Clearing the page key makes CurrentPage fall back to DefaultPage on its next read,
            // and clearing the results key drops any stored reprocess failures.
            ClearStateValue(InboundMessagingLogToDoListApplet._SVNInboxEntryLogGridID);

            ClearStateValue(_CurrentPage);

            ClearStateValue(_ActionResults);
        }

        /// <summary>
        /// This sets all default values for your applet.
        /// </summary>
		/// <returns>Success of function based on result of outside calls</returns>
        protected override Result SetDefaultValues()
        {
            // Results combine with +=, so the value returned is the base class outcome; this
            // applet adds no defaults of its own.
            Result res = Result.Success;
            // Cascade Result
            res += base.SetDefaultValues();

            return (res);
        }

        // Applet level constants
        public struct AppletResultCodes
        {
            /// <summary>
            /// Codes for the Results this applet builds itself.
            /// </summary>
            public const long NOTFOUNDControl = 1;
            public const long FAILEDOperation = 2;
            public const long FAILEDLoad = 3;
            /// <summary>
            /// Used when NewComponent returns null for the entry-log collection, in both
            /// OnClickReProcess and LoadInboxEntryLog.
            /// </summary>
            public static long NULLComponent = 4;
        }

        /// <summary>
        /// Enum that represents Pages that make up the applet.
        /// </summary>
        enum MessagingLogAppletPage
        {
            /// <summary>
            /// The normal to-do list view, and the value CurrentPage returns when nothing is
            /// stored.
            /// </summary>
            DefaultPage,
            /// <summary>
            /// Set by OpenMessageLog after a failed reprocess; only on this page does InitialLoad
            /// fill the error grid.
            /// </summary>
            MessageLogGrid
        }
 
        /// <summary>
        /// Specifies the page of the applet that is currently shown.
        /// </summary>
        MessagingLogAppletPage CurrentPage
        {

            get
            {
                // On first read, or after cleanup, DefaultPage is stored so the typed read below
                // always finds a value.
                if (base.GetStateValue(InboundMessagingLogToDoListApplet._CurrentPage) == null)
                {
                    base.SaveStateValue(InboundMessagingLogToDoListApplet._CurrentPage, MessagingLogAppletPage.DefaultPage);
                }

                return base.GetStateValue<MessagingLogAppletPage>(InboundMessagingLogToDoListApplet._CurrentPage);
            }

            set
            {
                this.SaveStateValue(InboundMessagingLogToDoListApplet._CurrentPage, value);
            }
        }

        #endregion
        /// <summary>
        /// Applets must implement the InitView method
        /// </summary>
        /// <returns>Success of function based on result of outside calls</returns>
        public override Welririx.Core.Result InitView()
        {
            // Does nothing beyond reporting success; the grid is built in InitializeToDoListGrid
            // instead.
            Result oRes = Result.Success;

            return (oRes);
        }
        #region Applet overrides

        /// <summary>
        /// This function is called after a new controller instance is created
        /// and everytime there after when the state controller is reloaded
        /// </summary>
		/// <returns>Success of function based on result of outside calls</returns>
        protected override Result InitialLoad()
        {
            Result oRes = Result.Success;

            // Call base class initial load
            oRes += base.InitialLoad();

            // On DefaultPage nothing extra is loaded; the error grid exists only on the
            // MessageLogGrid popup.
            if (CurrentPage == MessagingLogAppletPage.MessageLogGrid)
            {
                // If the decorated control is not on the page, the error list is skipped and the
                // result stays whatever the base load returned.
                Grid gridErrors = (Grid)this.FindControl(GetDecoratedName("gdErrors"));

                if (gridErrors != null)
                {
                    // These are the failed Results saved by OpenMessageLog before it opened the
                    // popup.
                    Result[] results = GetStateValue<Result[]>(_ActionResults);

                    // Row keys are sequential strings from "0": three stored failures give rows
                    // "0", "1" and "2", each showing that Result's code and description.
                    int rowCounter = 0;

                    foreach (Result res in results)
                    {
                        string rowKey = gridErrors.AddRow((rowCounter++).ToString());

                        gridErrors.SetCellData(rowKey, "colCode", res.Code);

                        gridErrors.SetCellData(rowKey, "colDescription", res.Description);
                    }
                }
            }

            return oRes;
        }

        #endregion

        #region IToDoList Members

        #region Grid Command Handler Functions

        /// <summary>
        /// Handles the "OnClickIgnore" menu command added in PopulateToDoListActionCommands. It
        /// loads and ignores each selected entry and then reloads the list into the grid state. If
        /// no grid state matches gridId, it returns success without doing anything. With no rows
        /// selected, it shows the localized "InboxEntryLogNotSelected" message.
        /// </summary>
        public Result OnClickIgnore(string gridId)
        {
            Result res = Result.Success;

            // Get the grid state object for the identified grid
            GridState gs = GetControlValueContaining(gridId) as GridState;

            if (gs != null)
            {
                if (gs.SelectedRows.Count > 0)
                {
                    // Every selected row is processed even after an earlier one fails; all
                    // outcomes accumulate in res and only decide whether the reload below runs.
                    foreach (GridState.GridRow row in gs.SelectedRows)
                    {
                        // extract the InboxEntryLogKey from the first cell
                        IInboxEntryLog cInboxEntryLog = NewComponent<IInboxEntryLog>(CurrentUser);

                        // Cell 0 is the hidden gcInboxEntryLogKey column, because
                        // InitializeToDoListGrid adds it first; reordering the columns would feed
                        // a different value here.
                        cInboxEntryLog.InboxEntryLogKey = Converter.CastToInt(row.Cells[0].Value);

                        // Ignore is still called when LoadByKey reports failure; both results are
                        // added to res.
                        res += cInboxEntryLog.LoadByKey();

                        res += cInboxEntryLog.Ignore();
                    }

                    // The grid is reloaded only if every load and ignore succeeded; otherwise the
                    // old rows stay and the combined failure is returned.
                    if (res.IsSuccess)
                    {
                        IInboxEntryLogCollection coll = null;

                        res += LoadInboxEntryLog(out coll);

                        // Add the data to the Grid State object
                        if (res.IsSuccess)
                        {
                            // AddData replaces the state's data, and Refresh(true) then redraws;
                            // Refresh is skipped if AddData failed.
                            res += gs.AddData(coll);
                        }

                        // Refresh the Grid State object
                        if (res.IsSuccess)
                        {
                            res += gs.Refresh(true);
                        }
                    }
                }
                else
                {
                    res += DisplayMessage("InboxEntryLogNotSelected");
                }
            }

            return (res);
        }

        /// <summary>
        /// Handles the "OnClickReProcess" menu command. It gathers the selected entries into one
        /// collection and hands them to MessagingService.ReProcess in a single call. On some
        /// failures it opens the message log popup, then reloads the grid as OnClickIgnore does.
        /// With no rows selected, it shows the same not-selected message.
        /// </summary>
        public Result OnClickReProcess(string gridId)
        {
            Result res = Result.Success;

            // Get the grid state object for the identified grid
            GridState gs = GetControlValueContaining(gridId) as GridState;

            if (gs != null)
            {
                if (gs.SelectedRows.Count > 0)
                {
                    // First hold all the failed selected log entries into an IInboxEntryLogCollection
                    IInboxEntryLogCollection inboundMessageLogEntries = NewComponent<IInboxEntryLogCollection>(CurrentUser);

                    if (inboundMessageLogEntries != null)
                    {
                        foreach (GridState.GridRow row in gs.SelectedRows)
                        {
                            // extract the InboxEntryLogKey from the first cell
                            IInboxEntryLog inboxEntryLog = NewComponent<IInboxEntryLog>(CurrentUser);

                            // The entries carry only their key; unlike OnClickIgnore, there is no
                            // LoadByKey before they are handed on.
                            inboxEntryLog.InboxEntryLogKey = Converter.CastToInt(row.Cells[0].Value);

                            res += inboundMessageLogEntries.Add(inboxEntryLog);
                        }

                        // Re-Process the messages.
                        if (inboundMessageLogEntries.Count > 0)
                        {
                            res += MessagingService.ReProcess(inboundMessageLogEntries);

                            // Failures whose severity compares at or below ResultSeverity.Error
                            // open the message log popup; any other failure is returned unchanged.
                            if (!res.IsSuccess && res.Severity <= ResultSeverity.Error)
                            {
                                // res is replaced by the result of OpenMessageLog, so the
                                // reprocess failure itself no longer sits in res and survives only
                                // in state; whether the grid below reloads depends on that
                                // replacement result.
                                res = OpenMessageLog(res);
                            }
                        }
                    }
                    else
                    {
                        // Records a Critical result when the collection factory returns null, so
                        // ReProcess is never called.
                        res += new Result(this, AppletResultCodes.NULLComponent
                            , ResultSeverity.Critical, "Null InboxEntryLogCollection Object in OnClickReProcess");
                    }

                    // Reload runs after a successful reprocess or after the popup was opened, as
                    // long as res is then a success.
                    if (res.IsSuccess)
                    {
                        IInboxEntryLogCollection coll = null;

                        res += LoadInboxEntryLog(out coll);

                        // Add the data to the Grid State object
                        if (res.IsSuccess)
                        {
                            res += gs.AddData(coll);
                        }

                        // Refresh the Grid State object
                        if (res.IsSuccess)
                        {
                            res += gs.Refresh(true);
                        }
                    }
                }
                else
                {
                    res += DisplayMessage("InboxEntryLogNotSelected");
                }
            }

            return (res);
        }

        #endregion Grid Command Handler Functions

        #region ToDoListApplet interface functions

        /// <summary>
        /// Method that initializes a grid to work with this applet
        /// </summary>
        public Welririx.Core.Result InitializeToDoListGrid(Grid grid, IAccessUser user, System.Collections.Specialized.StringDictionary parameters)
        {
            Result res = Result.Success;

            // Saved before the ID is overwritten below, so the caller's grid ID is kept in state.
            SaveStateValue(InboundMessagingLogToDoListApplet._SVNInboxEntryLogGridID, grid.ID);

            // The field holds the grid for the rest of this setup.
            _grdInboxEntryLog = grid;

            //---------------------------------------------------------------
            // Set up the fixed parts of the grid layout here
            //---------------------------------------------------------------

            _grdInboxEntryLog.ID = "grdInboxEntryLog";

            // Clearing first means a repeated call does not add the columns twice.
            _grdInboxEntryLog.Columns.Clear();

            _grdInboxEntryLog.RefreshRate = 0;

            // Multi-select lets the command handlers loop over several selected rows.
            _grdInboxEntryLog.MultiSelect = true;

            _grdInboxEntryLog.CanSort = true;

            _grdInboxEntryLog.CanPage = true;

            _grdInboxEntryLog.CanGrow = true;

            // Must stay the first column: both command handlers read row.Cells[0] as the entry
            // key.
            GridColumn gcInboxEntryLogKey  = new GridColumn("gcInboxEntryLogKey", "InboxEntryLogKey");
            gcInboxEntryLogKey.DataType     = DataType.Integer;
            gcInboxEntryLogKey.HideAlways   = true;
            gcInboxEntryLogKey.Bind         = "InboxEntryLog.InboxEntryLogKey";
            gcInboxEntryLogKey.ToolTip      = "Inbox Entry Log Key";
            _grdInboxEntryLog.Columns.Add(gcInboxEntryLogKey);

            // The hidden key column is the grid's row key, and the Noun zoom below also draws on
            // it.
            _grdInboxEntryLog.KeyColumn = "gcInboxEntryLogKey";

            GridColumn gcMessageId          = new GridColumn("gcMessageId", "MessageId");
            gcMessageId.DataType            = DataType.Integer;
            gcMessageId.HideAlways          = true;
            gcMessageId.Bind                = "InboxEntryLog.MessageId";
            gcMessageId.ToolTip             = "Inbox Entry Message Id";
            _grdInboxEntryLog.Columns.Add(gcMessageId);

            GridColumn gcNoun               = new GridColumn("gcNoun", "Noun");
            gcNoun.DataType                 = DataType.String;
            gcNoun.Width                    = new System.Web.UI.WebControls.Unit(100, System.Web.UI.WebControls.UnitType.Pixel);
            gcNoun.ToolTip                  = "Message Noun";
            gcNoun.Bind                     = "InboxEntryLog.Noun";
            // Clicking a noun zooms to InboundMessagingLogInfoViewerApplet, passing the value of
            // gcInboxEntryLogKey for that row.
            gcNoun.ZoomColumn = "gcInboxEntryLogKey";
            gcNoun.Zoom = typeof(InboundMessagingLogInfoViewerApplet).FullName;
            _grdInboxEntryLog.Columns.Add(gcNoun);

            GridColumn gcVerb           = new GridColumn("gcVerb", "Verb");
            gcVerb.DataType             = DataType.String;
            gcVerb.Width                = new System.Web.UI.WebControls.Unit(70, System.Web.UI.WebControls.UnitType.Pixel);
            gcVerb.ToolTip              = "Message Verb";
            gcVerb.Bind                 = "InboxEntryLog.Verb";
            _grdInboxEntryLog.Columns.Add(gcVerb);

            GridColumn gcStatus         = new GridColumn("gcStatus", "Status");
            gcStatus.DataType           = DataType.Enumerator;
            gcStatus.Width              = new System.Web.UI.WebControls.Unit(100, System.Web.UI.WebControls.UnitType.Pixel);
            gcStatus.ToolTip            = "Message Status";
            gcStatus.Bind               = "InboxEntryLog.Status";
            gcStatus.Moniker            = typeof(Welririx.Core.Messaging.InboxEntryLog).FullName;
            _grdInboxEntryLog.Columns.Add(gcStatus);

            GridColumn gcCreated        = new GridColumn("gcCreated", "Created");
            gcCreated.DataType          = DataType.DateTime;
            gcCreated.Format            = Welririx.UI.Web.Controls.EditBox.TextFormats.ddMMMyyHHmm;
            gcCreated.Width             = new System.Web.UI.WebControls.Unit(70, System.Web.UI.WebControls.UnitType.Pixel);
            gcCreated.ToolTip           = "Message Created Date";
            gcCreated.Bind              = "InboxEntryLog.CreatedDateTime";
            _grdInboxEntryLog.Columns.Add(gcCreated);

            GridColumn gcProcessingStarted      = new GridColumn("gcStarted", "Started");
            gcProcessingStarted.DataType        = DataType.DateTime;
            gcProcessingStarted.Format          = Welririx.UI.Web.Controls.EditBox.TextFormats.ddMMMyyHHmm;
            gcProcessingStarted.Width           = new System.Web.UI.WebControls.Unit(70, System.Web.UI.WebControls.UnitType.Pixel);
            gcProcessingStarted.ToolTip         = "Message Started Date";
            gcProcessingStarted.Bind            = "InboxEntryLog.BeginProcessingDate";
            _grdInboxEntryLog.Columns.Add(gcProcessingStarted);

            GridColumn gcProcessingEnded    = new GridColumn("gcCompleted", "Completed");
            gcProcessingEnded.DataType      = DataType.DateTime;
            gcProcessingEnded.Format        = Welririx.UI.Web.Controls.EditBox.TextFormats.ddMMMyyHHmm;
            gcProcessingEnded.Width         = new System.Web.UI.WebControls.Unit(70, System.Web.UI.WebControls.UnitType.Pixel);
            gcProcessingEnded.ToolTip       = "Message Completed Date";
            gcProcessingEnded.Bind          = "InboxEntryLog.CompletedProcessingDate";
            _grdInboxEntryLog.Columns.Add(gcProcessingEnded);

            GridColumn gcReProcessed        = new GridColumn("gcReProcessed", "Reprocessed");
            gcReProcessed.DataType          = DataType.DateTime;
            gcReProcessed.Format            = Welririx.UI.Web.Controls.EditBox.TextFormats.ddMMMyyHHmm;
            gcReProcessed.Width             = new System.Web.UI.WebControls.Unit(70, System.Web.UI.WebControls.UnitType.Pixel);
            gcReProcessed.ToolTip           = "Message ReProcessed Date";
            gcReProcessed.Bind              = "InboxEntryLog.ReProcessedDate";
            _grdInboxEntryLog.Columns.Add(gcReProcessed);

            GridColumn gcReProcessedBy      = new GridColumn("gcReProcessedBy", "Reprocessed By");
            gcReProcessedBy.DataType        = DataType.String;
            gcReProcessedBy.Width           = new System.Web.UI.WebControls.Unit(80, System.Web.UI.WebControls.UnitType.Pixel);
            gcReProcessedBy.ToolTip         = "Message Reprocessed By";
            gcReProcessedBy.Bind            = "InboxEntryLog.ReProcessedBy";
            _grdInboxEntryLog.Columns.Add(gcReProcessedBy);

            //---------------------------------------------------------------
            // Add the data
            //---------------------------------------------------------------

            IInboxEntryLogCollection inboxEntryLog = null;

            // Data is added only when the load succeeded; on failure the grid keeps its columns
            // but no rows, and the failure is returned.
            res += LoadInboxEntryLog(out inboxEntryLog);

            if (res.IsSuccess)
            {
                res += _grdInboxEntryLog.AddData(inboxEntryLog);
            }

            return (res);
        }
        
        /// <summary>
        /// Method that is called for ToDoListApplets at a point that validation can
        /// be performed prior to calling the commands that refresh the grids.
        /// </summary>
        public Welririx.Core.Result OnValidate()
        {
            // No validation is done; the refresh commands that follow always get success.
            Result res = Result.Success;
            return (res);
        }

        /// <summary>
        /// Method to populate a command collection with
        /// the available menu commands for the applet.
        /// </summary>
        public Result PopulateToDoListActionCommands(Welririx.UI.Web.Controls.MenuCommandCollection oCommands)
        {
            Result res = Result.Success;
            
            // Add menu commands
            if (CurrentUser.HasAccess(accid_IgnoreMessage))
            {
                // The command name matches the handler method OnClickIgnore in this class.
                oCommands.Add(new MenuCommand("Ignore Selected Message(s)", "OnClickIgnore"));
            }
            // Each command is offered only when the user holds its access ID; a user with neither
            // gets no commands from this applet.
            if (CurrentUser.HasAccess(accid_ReProcessMessage))
            {
                oCommands.Add(new MenuCommand("Reprocess Selected Message(s)", "OnClickReProcess"));
            }

            return (res);
        }

        /// <summary>
        /// Method that is called to update the ToDo List grid with new data based on user
        /// interaction with the grid.
        /// This function is called for every ToDoList found on a returned Page.
        /// </summary>
        public Result UpdateToDoListGrid(string gridId, GridState gridState, Welririx.Core.AccessControl.IAccessUser user, StringDictionary parameters)
        {
            // Loads the same list on every call, independent of which grid or parameters are
            // passed.
            Result res = Result.Success;

            IInboxEntryLogCollection inboxEntryLog = null;

            res += LoadInboxEntryLog(out inboxEntryLog);

            if (res.IsSuccess)
            {
                // On a failed load the grid state is left unchanged and the failure is returned.
                res += gridState.AddData(inboxEntryLog);
            }

            return (res);
        }

        #endregion ToDoListApplet interface functions

        #endregion IToDoLIst Members

        #region Grid command handlers

        /// <summary>
        /// Assigned in InitializeToDoListGrid.
        /// </summary>
        private Grid _grdInboxEntryLog;

        #endregion Grid command handlers

        #region Child Applet command handlers

        DataTable _childTable;

        /// <summary>
        /// Access IDs that PopulateToDoListActionCommands checks against CurrentUser before
        /// offering each command.
        /// </summary>
        private const int accid_ReProcessMessage = 42665;
        private const int accid_IgnoreMessage = 42667;

        #endregion Child Applet command handlers

        #region Class-Specific function

        /// <summary>
        /// Only the failed parts of res are stored. The page is switched before the window opens,
        /// so InitialLoad for MessageLogGrid.aspx finds both the page and the results it needs.
        /// Opens a 650 by 420 window under PagePath.
        /// </summary>
        private Result OpenMessageLog(Result res)
        {
            SaveStateValue(_ActionResults, res.GetFailedResults());

            CurrentPage = MessagingLogAppletPage.MessageLogGrid;

            return (OpenWindow(this.PagePath + "/MessageLogGrid.aspx", 650, 420));
        }

        /// <summary>
        /// Looks up a localized string by messageId and shows it in a message box. If the string
        /// table is absent, or the lookup gives an empty string, no box is shown and the lookup
        /// result is returned.
        /// </summary>
        private Result DisplayMessage(string messageId)
        {
            Result funcRes = Result.Success;

            string szDisplayString = null;

            if (ServerApplication.Strings != null)
            {
                funcRes += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref szDisplayString, this, messageId);
            }

            if (funcRes.IsSuccess && !String.IsNullOrEmpty(szDisplayString))
            {
                funcRes += OpenMessageBox(szDisplayString);
            }

            return (funcRes);
        }
        #endregion

        #region Load methods

        /// <summary>
        /// The out parameter is always assigned, and is null when the factory returns null; callers
        /// use it only after checking IsSuccess. A null component gives a Critical NULLComponent
        /// result.
        /// </summary>
        private Result LoadInboxEntryLog(out IInboxEntryLogCollection inboxEntryLogs)
        {
             Result res = Result.Success;

             IInboxEntryLogCollection inboxEntryLog = NewComponent<IInboxEntryLogCollection>(CurrentUser);

             if (inboxEntryLog != null)
             {
                 res += inboxEntryLog.LoadFailedUnIgnoredInboxLogEntries();
             }
             else
             {
                 res += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Critical, "InboxEntryLogCollection component is NULL in LoadInboxEntryLog.");
             }

            inboxEntryLogs = inboxEntryLog;

            return res;
        }
        #endregion Load methods
    }
}
