/*
 * Exercises the Lookup Messages screen through the desktop driver, against the inbox entries keyed
 * 11 to 14 and outbox entries keyed 21 to 24 that the expected results name. A test opens the
 * screen and picks the inbound or outbound tab. It sets search fields and clicks search, then
 * compares the grid's keys in order. The action tests also select rows and choose an action-menu
 * item. They then check the message shown, the rows of the error window and the entries as read
 * back from the data file.
 */
using System.Collections.Generic;
using Xunit;

namespace Welririx.Core.Messaging.Tests
{
    public class LookupMessagingLogTests : MessagingLogFixture
    {
        private const string Inbound = "grdInboundMessageLog";
        private const string Outbound = "grdOutboundMessageLog";

        /// <summary>
        /// The Output call after the tab click clears what opening produced, so a later exact-list
        /// check sees only the lines its own steps add.
        /// </summary>
        private void OpenTab(string tab)
        {
            Desktop.Open(Lookup);
            Desktop.Click(tab);
            Output();
        }

        #region Opening and tabs

        [Fact]
        public void OpensWithTitleInboundTabAndStatusList()
        {
            Desktop.Open(Lookup);

            Assert.Contains("title: Lookup Messages", Output());
            // The status drop-down starts on None, written before "of" and ahead of the whole
            // option list; the clear test relies on that same "None of" prefix.
            Assert.Equal("ddbInboundStatus: None of None | Failed | Processed", Show("ddbInboundStatus"));
            Assert.Equal("ebInboundNoun: ", Show("ebInboundNoun"));
        }

        [Fact]
        public void OutboundTabShowsItsStatusListAndTheActionMenu()
        {
            Desktop.Open(Lookup);
            // Output is read once before the tab click, so the exact list below holds only the two
            // lines the click produces: the action button's state and its menu items.
            Output();
            Desktop.Click("tabLookupMessagingLogOutbound");

            Assert.Equal(new[] { "btnAction enabled", "btnAction menu: Resubmit Selected Message(s) | Ignore Selected Message(s)" }, Output());
            Assert.Equal("ddbOutboundStatus: None of None | SubmitError | ReSubmitError | NoResponse | Submitted", Show("ddbOutboundStatus"));
        }

        [Theory]
        [InlineData("tabLookupMessagingLogInbound")]
        [InlineData("tabLookupMessagingLogOutbound")]
        public void UserWithoutAccessGetsNoMenuItemAndADisabledActionButton(string tab)
        {
            // The other test user is signed in before the screen opens, so the button and menu are
            // built for a user without the access they require. Both directions show an empty menu
            // and a disabled button.
            SignIn("bob");
            Desktop.Open(Lookup);
            Output();
            Desktop.Click(tab);

            Assert.Equal(new[] { "btnAction disabled", "btnAction menu: " }, Output());
        }

        #endregion Opening and tabs

        #region Search and clear

        [Fact]
        public void SearchesInboundLogForEntriesNotReprocessedNorIgnoredNewestFirst()
        {
            Desktop.Open(Lookup);
            Desktop.Click("btnSearch");

            // With no criteria, reprocess-attempted and ignored entries are left out: 12 and 13
            // appear only in the criterion cases that check those boxes, and 14 is listed before
            // 11.
            Assert.Equal("14 11", Keys(Inbound));
        }

        /// <summary>
        /// A criterion narrows the default set rather than replacing it. Checking reprocess
        /// attempted or ignored adds 12 or 13 back, and Processed finds nothing. The noun and verb
        /// cases show a case-insensitive match on the start of the text: "ord" finds only 11, and
        /// "Cre" finds both 14 and 11.
        /// </summary>
        [Theory]
        [InlineData("ebInboundNoun", "ord", "11")]
        [InlineData("ebInboundVerb", "Cre", "14 11")]
        [InlineData("ddbInboundStatus", "Processed", "")]
        [InlineData("cbReProcessAttempted", "true", "14 12 11")]
        [InlineData("cbInboundIgnored", "true", "13 14 11")]
        [InlineData("ebInboundCreatedDateFrom", "2026-12-02", "14")]
        [InlineData("ebInboundCreatedDateTo", "2026-12-02", "11")]
        [InlineData("ebStartedDateFrom", "2026-12-01", "11")]
        public void SearchesInboundLogByEachCriterion(string id, string value, string keys)
        {
            Desktop.Open(Lookup);
            Desktop.Set(id, value);
            Desktop.Click("btnSearch");

            Assert.Equal(keys, Keys(Inbound));
        }

