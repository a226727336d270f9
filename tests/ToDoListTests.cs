/*
 * Drives the inbound and outbound to-do list applets through the fixture's desktop and data file.
 * Each test opens a list and reads the menu line and the grid keys. It then selects rows, fires a
 * menu item and reloads the touched entries with Entry to confirm what was saved. The last test
 * skips the desktop: it calls the grid initialize and update methods directly, and the grid's
 * State carries the rows between the two calls.
 */
using System.Collections.Specialized;
using Welririx.Core.Security;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.Core.Messaging.Tests
{
    public class ToDoListTests : MessagingLogFixture
    {
        private const string InboundToDo = "Welririx.Core.Messaging.InboundMessagingLogToDoListApplet";
        private const string OutboundToDo = "Welririx.Core.Messaging.OutboundMessagingLogToDoListApplet";

        [Fact]
        public void InboundListHasTheFailedUnignoredEntriesToIgnoreAndReprocess()
        {
            Desktop.OpenToDoList(InboundToDo);

            // The open reports the menu as one line, with the items joined by " | ".
            Assert.Contains("menu: Ignore Selected Message(s) | Reprocess Selected Message(s)", Output());
            Assert.Equal("14 11", Keys("grdInboxEntryLog"));

            Desktop.Select("grdInboxEntryLog", "14");
            Desktop.Menu("Ignore Selected Message(s)");

            // Ignoring records the signed-in user on the entry, and the grid drops it on the next
            // show.
            Assert.Equal("alice", Entry<InboxEntryLog>(14).IgnoredBy);
            Assert.Equal("11", Keys("grdInboxEntryLog"));

            Desktop.Select("grdInboxEntryLog", "11");
            Desktop.Menu("Reprocess Selected Message(s)");

            // A failed reprocess appears as one row in the errors grid, and the entry still
            // records who tried it.
            Assert.StartsWith("  2 | Inbox entry log 11 (Order Create) could not be reprocessed: ", Assert.Single(Rows("gdErrors")));
            Assert.Equal("alice", Entry<InboxEntryLog>(11).ReProcessedBy);
        }

        [Fact]
        public void OutboundListHasTheUnsentUnignoredEntriesToResubmit()
        {
            Desktop.OpenToDoList(OutboundToDo);

            Assert.Contains("menu: Ignore Selected Message(s) | Resubmit Selected Message(s)", Output());
            Assert.Equal("21 24", Keys("grdOutboxEntryLog"));

            Desktop.Select("grdOutboxEntryLog", "24");
            Desktop.Menu("Resubmit Selected Message(s)");

            // Resubmitting moves the entry to Submitted, which takes it off the outbound list.
            Assert.Equal(OutboundMessageStatus.Submitted, Entry<OutboxEntryLog>(24).Status);
            Assert.Equal("21", Keys("grdOutboxEntryLog"));
        }

        [Theory]
        [InlineData(InboundToDo, "Reprocess Selected Message(s)", "Select one or more inbound messages first.")]
        [InlineData(OutboundToDo, "Ignore Selected Message(s)", "Select one or more outbound messages first.")]
        public void NothingSelectedShowsTheLocalMessage(string toDoList, string menu, string message)
        {
            Desktop.OpenToDoList(toDoList);
            // Drains the open's output, so the assertion sees only the message line and nothing
            // else.
            Output();
            Desktop.Menu(menu);

            Assert.Equal(new[] { "message: " + message }, Output());
        }

        [Fact]
        public void UserWithoutAccessGetsNoMenuItems()
        {
            // Replaces the fixture's sign-in with the user whose access list is empty.
            SignIn("bob");
            Desktop.OpenToDoList(InboundToDo);

            // The exact line "menu: " means the menu line carries no items.
            Assert.Contains("menu: ", Output());
        }

        [Fact]
        public void RefreshShowsWhatChangedAndZoomOpensTheViewer()
        {
            Desktop.OpenToDoList(InboundToDo);
            // The entry is changed outside the desktop, so the grid stays stale until Refresh.
            Entry<InboxEntryLog>(14).Ignore();
            Desktop.Refresh("grdInboxEntryLog");

            Assert.Equal("11", Keys("grdInboxEntryLog"));

            // Zooming the noun cell of row 11 opens the viewer at the fixture's default page path,
            // loaded with that entry.
            Desktop.Zoom("grdInboxEntryLog", "gcNoun", "11");

            Assert.Contains("window: http://127.0.0.1:8080/InboundMessagingLogInfoViewer.aspx", Output());
            Assert.Equal("ebNoun: Order", Show("ebNoun"));
        }

        [Fact]
        public void RefreshOnALaterRequestFillsThePostedGrid()
        {
            // Bare grids stand in for the desktop, and each one's ID and State are all the update
            // call gets back.
            Grid inbound = new Grid(), outbound = new Grid();
            new InboundMessagingLogToDoListApplet().InitializeToDoListGrid(inbound, UserSecurityService.CurrentUser, new StringDictionary());
            new OutboundMessagingLogToDoListApplet().InitializeToDoListGrid(outbound, UserSecurityService.CurrentUser, new StringDictionary());
            Entry<InboxEntryLog>(14).Ignore();
            Entry<OutboxEntryLog>(24).Ignore();

            // Update receives only the grid's ID and State, as on a later request. It refills the
            // rows after 14 and 24 were ignored, leaving one row in each grid.
            new InboundMessagingLogToDoListApplet().UpdateToDoListGrid(inbound.ID, inbound.State, UserSecurityService.CurrentUser, new StringDictionary());
            new OutboundMessagingLogToDoListApplet().UpdateToDoListGrid(outbound.ID, outbound.State, UserSecurityService.CurrentUser, new StringDictionary());

            Assert.Equal("11", Assert.Single(inbound.State.Rows).Key);
            Assert.Equal("21", Assert.Single(outbound.State.Rows).Key);
        }
    }
}
