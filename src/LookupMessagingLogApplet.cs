/*
 * Drives a web page for searching inbound and outbound messaging log entries and acting on the
 * entries a user selects in a grid. The active tab is kept in applet state as the tab's control
 * file name, and GetCurrentTabName maps it to "Inbound" or "Outbound" for the search, clear,
 * double-click and ignore handlers to branch on. A search turns the tab's edit boxes, status
 * drop-down, check boxes and date ranges into where-terms, loads a new log collection and pushes
 * it into the tab's grid. Reprocess, resubmit and ignore load each selected entry by key, act on
 * it, and then rerun the search to refresh the grid. When a reprocess or resubmit returns a
 * non-success at or below Warning severity, OpenMessageLog stores the failed results and switches
 * CurrentPage, so that a later InitialLoad lists them in an error grid.
 */
using System;
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Configuration;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.Core.Messaging;
using Welririx.UI.Web.Controls;
using TextBox = System.Web.UI.WebControls.TextBox;

namespace Welririx.Core.Messaging
{
    /// <summary>
    ///   This class implements an Applet for looking up the inbound and outbound messaging logs.
    /// </summary>
    public class LookupMessagingLogApplet : VisualApplet
    {
        # region Constants

        /// <summary>
        /// Supplies the Code of each failure Result this applet builds. For example, a status
        /// drop-down that can't be found yields Code 0 (NOTFOUNDControl), and a grid state missing
        /// after a successful search load yields Code 4 (NULLGridState).
        /// </summary>
        public struct AppletResultCodes
        {
            #region Result Codes
            public static Int64 NOTFOUNDControl = 0;

            public static Int64 NULLComponent = 1;

            public static Int64 FAILEDOperation = 2;

            public const Int64 NULLComplist = 3;

            public const Int64 NULLGridState = 4;

            public const Int64 FAILEDLoad = 5;

            #endregion Result Codes
        }

        /// <summary>
        /// Keys under which SetDefaultValues registers the inbox and outbox log collections in
        /// CompList.
        /// </summary>
        private const string _INBOXENTRYLOGS = "InboxEntryLogCollection";
        private const string _OUTBOXENTRYLOGS = "OutboxEntryLogCollection";

        /// <summary>
        /// Joined to PagePath to form PageUrl, which InitView hands to SetViewPage.
        /// </summary>
        private const string _LOOKUPMESSAGINGLOGPage = "LookupMessagingLog.aspx";
        /// <summary>
        /// Tab control files that the swap rules load. The tab click handlers also save these same
        /// strings under CurrentTab, and GetCurrentTabName matches against them, so renaming one
        /// changes which handler branch runs.
        /// </summary>
        private const string _LOOKUPMESSAGINGLOGINBOUNDTABPage = "LookupMessagingLogInboundTab.ascx";
        private const string _LOOKUPMESSAGINGLOGOUTBOUNDTABPage = "LookupMessagingLogOutboundTab.ascx";

        /// <summary>
        /// Product family passed with every "Entity.Field" identifier when the searches build their
        /// where and order-by terms.
        /// </summary>
        private const string _PRODUCTFAMILY = "Core.Messaging";

        /// <summary>
        /// Child applet names that OnDoubleClick passes to CallChildApplet, with the selected log
        /// key as the only argument.
        /// </summary>
        private const string _INBOUNDMESSAGINGLOGINFOVIEWERMoniker = "Welririx.Core.Messaging.InboundMessagingLogInfoViewerApplet";
        private const string _OUTBOUNDMESSAGINGLOGINFOVIEWERMoniker = "Welririx.Core.Messaging.OutboundMessagingLogInfoViewerApplet";

        /// <summary>
        /// State keys. CurrentTab holds the active tab's control file name. DecoratorId is written
        /// once in SetDefaultValues and cleared in CleanUpStateSettings; nothing else here reads
        /// it.
        /// </summary>
        private const string _SVCurrentTab = "CurrentTab";
        private const string _SVDecoratorId = "DecoratorId";

        /// <summary>
        /// The searches and OnClickClear reach these drop-downs through GetControlValueContaining,
        /// a substring match. The fill methods instead look them up by this exact name with
        /// FindControl.
        /// </summary>
        private const string _INBOUNDSTATUSDropdownBox = "ddbInboundStatus";
        private const string _OUTBOUNDSTATUSDropdownBox = "ddbOutboundStatus";

        /// <summary>
        /// Grid control names, always reached by substring through GetControlValueContaining.
        /// </summary>
        private const string _INBOUNDMESSAGELOGGrid = "grdInboundMessageLog";
        private const string _OUTBOUNDMESSAGELOGGrid = "grdOutboundMessageLog";

        /// <summary>
        /// Access identifiers checked with CurrentUser.HasAccess. They decide whether the action
        /// button is enabled and which menu items it carries.
        /// </summary>
        private const int accid_ReProcessMessage = 42665; 
        private const int accid_ReSubmitMessage =  42666;
        private const int accid_IgnoreMessage =    42667; 

        // SessionValues

        private const string _LOOKUPMESSAGINGLOGSPAGETitle = "PageTitle";
        /// <summary>
        /// State key behind the CurrentPage property, which decides what InitialLoad renders.
        /// </summary>
        private const string _CurrentPage = "CurrentPage";
        /// <summary>
        /// State key for the array of failed Results that OpenMessageLog stores and InitialLoad
        /// reads back into the error grid.
        /// </summary>
        private const string _ActionResults = "_ActionResults";

        #endregion Constants
               
        #region Instance Base class methods

        /// <summary>
        /// Sets full page validation and then runs the base defaults. Only if those succeed does it
        /// register a new inbox collection and a new outbox collection in CompList and seed the tab
        /// state. A collection that NewComponent returns as null is skipped without adding a
        /// failure Result, so CompList may end up holding one collection or neither.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            PageValidationMode = PageValidationMode.Full;

            Result res = Result.Success;
            res += base.SetDefaultValues();

            if (res.IsSuccess)
            {
                IInboxEntryLogCollection liItem = NewComponent<IInboxEntryLogCollection>(CurrentUser);
                if (liItem != null)
                {
                    CompList.Add(liItem, _INBOXENTRYLOGS);
                }

                IOutboxEntryLogCollection loItem = NewComponent<IOutboxEntryLogCollection>(CurrentUser);
                if (loItem != null)
                {
                    CompList.Add(loItem, _OUTBOXENTRYLOGS);
                }
                
                // We are always starting on the Inbound tab
                SaveStateValue(_SVCurrentTab, 0);
                // Along with the integer 0 saved under CurrentTab just above: 0 matches neither
                // tab file name in GetCurrentTabName, so the tab-dependent handlers take no branch
                // until a tab click handler overwrites the value.
                SaveStateValue(_SVDecoratorId, "_ctl2_");  
            }

            return res;
        }      