        [Fact]
        public void SearchesOutboundLogForEntriesNotResubmittedNorIgnoredNewestFirst()
        {
            OpenTab("tabLookupMessagingLogOutbound");
            Desktop.Click("btnSearch");

            // 22 and 23 are left out for the same reasons as 12 and 13 on the inbound tab, as the
            // attempted and ignored cases below show; 21 is listed before 24.
            Assert.Equal("21 24", Keys(Outbound));
        }

        /// <summary>
        /// NoResponse finds only 21, the entry the resubmit test later expects to fail. A verb that
        /// matches no listed entry gives an empty key string.
        /// </summary>
        [Theory]
        [InlineData("ebOutboundNoun", "sto", "24")]
        [InlineData("ebOutboundVerb", "Cancel", "")]
        [InlineData("ddbOutboundStatus", "NoResponse", "21")]
        [InlineData("cbReSubmitAttempted", "true", "22 21 24")]
        [InlineData("cbOutboundIgnored", "true", "23 21 24")]
        [InlineData("ebOutboundCreatedDateTo", "2026-12-02 12:00", "24")]
        public void SearchesOutboundLogByEachCriterion(string id, string value, string keys)
        {
            OpenTab("tabLookupMessagingLogOutbound");
            Desktop.Set(id, value);
            Desktop.Click("btnSearch");

            Assert.Equal(keys, Keys(Outbound));
        }

        [Fact]
        public void ClearEmptiesTheSearchFields()
        {
            Desktop.Open(Lookup);
            // One field of each kind is set before Clear: text, check box, date and drop-down.
            // Each must come back empty, False or on its None choice.
            Desktop.Set("ebInboundNoun", "Order");
            Desktop.Set("cbInboundIgnored", "true");
            Desktop.Set("ebInboundCreatedDateFrom", "2026-12-01");
            Desktop.Set("ddbInboundStatus", "Failed");
            Desktop.Click("btnClear");

            Assert.Equal("ebInboundNoun: ", Show("ebInboundNoun"));
            Assert.Equal("cbInboundIgnored: False", Show("cbInboundIgnored"));
            Assert.Equal("ebInboundCreatedDateFrom: ", Show("ebInboundCreatedDateFrom"));
            Assert.StartsWith("ddbInboundStatus: None of", Show("ddbInboundStatus"));
        }

        #endregion Search and clear

        #region Actions

        [Theory]
        [InlineData("tabLookupMessagingLogInbound", Inbound, "11", "InboundMessagingLogInfoViewer.aspx", "Order")]
        [InlineData("tabLookupMessagingLogOutbound", Outbound, "21", "OutboundMessagingLogInfoViewer.aspx", "Shipment")]
        public void DoubleClickOpensTheEntrysViewer(string tab, string grid, string key, string page, string noun)
        {
            // OpenTab returns with the lookup already open on the chosen tab. The Output before
            // the grid click clears what the search and selection produced, so the window line
            // checked below comes from the click itself.
            OpenTab(tab);
            Desktop.Click("btnSearch");
            Desktop.Select(grid, key);
            Output();
            Desktop.Click(grid);

            Assert.Contains("window: http://127.0.0.1:8080/" + page, Output());
            // Reading the viewer's noun field shows that the viewer loaded the selected entry, not
            // only that a page was opened.
            Assert.Equal("ebNoun: " + noun, Show("ebNoun"));
        }

        [Fact]
        public void IgnoreStampsTheSelectedEntriesInTheDataFileAndSearchesAgain()
        {
            Desktop.Open(Lookup);
            Desktop.Click("btnSearch");
            Desktop.Select(Inbound, "11");
            // Ignoring stamps entry 11 with the signed-in user and a date and then searches again,
            // so 11 leaves the default result and only 14 remains.
            Desktop.Menu("Ignore Selected Message(s)");

            InboxEntryLog entry = Entry<InboxEntryLog>(11);
            Assert.Equal("alice", entry.IgnoredBy);
            Assert.NotNull(entry.IgnoredDate);
            Assert.Equal("14", Keys(Inbound));
        }

