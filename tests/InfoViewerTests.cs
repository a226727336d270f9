/*
 * Drives the inbound and outbound log info viewers through the desktop. Each test opens a viewer
 * on one entry key and reads fields on its Information and Message XML tabs, or edits the message
 * there and saves it. It then reads the stored entry back to check what was written.
 */
using Xunit;

namespace Welririx.Core.Messaging.Tests
{
    public class InfoViewerTests : MessagingLogFixture
    {
        private const string InboundViewer = "Welririx.Core.Messaging.InboundMessagingLogInfoViewerApplet";
        private const string OutboundViewer = "Welririx.Core.Messaging.OutboundMessagingLogInfoViewerApplet";

        [Fact]
        public void ShowsTheEntryOnTheInformationTabAndItsMessageOnTheMessageXmlTab()
        {
            Desktop.Open(InboundViewer, 11L);

            Assert.Equal("ebStatus: Failed", Show("ebStatus"));
            Assert.Equal("ebStartedDate: 12/01/2026 09:00:01", Show("ebStartedDate"));
            Assert.Equal("btnEdit:  (disabled)", Show("btnEdit"));

            Desktop.Click("tpMessageXml");

            // Entry 11's message is the unclosed text shown here; the reprocess test in the lookup
            // tests mends it into well-formed XML before a reprocess can succeed.
            Assert.Equal("ebXml: <Order><Id>7", Show("ebXml"));
        }

        [Fact]
        public void SavingTheEditedMessageStampsItsModification()
        {
            Desktop.Open(OutboundViewer, 21L);
            Desktop.Click("tpMessageXml");
            Desktop.Set("ebXml", "<Shipment Id=\"4\"/>");
            // The edit button is clicked only after the text is changed, so it saves the edited
            // message; the entry is then read back from the data file rather than from the screen.
            Desktop.Click("btnEdit");

            OutboxEntryLog entry = Entry<OutboxEntryLog>(21);
            Assert.Equal("<Shipment Id=\"4\"/>", entry.Xml.MessageData);
            Assert.Equal("alice", entry.MessageModifiedBy);
            Assert.NotNull(entry.MessageModifiedDateTime);
            Assert.Equal("Shipment", entry.Noun);
        }
    }
}