        /// <summary>
        /// After the base cleanup, clears all four state values this applet writes: tab, decorator,
        /// current page and stored action results. The next read of CurrentPage therefore falls
        /// back to DefaultPage, and no old failed results remain to be shown.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            ClearStateValue(_SVCurrentTab);
            ClearStateValue(_SVDecoratorId);
            ClearStateValue(_CurrentPage);
            ClearStateValue(_ActionResults);
        }

        #endregion Instance Base class methods

        #region Custom Methods

        /// <summary>
        /// Resolved relative to PagePath; InitView loads the view from this URL.
        /// </summary>
        protected override string PageUrl
        {
            get { return PagePath + "/" + _LOOKUPMESSAGINGLOGPage; }
        }

        /// <summary>
        /// Chooses what InitialLoad renders: the search page with its localized title, or the grid
        /// of failed action results that OpenMessageLog prepares. MessageLogGrid takes the value 2
        /// because it follows DefaultPage = 1.
        /// </summary>
        private enum MessagingLogAppletPage
        {
            DefaultPage = 1,
            MessageLogGrid
        }

        /// <summary>
        /// The getter has a side effect. When no value is stored, it writes DefaultPage to state
        /// before reading, so the first read on a fresh applet returns DefaultPage and leaves it
        /// saved.
        /// </summary>
        private MessagingLogAppletPage CurrentPage
        {
            get { 
                    if (GetStateValue(_CurrentPage) == null)
                    {                        
                        SaveStateValue(_CurrentPage, MessagingLogAppletPage.DefaultPage);
                    }

                    return GetStateValue<MessagingLogAppletPage>(_CurrentPage);
                }

            set {
                    SaveStateValue(_CurrentPage, value);
                }
        }


        /// <summary>
        ///		Create instance of page and fill it
        /// </summary>
        /// <returns> Success if everything goes good </returns>
        public override Result InitView()
        {
            // Loads the page at PageUrl as this applet's view; the result of SetViewPage becomes
            // the method's result.
            Result res = Result.Success;
            res += SetViewPage(PageUrl);

            return res;
        }

        /// <summary>
        /// Runs base.InitialLoad first, then renders according to CurrentPage. On DefaultPage it
        /// loads the localized "PageTitle" string and sets it as the tab title. On MessageLogGrid
        /// it fills the decorated "gdErrors" grid with one row per stored failed Result, using the
        /// row's position as its key: three stored results give rows "0", "1" and "2", each showing
        /// that result's Code and Description.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result res = Result.Success;
            res += base.InitialLoad();

            if (CurrentPage == MessagingLogAppletPage.DefaultPage)
            {
                string title = NullDefault.StringDefault;
                // title starts as NullDefault.StringDefault and is replaced with the localized
                // string looked up by the "PageTitle" key for this applet.
                ServerApplication.Strings.LoadLocalString(ref title, this, _LOOKUPMESSAGINGLOGSPAGETitle);
                res += SetViewTabTitle(title);
            }            
            else if (CurrentPage == MessagingLogAppletPage.MessageLogGrid)
            {
                // The name goes through GetDecoratedName before lookup. If no grid is found, no
                // rows are added and res keeps what base.InitialLoad returned.
                Grid lgErrors = (Grid)FindControl(GetDecoratedName("gdErrors"));

                if (lgErrors != null)
                {
                    // OpenMessageLog writes this array before it sets CurrentPage to
                    // MessageLogGrid, so the array is present whenever this branch is reached that
                    // way.
                    Result[] laFailedResults = GetStateValue<Result[]>(_ActionResults);
                    int index = 0;

                    foreach (Result failedResult in laFailedResults)
                    {
                        // index++ yields its value before incrementing, so the first row key is
                        // "0", and each later row gets the next integer.
                        string row = lgErrors.AddRow(index++.ToString());

                        lgErrors.SetCellData(row, "colCode", failedResult.Code);
                        lgErrors.SetCellData(row, "colDescription", failedResult.Description);
                    }
                }
            }

            return res;
        }

        #endregion Custom Applet Methods

        #region Rule Methods

        /// <summary>
        ///        Swap the Inbound Log  Tabs.
        /// </summary>
        /// <param name="keys">
        ///       <list type="keys">
        ///            <item name="Source">The Source of the swap value.</item>
        ///            <item name="Key">The Tab Key.</item>
        ///        </list>
        /// </param>
        /// <returns>
        ///        Result.Fail if there are 0 items in the key passed in, 
        ///        Result.Success if we were able to fill the tab or 
        ///        Result from if we weren't.
        /// </returns> 
        public Result Rule_SwapInboundLogTab(params object[] keys)
        {
            Result res = Result.Success;

            // Only when keys.Length exceeds NullDefault.IntDefault is keys[0] read, as the tab key
            // string. The inbound tab control is then loaded into the control that
            // VContext.SourceID names. Otherwise nothing runs and Success is returned.
            if(keys.Length > NullDefault.IntDefault)
            {
                res += FillTab(VContext.SourceID, Converter.CastToString(keys[0]), PagePath + "/" + _LOOKUPMESSAGINGLOGINBOUNDTABPage);

                if (res.IsSuccess)
                {
                    // The status drop-down sits on the tab that was just loaded, so it is filled
                    // only after FillTab succeeds. A failed FillTab leaves it empty.
                    res += FillInboundMessageStatusDropDown();
                }
            }

            return res;
        }

        /// <summary>
        ///        Swap the Outbound Log  Tabs.
        /// </summary>
        /// <param name="keys">
        ///       <list type="keys">
        ///            <item name="Source">The Source of the swap value.</item>
        ///            <item name="Key">The Tab Key.</item>
        ///        </list>
        /// </param>
        /// <returns>
        ///        Result.Fail if there are 0 items in the key passed in, 
        ///        Result.Success if we were able to fill the tab or 
        ///        Result from if we weren't.
        /// </returns> 
        public Result Rule_SwapOutboundLogTab(params object[] keys)
        {
            Result res = Result.Success;

            // Mirrors the inbound swap rule with the outbound tab control file.
            if (keys.Length > NullDefault.IntDefault)
            {
                res += FillTab(VContext.SourceID, Converter.CastToString(keys[0]), PagePath + "/" + _LOOKUPMESSAGINGLOGOUTBOUNDTABPage);

                if (res.IsSuccess)
                {
                    // Filled only after a successful FillTab, because the drop-down belongs to the
                    // newly loaded outbound tab.
                    res += FillOutboundMessageStatusDropDown();
                }
            }

            return res;
        }

        /// <summary>
        /// 	Response event for the search inbound log tab
        /// </summary>
        /// <param name="keys">
        ///       <list type="keys">
        ///            <item name="Source">Name of the source control that generated the event. ( usually a Command button )</item>
        ///            <item name="AppletContainerId">The ID of the container the Applet is loaded into e.g. "_ctl0_"</item>
        ///            <item name="Event">The event type ( usually "OnClick" or "OnPropertyChanged" )</item>
        ///            <item name="Param">Parameter passed in by the source ( not used )</item>
        ///            <item name="ControlIdx">index value of the source e.g. "4.2.3.1"</item>
        ///        </list>
        /// </param>
        /// <returns>
        /// 	Result.Success
        /// </returns>
        public Result OnClickLookupMessagingLogInboundTab(params object[] keys)
        {
            Result res = Result.Success;

            // Records the tab by its control file name, which GetCurrentTabName maps back to
            // "Inbound" for the search, clear, double-click and ignore handlers.
            SaveStateValue(_SVCurrentTab, _LOOKUPMESSAGINGLOGINBOUNDTABPage);

            // The action button is enabled if the user holds either the reprocess access or the
            // ignore access, and disabled if the user holds neither.
            if (CurrentUser.HasAccess(accid_ReProcessMessage) || CurrentUser.HasAccess(accid_IgnoreMessage))
            {
                res += DisableNavigationButton("btnAction", false);
            }
            else
            {
                res += DisableNavigationButton("btnAction", true);
            }

            // The menu command is queued on the page first, and its items are appended to that
            // same object afterwards. A user with only the ignore access gets an enabled button
            // with the single "Ignore Selected Message(s)" item bound to OnClickIgnore. A user
            // with neither access gets a disabled button and no items.
            CmdSetActionButtonMenuItems acButtonMenus = new CmdSetActionButtonMenuItems("btnAction", true, true);
            res += Page.AddCommand(acButtonMenus);

            if (CurrentUser.HasAccess(accid_ReProcessMessage))
            {
                MenuCommand reprocessMenu = new MenuCommand("Reprocess Selected Message(s)", "OnClickReProcess");
                acButtonMenus.AddMenuItem(reprocessMenu);
            }

            if (CurrentUser.HasAccess(accid_IgnoreMessage))
            {
                MenuCommand ignoreMenu = new MenuCommand("Ignore Selected Message(s)", "OnClickIgnore");
                acButtonMenus.AddMenuItem(ignoreMenu);
            }

            return res;
        }

        /// <summary>
        /// 	Response event for the search outbound log tab
        /// </summary>
        /// <param name="keys">
        ///       <list type="keys">
        ///            <item name="Source">Name of the source control that generated the event. ( usually a Command button )</item>
        ///            <item name="AppletContainerId">The ID of the container the Applet is loaded into e.g. "_ctl0_"</item>
        ///            <item name="Event">The event type ( usually "OnClick" or "OnPropertyChanged" )</item>
        ///            <item name="Param">Parameter passed in by the source ( not used )</item>
        ///            <item name="ControlIdx">index value of the source e.g. "4.2.3.1"</item>
        ///        </list>
        /// </param>
        /// <returns>
        /// 	Result.Success
        /// </returns>
        public Result OnClickLookupMessagingLogOutboundTab(params object[] keys)
        {
            Result res = Result.Success;

            // Same scheme as the inbound handler, but the outbound tab is gated on the resubmit or
            // ignore access, and resubmit takes the place of reprocess in the menu.
            SaveStateValue(_SVCurrentTab, _LOOKUPMESSAGINGLOGOUTBOUNDTABPage);

            if (CurrentUser.HasAccess(accid_ReSubmitMessage) || CurrentUser.HasAccess(accid_IgnoreMessage))
            {
                res += DisableNavigationButton("btnAction", false);
            }
            else
            {
                res += DisableNavigationButton("btnAction", true);
            }

            CmdSetActionButtonMenuItems acButtonMenus = new CmdSetActionButtonMenuItems("btnAction", true, true);
            res += Page.AddCommand(acButtonMenus);

            if (CurrentUser.HasAccess(accid_ReSubmitMessage))
            {
                MenuCommand reSubmitMenu = new MenuCommand("Resubmit Selected Message(s)", "OnClickReSubmit");
                acButtonMenus.AddMenuItem(reSubmitMenu);
            }

            if (CurrentUser.HasAccess(accid_IgnoreMessage))
            {
                MenuCommand ignoreMenu = new MenuCommand("Ignore Selected Message(s)", "OnClickIgnore");
                acButtonMenus.AddMenuItem(ignoreMenu);
            }

            return res;
        }

        /// <summary>
        ///    OnClick handler for the Search messaging logs search button
        /// </summary>
        /// <returns>
        /// 	Result.Success or Result.AnyFailing
        /// </returns>     
        public Result OnClickSearch()
        {
            Result res = Result.Success;

            // Dispatches on the recorded tab. When the tab name is neither "Inbound" nor
            // "Outbound", for example before any tab was clicked, no search runs and Success is
            // returned.
            switch (GetCurrentTabName())
            {
                case "Inbound":
                    res += SearchInboundMessagingLogs();
                    break;
                case "Outbound":
                    res += SearchOutboundMessagingLogs();
                    break;
            }

            return res;
        }

        /// <summary>
        ///     Used to show the Information viewer for a grid row 
        /// </summary>
        /// <returns>
        /// 	Result.Success
        /// </returns> 
        public Result OnDoubleClick()
        {
            Result res = Result.Success;
            
            switch (GetCurrentTabName())
            {
                case "Inbound":
                    // SelectedKey is used only when it is a string. A non-string selection,
                    // including none at all, opens nothing and returns Success.
                    GridState doInboundLogGrid = GetControlValueContaining(_INBOUNDMESSAGELOGGrid) as GridState;
                    if (doInboundLogGrid != null)
                    {
                        object keyObject = doInboundLogGrid.SelectedKey;

                        if (keyObject is string)
                        {
                            // For example, the key "1042" becomes 1042 and opens the inbound info
                            // viewer with that key. A key that converts to 0, to a negative number
                            // or to NullDefault.LongDefault opens nothing.
                            long key = Converter.CastToLong(keyObject);

                            if ((key != NullDefault.LongDefault) && (key > 0))
                            {
                                res += CallChildApplet(_INBOUNDMESSAGINGLOGINFOVIEWERMoniker,
                                                       null,
                                                       new object[]{key});
                            }
                        }
                    }
                    else
                    {
                        // A missing grid state produces an Error Result with code NULLComponent in
                        // place of the initial Success.
                        res = new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
                                            "InboxEntryLogsGridState component is NULL in OnDoubleClick.");
                    }
                    break;
                case "Outbound":
                    // Outbound branch: same key rules as the inbound one, applied to the outbound
                    // grid and the outbound info viewer.
                    GridState doOutboundLogGrid = GetControlValueContaining(_OUTBOUNDMESSAGELOGGrid) as GridState;
                    if (doOutboundLogGrid != null)
                    {
                        object keyObject = doOutboundLogGrid.SelectedKey;

                        if (keyObject is string)
                        {
                            long key = Converter.CastToLong(keyObject);

                            if ((key != NullDefault.LongDefault) && (key > 0))
                            {
                                res += CallChildApplet(_OUTBOUNDMESSAGINGLOGINFOVIEWERMoniker,
                                                       null,
                                                       new object[] { key });
                            }
                        }
                    }
                    else
                    {
                        res = new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
                                            "OutboxEntryLogsGridState component is NULL in OnDoubleClick.");
                    }
                    break;
            }

            return res;
        }


        /// <summary>
        /// 	Ignore selected logs from the grid of the current tab
        /// </summary>
        /// <returns>
        /// 	Result.Success
        /// </returns>
        public Result OnClickIgnore()
        {
            Result res = Result.Success;

            switch (GetCurrentTabName())
            {
                case "Inbound":
                    #region Inbound

                    GridState inboundGridState;
                    IInboxEntryLog loInboundEntryLog;

                    // Reads the inbound grid state by substring name; a missing grid state gives a
                    // NULLComponent Error Result.
                    inboundGridState = GetControlValueContaining(_INBOUNDMESSAGELOGGrid) as GridState;

                    if (inboundGridState != null)
                    {
                        // With no rows selected, the localized "InboxEntryLogNotSelected" message
                        // is shown and nothing is ignored.
                        if (inboundGridState.SelectedRows.Count > 0)
                        {
                            // The first cell of each selected row is taken as the entry key. A new
                            // log component is created per row, loaded by that key and then
                            // ignored. A failing row does not stop the loop, so the remaining rows
                            // are still processed, and every row's Results are combined into res.
                            foreach (GridState.GridRow grRow in inboundGridState.SelectedRows)
                            {
                                loInboundEntryLog = NewComponent<IInboxEntryLog>(CurrentUser);
                                loInboundEntryLog.InboxEntryLogKey = Converter.CastToInt(grRow.Cells[0].Value);

                                res += loInboundEntryLog.LoadByKey();
                                res += loInboundEntryLog.Ignore();
                            }

                            // refresh
                            if (res.IsSuccess)
                            {
                                // Rerunning the search reloads the grid with the filters currently
                                // on screen; with the ignored check box unchecked, the entries
                                // just ignored fall out of the results. The grid state fetched
                                // above is refreshed again only if the search succeeded.
                                res += SearchInboundMessagingLogs();
                            }
                            if (res.IsSuccess)
                            {
                                res += inboundGridState.Refresh(true);
                            }
                        }
                        else
                        {
                            res += DisplayMessage("InboxEntryLogNotSelected");
                        }
                    }
                    else
                    {
                        res = new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
                                           "InboxEntryLogsGridState component is NULL in OnDoubleClick.");
                    }

                    #endregion Inbound

                    break;
                case "Outbound":
                    #region Outbound

                    GridState outboundGridState;
                    IOutboxEntryLog loOutboundEntryLog;

                    // Outbound branch: mirrors the inbound steps, using OutboxEntryLogKey, the
                    // outbound grid, the outbound search and the "OutboxEntryLogNotSelected"
                    // message.
                    outboundGridState = GetControlValueContaining(_OUTBOUNDMESSAGELOGGrid) as GridState;

                    if (outboundGridState != null)
                    {
                        if (outboundGridState.SelectedRows.Count > 0)
                        {
                            foreach (GridState.GridRow grRow in outboundGridState.SelectedRows)
                            {
                                loOutboundEntryLog = NewComponent<IOutboxEntryLog>(CurrentUser);
                                loOutboundEntryLog.OutboxEntryLogKey = Converter.CastToInt(grRow.Cells[0].Value);

                                res += loOutboundEntryLog.LoadByKey();
                                res += loOutboundEntryLog.Ignore();
                            }

                            // refresh
                            if (res.IsSuccess)
                            {
                                res += SearchOutboundMessagingLogs();
                            }
                            if (res.IsSuccess)
                            {
                                res += outboundGridState.Refresh(true);
                            }
                        }
                        else
                        {
                            res += DisplayMessage("OutboxEntryLogNotSelected");
                        }
                    }
                    else
                    {
                        res = new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
                                                                   "OutboxEntryLogsGridState component is NULL in OnDoubleClick.");
                    }
                    #endregion Outbound

                    break;
            }

            return res;
        }

        /// <summary>
        /// 	Reprocess selected failed inbox logs from the grid
        /// </summary>
        /// <returns>
        /// 	Result.Success or Result.AnyFailing
        /// </returns>
        public Result OnClickReProcess()
        {
            Result res = Result.Success;

            // Always reads the inbound grid, whatever tab is recorded; only the inbound tab
            // handler adds the menu item that leads here. If the grid state isn't found, the
            // method returns Success without doing anything.
            GridState grs = GetControlValueContaining(_INBOUNDMESSAGELOGGrid) as GridState;

            if (grs != null)
            {
                if (grs.SelectedRows.Count > 0)
                {
                    // Gathers the qualifying entries in a new collection so that
                    // MessagingService.ReProcess receives them all in one call.
                    IInboxEntryLogCollection loEntryLogs = NewComponent<IInboxEntryLogCollection>(CurrentUser);
                    if (loEntryLogs != null)
                    {
                        foreach (GridState.GridRow grRow in grs.SelectedRows)
                        {
                            IInboxEntryLog loEntryLog = NewComponent<IInboxEntryLog>(CurrentUser);
                            // Here the key and the status are read from the named cells
                            // "gcInboxEntryLogKey" and "gcStatus".
                            loEntryLog.InboxEntryLogKey = Converter.CastToInt(grRow.Cells["gcInboxEntryLogKey"].Value);

                            string sStatus = Converter.CastToString(grRow.Cells["gcStatus"].Value);
                            // A row qualifies only if its status text equals the string form of
                            // InboundMessageStatus.Failed. The first row that doesn't qualify
                            // shows "NonFailedStatusMessageSelected" and returns at once. For
                            // example, with three selected rows where only the second isn't
                            // Failed, the first row is loaded and collected, but nothing is
                            // reprocessed and the grid isn't refreshed.
                            if (sStatus == InboundMessageStatus.Failed.ToString())
                            {
                                Result loadRes = loEntryLog.LoadByKey();
                                res += loadRes;
                                // An entry is collected only when its load succeeded and found
                                // data. A key with no stored row is left out, but its load Result
                                // is still folded into res.
                                if (loadRes.IsSuccess && !loadRes.IsNoDataFound)
                                {
                                    res +=  loEntryLogs.Add(loEntryLog);
                                }
                            }
                            else
                            {
                                res += DisplayMessage("NonFailedStatusMessageSelected");
                                return res;
                            }
                        }
                        
                        // The service is called only when at least one entry was collected, so a
                        // selection whose loads all found no data sends nothing.
                        if (loEntryLogs.Count > 0)
                        {
                            res += MessagingService.ReProcess(loEntryLogs);

                            // A non-success at or below ResultSeverity.Warning sends the failed
                            // results to OpenMessageLog, and res becomes the Result of OpenWindow;
                            // if that Result is a success, the refresh below still runs. Any other
                            // failure stays in res and skips both the window and the refresh.
                            if(!res.IsSuccess && res.Severity <= ResultSeverity.Warning)
                                    res = OpenMessageLog(res);
                            
                        }
                    }
                    else
                    {
                        // Reached when NewComponent returns no collection; the Error Result also
                        // keeps the refresh below from running.
                        res += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "Null InboxEntryLogCollection Object in OnClickReProcess");
                    }

                    // refresh
                    if (res.IsSuccess)
                    {
                        // Searches again with the current filters, then refreshes the grid state
                        // read at the start, but only while every earlier step has succeeded.
                        res += SearchInboundMessagingLogs();

                        if (res.IsSuccess)
                        {
                            res += grs.Refresh(true);
                        }
                    }
                }
                else
                {
                    // With no rows selected, the localized "InboxEntryLogNotSelected" message is
                    // shown instead.
                    res += DisplayMessage("InboxEntryLogNotSelected");
                }
            }

            return res;
        }
        
        /// <summary>
        /// 	Re-Submit selected failed outbox logs from the grid
        /// </summary>
        /// <returns>
        /// 	Result.Success or Result.AnyFailing
        /// </returns>
        public Result OnClickReSubmit()
        {
            Result res = Result.Success;

            // Always reads the outbound grid; only the outbound tab handler adds the menu item
            // that leads here. If the grid state isn't found, Success is returned and nothing
            // happens.
            GridState grs = GetControlValueContaining(_OUTBOUNDMESSAGELOGGrid) as GridState;

            if (grs != null)
            {
                if (grs.SelectedRows.Count > 0)
                {
                    IOutboxEntryLogCollection loEntryLogs = NewComponent<IOutboxEntryLogCollection>(CurrentUser);
                    if (loEntryLogs != null)
                    {
                        foreach (GridState.GridRow grRow in grs.SelectedRows)
                        {
                            IOutboxEntryLog loEntryLog = NewComponent<IOutboxEntryLog>(CurrentUser);
                            // The key comes from the row's first cell, while the status comes from
                            // the named "gcStatus" cell.
                            loEntryLog.OutboxEntryLogKey = Converter.CastToInt(grRow.Cells[0].Value);

                            string sStatus = Converter.CastToString(grRow.Cells["gcStatus"].Value);
                            // Qualifying statuses are SubmitError, ReSubmitError and NoResponse.
                            // As in OnClickReProcess, the first row with any other status stops
                            // everything with "NonResubmitStatusMessageSelected", and nothing is
                            // resubmitted.
                            if (sStatus == OutboundMessageStatus.SubmitError.ToString() ||
                                sStatus == OutboundMessageStatus.ReSubmitError.ToString() ||
                                sStatus == OutboundMessageStatus.NoResponse.ToString())
                            {
                                Result loadRes = loEntryLog.LoadByKey();
                                res += loadRes;
                                // Only rows whose load succeeded and found data go into the
                                // collection sent to ReSubmit.
                                if (loadRes.IsSuccess && !loadRes.IsNoDataFound)
                                {
                                    res += loEntryLogs.Add(loEntryLog);
                                }
                            }
                            else
                            {
                                res += DisplayMessage("NonResubmitStatusMessageSelected");
                                return res;
                            }
                        }

                        if (loEntryLogs.Count > 0)
                        {
                            res += MessagingService.ReSubmit(loEntryLogs);

                            // Uses the same severity split as OnClickReProcess: a non-success at
                            // or below Warning opens the failed-results window, and any other
                            // failure is returned as is.
                            if (!res.IsSuccess && res.Severity <= ResultSeverity.Warning)
                                res = OpenMessageLog(res);
                        }
                    }
                    else
                    {
                        res += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "Null OutboxEntryLogCollection Object in OnClickReSubmit");
                    }

                    // refresh
                    if (res.IsSuccess)
                    {
                        // Refresh happens only when everything before it succeeded: first a new
                        // outbound search, then a refresh of the grid state read at the start.
                        res += SearchOutboundMessagingLogs();
                        if (res.IsSuccess)
                        {
                            res += grs.Refresh(true);
                        }
                    }
                }
                else
                {
                    res += DisplayMessage("OutboxEntryLogNotSelected");
                }
            }

            return res;
        }

        /// <summary>
        /// 	Onclick action to clear and fill search fields with the default values
        /// </summary>
        /// <returns>
        /// 	Result.Success or Result.AnyFailing/Alerting
        /// </returns>
        public Result OnClickClear()
        {
            Result res = Result.Success;

            
            // Control names are gathered in a first pass and changed in a second, so the
            // enumerator isn't in use while values are being set.
            IDictionaryEnumerator valuesEnum = VContext.ControlValues.GetEnumerator();
            ArrayList controlNames = new ArrayList();

            // Build collection of control names that are Search fields
            if (valuesEnum != null)
            {
                while (valuesEnum.MoveNext())
                {
                    // The match is by substring anywhere in the key, not by prefix.
                    // "ebInboundNoun", "cbReProcessAttempted" and "srStartedDate" all match, and
                    // controls from both tabs are cleared together.
                    if (valuesEnum.Key.ToString().IndexOf("eb") != -1 ||
                        valuesEnum.Key.ToString().IndexOf("cb") != -1 ||
                        valuesEnum.Key.ToString().IndexOf("sr") != -1)
                    {
                        controlNames.Add(valuesEnum.Key.ToString());
                    }
                }

                foreach (object controlNameObject in controlNames)
                {
                    // The "eb" test runs first, so a name that contains both "eb" and "cb" is
                    // cleared as an edit box. Edit boxes get "" and check boxes get false.
                    if (((string)controlNameObject).IndexOf("eb") != -1)
                    {
                        res = SetControlValue((string)controlNameObject, "");
                    }
                    else if (((string)controlNameObject).IndexOf("cb") != -1)
                    {                        
                        res = SetControlValue((string)controlNameObject, false);
                    }                        
                    else
                    {
                        // For a search range, each EditBox item gets its own queued
                        // CmdSetControlValue with "" by its ID; the range control's value itself
                        // isn't changed. This branch leaves res as it was.
                        SearchRange sr = GetControlValue((string) controlNameObject) as SearchRange;

                        foreach (object item in sr.Items)
                        {
                            if (item is EditBox)
                            {
                                Page.AddCommand(new CmdSetControlValue(((EditBox)item).ID, ""));
                            }
                        }
                    }
                    // res is assigned rather than added to, so the loop stops at the first failing
                    // set, and res then carries only that failure.
                    if (!res.IsSuccess)
                    {
                        break;
                    }
                }
            }

            // The status drop-down of the recorded tab is set back to "None", which both searches
            // treat as no status filter.
            switch (GetCurrentTabName())
            {
                case "Inbound":
                    res += SetControlValueContaining(_INBOUNDSTATUSDropdownBox, "None");
                    break;
                case "Outbound":
                    res += SetControlValueContaining(_OUTBOUNDSTATUSDropdownBox, "None");
                    break;
            }

            return res;
        }       

        #endregion Applet Rules

        #region Helper Methods

        /// <summary>
        /// Saves the failed results under _ActionResults and switches CurrentPage to MessageLogGrid
        /// before opening MessageLogGrid.aspx under PagePath with 650 and 420. A later InitialLoad
        /// can therefore list those results in gdErrors. The caller's Result is replaced by
        /// whatever OpenWindow returns.
        /// </summary>
        private Result OpenMessageLog(Result res)
        {
            SaveStateValue(_ActionResults, res.GetFailedResults());
            CurrentPage = MessagingLogAppletPage.MessageLogGrid;

            return OpenWindow(PagePath + "/MessageLogGrid.aspx", 650, 420);
        }

        /// <summary>
        /// 	Search Inbound Messaging Logs
        /// </summary>
        /// <returns>
        /// 	Result.Success or Result.AnyFailing
        /// </returns>
        private Result SearchInboundMessagingLogs()
        {
            // Builds where-terms from the inbound tab's controls and orders the results by
            // creation time, newest first. It then loads a new collection and pushes it into the
            // inbound grid. Exceptions from Enum.Parse, DateTime.Parse or the controls inside the
            // try are caught and become a FAILEDOperation Error Result.
            Result res = Result.Success;
            DBOperativeCollection colWhere = new DBOperativeCollection();
            DBOperativeCollection colOrderBy = new DBOperativeCollection();


            try
            {
                string searchString;

                searchString = Converter.CastToString(GetControlValueContaining("ebInboundNoun"));
                // Noun and verb filters use LessLike and are added only when the text isn't blank
                // after trimming; the untrimmed text is what gets passed as the value.
                if (!string.IsNullOrWhiteSpace(searchString.Trim()))
                {
                    colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                      "InboxEntryLog.Noun",
                                                      ComparisonOperator.LessLike,
                                                      searchString));
                }

                searchString = Converter.CastToString(GetControlValueContaining("ebInboundVerb"));
                if (!string.IsNullOrWhiteSpace(searchString.Trim()))
                {
                    colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                      "InboxEntryLog.Verb",
                                                      ComparisonOperator.LessLike,
                                                      searchString));
                }

                string sInboundMessageStatus = Converter.CastToString(GetControlValueContaining(_INBOUNDSTATUSDropdownBox));            
                // The value is an enum name of the kind FillInboundMessageStatusDropDown stores.
                // Null, blank or "None" means no status filter. Enum.Parse throws for a name that
                // isn't defined, and the catch below handles it.
                if ((sInboundMessageStatus != null) &&
                    (!string.IsNullOrWhiteSpace(sInboundMessageStatus)) &&
                    (sInboundMessageStatus != "None"))
                {
                    InboundMessageStatus inMessageStatus = (InboundMessageStatus) Enum.Parse(typeof (InboundMessageStatus), sInboundMessageStatus);
                    // The filter compares against the enum's integer value; for a status whose
                    // underlying value is 3, the term is Status Equals 3. No term is added when
                    // that integer equals NullDefault.IntDefault.
                    int inMessageStatusIndex = Converter.CastToInt(inMessageStatus);
                    if (inMessageStatusIndex != NullDefault.IntDefault)
                    {
                        colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY, 
                                                            "InboxEntryLog.Status",
                                                            ComparisonOperator.Equals,
                                                            inMessageStatusIndex));
                    }
                }

                // Convert.ToBoolean returns false for null, so a missing check box acts as
                // unchecked. Unchecked keeps only entries whose ReProcessedDate is nil. Checked
                // adds no term, so entries show whether or not they were reprocessed.
                bool processedCheckBox = Convert.ToBoolean(GetControlValueContaining("cbReProcessAttempted"));
                if (!processedCheckBox)
                {
                    colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                        "InboxEntryLog.ReProcessedDate",
                                                        ComparisonOperator.IsNil,
                                                         "null"));
                }

                // Same rule for the ignored check box: unchecked hides entries that have an
                // IgnoredDate.
                bool ignoredCheckBox = Convert.ToBoolean(GetControlValueContaining("cbInboundIgnored"));
                if (!ignoredCheckBox)
                {
                    colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                           "InboxEntryLog.IgnoredDate",
                                                           ComparisonOperator.IsNil,
                                                            "null"));
                }

                
                // 'Created Date' SearchRange logic - if the split is changed then the logic will have to be altered
                SearchRange sr;
                string beginningValue;
                string endingValue;

                // Each date range is a SearchRange whose Items[0] and Items[1] are read as the
                // from and to text boxes, and either may be left blank. A filled from box adds
                // CreatedDateTime >= that moment, a filled to box adds <= it, and together they
                // make an inclusive range.
                sr = GetControlValue(GetDecoratedName("srInboundCreatedDate")) as SearchRange;

                if (sr != null)
                {
                    beginningValue = ((TextBox)sr.Items[0]).Text;
                    endingValue = ((TextBox)sr.Items[1]).Text;

                    // DateTime.Parse reads the text with the current culture; text it can't parse
                    // throws FormatException, which the catch below turns into a FAILEDOperation
                    // Result.
                    if (!string.IsNullOrWhiteSpace(beginningValue))
                    {
                        colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                          "InboxEntryLog.CreatedDateTime",
                                                          ComparisonOperator.GreaterEqual,
                                                          DateTime.Parse(beginningValue)));
                    }

                    if (!string.IsNullOrWhiteSpace(endingValue))
                    {
                        colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                          "InboxEntryLog.CreatedDateTime",
                                                          ComparisonOperator.LessEqual,
                                                          DateTime.Parse(endingValue)));
                    }
                }

                // 'Started Date' SearchRange logic - if the split is changed then the logic will have to be altered
                sr = GetControlValue(GetDecoratedName("srStartedDate")) as SearchRange;

                // The Started range filters BeginProcessingDate with the same inclusive bounds.
                if (sr != null)
                {
                    beginningValue = ((TextBox)sr.Items[0]).Text;
                    endingValue = ((TextBox)sr.Items[1]).Text;

                    if (!string.IsNullOrWhiteSpace(beginningValue))
                    {
                        colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                          "InboxEntryLog.BeginProcessingDate",
                                                          ComparisonOperator.GreaterEqual,
                                                          DateTime.Parse(beginningValue)));
                    }

                    if (!string.IsNullOrWhiteSpace(endingValue))
                    {
                        colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                          "InboxEntryLog.BeginProcessingDate",
                                                          ComparisonOperator.LessEqual,
                                                          DateTime.Parse(endingValue)));
                    }
                }

                // 'Completed Date' SearchRange logic - if the split is changed then the logic will have to be altered
                sr = GetControlValue(GetDecoratedName("srCompletedDate")) as SearchRange;

                // The Completed range filters CompletedProcessingDate with the same inclusive
                // bounds.
                if (sr != null)
                {
                    beginningValue = ((TextBox)sr.Items[0]).Text;
                    endingValue = ((TextBox)sr.Items[1]).Text;

                    if (!string.IsNullOrWhiteSpace(beginningValue))
                    {
                        colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                          "InboxEntryLog.CompletedProcessingDate",
                                                           ComparisonOperator.GreaterEqual,
                                                           DateTime.Parse(beginningValue)));
                    }

                    if (!string.IsNullOrWhiteSpace(endingValue))
                    {
                        colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                          "InboxEntryLog.CompletedProcessingDate",
                                                          ComparisonOperator.LessEqual,
                                                          DateTime.Parse(endingValue)));
                    }
                }

                // 'ReProcessed Date' SearchRange logic - if the split is changed then the logic will have to be altered
                sr = GetControlValue(GetDecoratedName("srReProcessedDate")) as SearchRange;

                // The ReProcessed range adds its bounds on ReProcessedDate next to any IsNil term
                // that the reprocess check box added on the same field.
                if (sr != null)
                {
                    beginningValue = ((TextBox)sr.Items[0]).Text;
                    endingValue = ((TextBox)sr.Items[1]).Text;

                    if (!string.IsNullOrWhiteSpace(beginningValue))
                    {
                        colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                          "InboxEntryLog.ReProcessedDate",
                                                          ComparisonOperator.GreaterEqual,
                                                          DateTime.Parse(beginningValue)));
                    }

                    if (!string.IsNullOrWhiteSpace(endingValue))
                    {
                        colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                          "InboxEntryLog.ReProcessedDate",
                                                          ComparisonOperator.LessEqual,
                                                          DateTime.Parse(endingValue)));
                    }
                }

                // 'Ignored Date' SearchRange logic - if the split is changed then the logic will have to be altered
                sr = GetControlValue(GetDecoratedName("srInboundIgnoredDate")) as SearchRange;

                // The Ignored range adds bounds on IgnoredDate next to any IsNil term from the
                // ignored check box.
                if (sr != null)
                {
                    beginningValue = ((TextBox)sr.Items[0]).Text;
                    endingValue = ((TextBox)sr.Items[1]).Text;

                    if (!string.IsNullOrWhiteSpace(beginningValue))
                    {
                        colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                          "InboxEntryLog.IgnoredDate",
                                                          ComparisonOperator.GreaterEqual,
                                                          DateTime.Parse(beginningValue)));
                    }

                    if (!string.IsNullOrWhiteSpace(endingValue))
                    {
                        colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                          "InboxEntryLog.IgnoredDate",
                                                          ComparisonOperator.LessEqual,
                                                          DateTime.Parse(endingValue)));
                    }
                }

                colOrderBy.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                        "InboxEntryLog.CreatedDateTime",
                                                         OrderByDirection.Descending));

                // Each search loads a new collection rather than the one SetDefaultValues
                // registered in CompList.
                IInboxEntryLogCollection inboxLogCol = NewComponent<IInboxEntryLogCollection>(CurrentUser);

                if (inboxLogCol != null)
                {
                    res += inboxLogCol.Load(null, colWhere, colOrderBy);
                    // After a successful load, the grid state receives the collection and is
                    // refreshed. A failed load adds a FAILEDOperation Result, and a missing grid
                    // state adds NULLGridState.
                    if (res.IsSuccess)
                    {
                        GridState grs = GetControlValueContaining(_INBOUNDMESSAGELOGGrid) as GridState;
                        if (grs != null)
                        {
                            grs.AddData(inboxLogCol);
                            grs.Refresh(true);
                        }
                        else
                        {
                            res += new Result(this, AppletResultCodes.NULLGridState, ResultSeverity.Error, "Null object GridState in OnSearchInboundMessagingLogs().");
                        }
                    }
                    else
                    {
                        res += new Result(this, AppletResultCodes.FAILEDOperation, ResultSeverity.Error, "Error calling InboxEntryLogCollection.Load() value in OnSearchInboundMessagingLogs().");
                    }
                }
                else
                {
                    res += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "Null object InboxEntryLogCollection in CompList in OnSearchInboundMessagingLogs().");
                }
            }
            catch (Exception ex)
            {
                // Catches anything thrown while building the terms or loading, including bad date
                // text and unknown status names, and reports it with the exception attached.
                res += new Result(this, AppletResultCodes.FAILEDOperation, ResultSeverity.Error, "Unhadle exception occurred in OnSearchInboundMessagingLogs().", ex);
            }           

            return res;
        }

        /// <summary>
        /// 	Search outbound messaging logs
        /// </summary>
        /// <returns>
        /// 	Result.Success or Result.AnyFailing
        /// </returns>
        private Result SearchOutboundMessagingLogs()
        {
            // Mirrors the inbound search on OutboxEntryLog fields. The check boxes here cover
            // resubmission and ignoring, and only three date ranges apply: created, resubmitted
            // and ignored.
            Result res = Result.Success;

            DBOperativeCollection colWhere = new DBOperativeCollection();
            DBOperativeCollection colOrderBy = new DBOperativeCollection();

            try
            {
                string searchString;

                searchString = Converter.CastToString(GetControlValueContaining("ebOutboundNoun"));
                if (!string.IsNullOrWhiteSpace(searchString.Trim()))
                {
                    colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                      "OutboxEntryLog.Noun",
                                                      ComparisonOperator.LessLike,
                                                      searchString));
                }

                searchString = Converter.CastToString(GetControlValueContaining("ebOutboundVerb"));
                if (!string.IsNullOrWhiteSpace(searchString.Trim()))
                {
                    colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                      "OutboxEntryLog.Verb",
                                                      ComparisonOperator.LessLike,
                                                      searchString));
                }

                string sOutboundMessageStatus = Converter.CastToString(GetControlValueContaining(_OUTBOUNDSTATUSDropdownBox));
                
                if ((sOutboundMessageStatus != null) &&
                    (!string.IsNullOrWhiteSpace(sOutboundMessageStatus)) &&
                    (sOutboundMessageStatus != "None"))
                {
                    // Enum.Parse throws for a value that isn't an OutboundMessageStatus name, and
                    // the catch at the end of the method handles it.
                    OutboundMessageStatus outMessageStatus = (OutboundMessageStatus)Enum.Parse(typeof(OutboundMessageStatus), sOutboundMessageStatus);
                    int outMessageStatusIndex = Converter.CastToInt(outMessageStatus);
                    if (outMessageStatusIndex != NullDefault.IntDefault)
                    {
                        colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                            "OutboxEntryLog.Status",
                                                            ComparisonOperator.Equals,
                                                            outMessageStatusIndex));
                    }
                }


                // Unchecked keeps only entries whose ReSubmittedDate is nil; a missing check box
                // converts to false and behaves the same way.
                bool resubmitCheckBox = Convert.ToBoolean(GetControlValueContaining("cbReSubmitAttempted"));
                if (!resubmitCheckBox)
                {
                    colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                        "OutboxEntryLog.ReSubmittedDate",
                                                        ComparisonOperator.IsNil,
                                                         "null"));
                }

                bool ignoredCheckBox = Convert.ToBoolean(GetControlValueContaining("cbOutboundIgnored"));
                if (!ignoredCheckBox)
                {
                    colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                           "OutboxEntryLog.IgnoredDate",
                                                           ComparisonOperator.IsNil,
                                                            "null"));
                }


                // 'Created Date' SearchRange logic - if the split is changed then the logic will have to be altered
                SearchRange sr;
                string beginningValue;
                string endingValue;

                // The from and to bounds are inclusive, as in the inbound search, and a blank box
                // adds no bound.
                sr = GetControlValue(GetDecoratedName("srOutboundCreatedDate")) as SearchRange;

                if (sr != null)
                {
                    beginningValue = ((TextBox)sr.Items[0]).Text;
                    endingValue = ((TextBox)sr.Items[1]).Text;

                    if (!string.IsNullOrWhiteSpace(beginningValue))
                    {
                        colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                          "OutboxEntryLog.CreatedDateTime",
                                                          ComparisonOperator.GreaterEqual,
                                                          DateTime.Parse(beginningValue)));
                    }

                    if (!string.IsNullOrWhiteSpace(endingValue))
                    {
                        colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                          "OutboxEntryLog.CreatedDateTime",
                                                          ComparisonOperator.LessEqual,
                                                          DateTime.Parse(endingValue)));
                    }
                }
             
                // 'ReSubmitted Date' SearchRange logic - if the split is changed then the logic will have to be altered
                sr = GetControlValue(GetDecoratedName("srReSubmittedDate")) as SearchRange;

                if (sr != null)
                {
                    beginningValue = ((TextBox)sr.Items[0]).Text;
                    endingValue = ((TextBox)sr.Items[1]).Text;

                    if (!string.IsNullOrWhiteSpace(beginningValue))
                    {
                        colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                          "OutboxEntryLog.ReSubmittedDate",
                                                          ComparisonOperator.GreaterEqual,
                                                          DateTime.Parse(beginningValue)));
                    }

                    if (!string.IsNullOrWhiteSpace(endingValue))
                    {
                        colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                          "OutboxEntryLog.ReSubmittedDate",
                                                          ComparisonOperator.LessEqual,
                                                          DateTime.Parse(endingValue)));
                    }
                }

                // 'Ignored Date' SearchRange logic - if the split is changed then the logic will have to be altered
                sr = GetControlValue(GetDecoratedName("srOutboundIgnoredDate")) as SearchRange;

                if (sr != null)
                {
                    beginningValue = ((TextBox)sr.Items[0]).Text;
                    endingValue = ((TextBox)sr.Items[1]).Text;

                    if (!string.IsNullOrWhiteSpace(beginningValue))
                    {
                        colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                          "OutboxEntryLog.IgnoredDate",
                                                          ComparisonOperator.GreaterEqual,
                                                          DateTime.Parse(beginningValue)));
                    }

                    if (!string.IsNullOrWhiteSpace(endingValue))
                    {
                        colWhere.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                          "OutboxEntryLog.IgnoredDate",
                                                          ComparisonOperator.LessEqual,
                                                          DateTime.Parse(endingValue)));
                    }
                }

                colOrderBy.Add(new IDOperativeByCommonID(_PRODUCTFAMILY,
                                                        "OutboxEntryLog.CreatedDateTime",
                                                         OrderByDirection.Descending));

                IOutboxEntryLogCollection outboxLogCol = NewComponent<IOutboxEntryLogCollection>(CurrentUser);

                if (outboxLogCol != null)
                {
                    // The load result decides whether the grid is filled: success pushes the
                    // collection into the outbound grid, and failure adds FAILEDOperation.
                    res += outboxLogCol.Load(null, colWhere, colOrderBy);
                    if (res.IsSuccess)
                    {
                        GridState grs = GetControlValueContaining(_OUTBOUNDMESSAGELOGGrid) as GridState;
                        if (grs != null)
                        {
                            grs.AddData(outboxLogCol);
                            grs.Refresh(true);
                        }
                        else
                        {
                            res += new Result(this, AppletResultCodes.NULLGridState, ResultSeverity.Error, "Null object GridState in OnSearchOutboundMessagingLogs().");
                        }
                    }
                    else
                    {
                        res += new Result(this, AppletResultCodes.FAILEDOperation, ResultSeverity.Error, "Error calling OutboxEntryLogCollection.Load() value in OnSearchOutboundMessagingLogs().");
                    }
                }
                else
                {
                    res += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "Null object OutboxEntryLogCollection in CompList in OnSearchOutboundMessagingLogs().");
                }
            }
            catch (Exception ex)
            {
                res += new Result(this, AppletResultCodes.FAILEDOperation, ResultSeverity.Error, "Unhadle exception occurred in OnSearchOutboundMessagingLogs().", ex);
            }           

            return res;
        }

        /// <summary>
        /// Leaves stateValue untouched when nothing is stored, so the caller's starting value
        /// serves as the default.
        /// </summary>
        private void GetStringStateValue(string stateObject,
                                         ref string stateValue)
        {
            object value = GetStateValue(stateObject);
            if (value != null)
            {
                stateValue = Converter.CastToString(value);
            }
        }

        #region Fill DropDownBoxes with Enums

        /// <summary>
        ///		Fills DropDown box with enums     
        /// </summary>
        /// <returns>
        /// 	Result.NOTFOUNDControl or Success
        /// </returns> 
        private Result FillInboundMessageStatusDropDown()
        {
            // Finds the drop-down by exact name and adds one item per value that the configured
            // enumeration utility yields for InboundMessageStatus. The label is the display text,
            // and the item value is the enum's string form, which the inbound search later passes
            // to Enum.Parse.
            Result hResult = Result.Success;
            DropDownBox sBox = FindControl(_INBOUNDSTATUSDropdownBox) as DropDownBox;

            if (sBox != null)
            {
                EnumerationUtil opStatusEnum = ServerApplication.EnumerationsConfig.GetEnumerationUtil(typeof(InboundMessageStatus));

                
                foreach (Enum o in opStatusEnum)
                {
                        sBox.AddItem(new DropDownItem(Converter.CastToString(opStatusEnum.GetDisplayText(o)), Converter.CastToString(o), NullDefault.StringDefault));
                }
            }
            else
            {
                // A drop-down that isn't found gives an Error Result with code NOTFOUNDControl;
                // the swap rule then returns it.
                hResult += new Result(this, AppletResultCodes.NOTFOUNDControl,
                    ResultSeverity.Error,
                    "Not found DropDownBox control ddbInboundStatus in FillInboundMessageStatusDropDown().");
            }

            return hResult;
        }

        /// <summary>
        ///		Fills DropDown box with enums     
        /// </summary>
        /// <returns>
        /// 	Result.NOTFOUNDControl or Success
        /// </returns> 
        private Result FillOutboundMessageStatusDropDown()
        {
            Result hResult = Result.Success;
            DropDownBox sBox = FindControl(_OUTBOUNDSTATUSDropdownBox) as DropDownBox;

            if (sBox != null)
            {
                EnumerationUtil opStatusEnum = ServerApplication.EnumerationsConfig.GetEnumerationUtil(typeof(OutboundMessageStatus));

                // Here each element is cast to OutboundMessageStatus in the foreach, where the
                // inbound version uses Enum; the item value is again the string that the outbound
                // search parses.
                foreach (OutboundMessageStatus o in opStatusEnum)
                {
                    sBox.AddItem(new DropDownItem(Converter.CastToString(opStatusEnum.GetDisplayText(o)), Converter.CastToString(o), NullDefault.StringDefault));
                }
            }
            else
            {
                hResult += new Result(this, AppletResultCodes.NOTFOUNDControl,
                    ResultSeverity.Error,
                    "Not found DropDownBox control ddbOutboundStatus in FillOutboundMessageStatusDropDown().");
            }

            return hResult;
        }

        #endregion Fill DropDownBoxes with Enums


        /// <summary>
        /// Loads the localized text for messageId and shows it in a message box. Nothing is shown
        /// when the Strings service is absent, when the load fails or when the text comes back
        /// empty; in the absent-service and empty-text cases, Success is returned.
        /// </summary>
        private Result DisplayMessage(string messageId)
        {
            Result res = Result.Success;

            string messageText = null;
            if (ServerApplication.Strings != null)
            {
                res += ServerApplication.Strings.LoadLocalString(ref messageText, this, messageId);
            }

            if (res.IsSuccess && !string.IsNullOrEmpty(messageText))
            {
                res += OpenMessageBox(messageText);
            }


            return res;
        }

        /// <summary>
        /// Maps the stored tab control file name to "Inbound" or "Outbound". Any other stored
        /// value, or none at all, gives NullDefault.StringDefault, and the callers' switches then
        /// run no branch.
        /// </summary>
        private string GetCurrentTabName()
        {
            string currentTabValue = NullDefault.StringDefault;
            GetStringStateValue(_SVCurrentTab, ref currentTabValue);

            switch (currentTabValue)
            {
                case _LOOKUPMESSAGINGLOGINBOUNDTABPage:
                    return "Inbound";

                case _LOOKUPMESSAGINGLOGOUTBOUNDTABPage:
                    return "Outbound";
            }

            return NullDefault.StringDefault;
        }

        /// <summary>
        /// Queues a CmdSetInternalButtonDisabled command on the page; passing false enables the
        /// button.
        /// </summary>
        private Result DisableNavigationButton(string buttonName, bool disable)
        {
            Result res = Result.Success;

            res += (Page.AddCommand(new CmdSetInternalButtonDisabled(buttonName, disable)));

            return res;
        }
        #endregion Helper Methods
    }
}