        [Theory]
        [InlineData("tabLookupMessagingLogInbound", "Ignore Selected Message(s)", "Select one or more inbound messages first.")]
        [InlineData("tabLookupMessagingLogOutbound", "Ignore Selected Message(s)", "Select one or more outbound messages first.")]
        [InlineData("tabLookupMessagingLogInbound", "Reprocess Selected Message(s)", "Select one or more inbound messages first.")]
        [InlineData("tabLookupMessagingLogOutbound", "Resubmit Selected Message(s)", "Select one or more outbound messages first.")]
        public void NothingSelectedShowsTheLocalMessage(string tab, string menu, string message)
        {
            // No row is selected, so each action stops with a message naming its direction; the
            // exact single-line list proves nothing else was shown.
            OpenTab(tab);
            Desktop.Menu(menu);

            Assert.Equal(new[] { "message: " + message }, Output());
        }

        [Fact]
        public void ReprocessListsAFailureInTheMessageLogWindowAndReprocessesTheMendedMessage()
        {
            Desktop.Open(Lookup);
            // Checking reprocess attempted keeps 12 listed as well, but only 11 is selected.
            Desktop.Set("cbReProcessAttempted", "true");
            Desktop.Click("btnSearch");
            Desktop.Select(Inbound, "11");
            Output();
            Desktop.Menu("Reprocess Selected Message(s)");

            Assert.Contains("window: http://127.0.0.1:8080/MessageLogGrid.aspx", Output());
            List<string> rows = Rows("gdErrors");
            Assert.Single(rows);
            // Only the fixed start of the row is compared, because the failure text that follows
            // comes from the failed processing.
            Assert.StartsWith("  2 | Inbox entry log 11 (Order Create) could not be reprocessed: ", rows[0]);
            InboxEntryLog entry = Entry<InboxEntryLog>(11);
            Assert.Equal(InboundMessageStatus.Failed, entry.Status);
            Assert.NotEmpty(entry.Error);

            // Entry 11's message is mended and saved straight to the data file; row 11 is selected
            // again before the second reprocess.
            entry.Xml.MessageData = "<Order><Id>7</Id></Order>";
            entry.Save();
            Desktop.Close();
            Desktop.Select(Inbound, "11");
            Desktop.Menu("Reprocess Selected Message(s)");

            entry = Entry<InboxEntryLog>(11);
            Assert.Equal(InboundMessageStatus.Processed, entry.Status);
            Assert.Null(entry.Error);
            Assert.Equal("alice", entry.ReProcessedBy);
            Assert.NotNull(entry.ReProcessedDate);
            Assert.NotNull(entry.CompletedProcessingDate);
        }

        [Fact]
        public void ResubmitListsAFailureInTheMessageLogWindowAndResubmitsAGoodMessage()
        {
            OpenTab("tabLookupMessagingLogOutbound");
            Desktop.Click("btnSearch");
            // Two rows go through one resubmit. 21 fails and gets the only error-window row, while
            // 24 is still submitted. So one failure does not stop the rest of the selection.
            Desktop.Select(Outbound, "21", "24");
            Desktop.Menu("Resubmit Selected Message(s)");

            Assert.StartsWith("  3 | Outbox entry log 21 (Shipment Notify) could not be resubmitted: ", Assert.Single(Rows("gdErrors")));
            Assert.Equal(OutboundMessageStatus.ReSubmitError, Entry<OutboxEntryLog>(21).Status);
            OutboxEntryLog entry = Entry<OutboxEntryLog>(24);
            Assert.Equal(OutboundMessageStatus.Submitted, entry.Status);
            Assert.Equal("alice", entry.ReSubmittedBy);
        }

        [Theory]
        [InlineData("tabLookupMessagingLogInbound", "cbReProcessAttempted", Inbound, "12", "Reprocess Selected Message(s)", "Only failed messages can be reprocessed.")]
        [InlineData("tabLookupMessagingLogOutbound", "cbReSubmitAttempted", Outbound, "22", "Resubmit Selected Message(s)", "Only messages with a submit error, a resubmit error or no response can be resubmitted.")]
        public void ActionOnAnEntryOfTheWrongStatusShowsTheLocalMessageAndChangesNothing(string tab, string attempted, string grid, string key, string menu, string message)
        {
            // 12 and 22 are listed only with their attempted box checked, and each has a status
            // its action refuses. The data file's text is compared before and after the action to
            // show that nothing was written.
            OpenTab(tab);
            Desktop.Set(attempted, "true");
            Desktop.Click("btnSearch");
            Desktop.Select(grid, key);
            // The file is read after the search and selection, so the comparison covers only the
            // menu action.
            string before = System.IO.File.ReadAllText(DataFile);
            Output();
            Desktop.Menu(menu);

            Assert.Equal(new[] { "message: " + message }, Output());
            Assert.Equal(before, System.IO.File.ReadAllText(DataFile));
        }

        #endregion Actions
    }
}
