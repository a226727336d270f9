/*
 * Gives each test a fresh temp data file of inbox and outbox entries, with the server settings
 * pointed at it and a signed-in user. xUnit builds a new fixture for every test, so the
 * constructor runs first and Dispose deletes the file afterwards. Settings and sign-in go through
 * static members, so the assembly turns off parallel tests to keep them from overwriting each
 * other. The helpers read the desktop's output as a queue that each call drains, and Entry reloads
 * entries from the file to see what an action saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Messaging;
using Welririx.Core.Security;
using Welririx.UI.Web;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Welririx.Core.Messaging.Tests
{
    /// <summary>
    ///   A data file of a few entries, alice (every access id) signed in and a desktop to drive the applets.
    /// </summary>
    public abstract class MessagingLogFixture : IDisposable
    {
        /// <summary>
        /// Type name of the lookup applet, available to the derived test classes.
        /// </summary>
        protected const string Lookup = "Welririx.Core.Messaging.LookupMessagingLogApplet";

        /// <summary>
        /// The to-do tests expect inbox keys 14 and 11 and outbox keys 21 and 24 to be listed, and
        /// the viewer test expects entry 12 to hold an Invoice message.
        /// </summary>
        private const string Entries = @"<Welririx>
  <InboxEntryLog><InboxEntryLogKey>11</InboxEntryLogKey><Noun>Order</Noun><Verb>Create</Verb><Status>1</Status>
    <CreatedDateTime>2026-12-01T09:00:00</CreatedDateTime><BeginProcessingDate>2026-12-01T09:00:01</BeginProcessingDate>
    <Xml.MessageData>&lt;Order&gt;&lt;Id&gt;7</Xml.MessageData></InboxEntryLog>
  <InboxEntryLog><InboxEntryLogKey>12</InboxEntryLogKey><Noun>Invoice</Noun><Verb>Update</Verb><Status>2</Status>
    <CreatedDateTime>2026-12-02T09:00:00</CreatedDateTime><ReProcessedDate>2026-12-05T09:00:00</ReProcessedDate>
    <Xml.MessageData>&lt;Invoice/&gt;</Xml.MessageData></InboxEntryLog>
  <InboxEntryLog><InboxEntryLogKey>13</InboxEntryLogKey><Noun>Order</Noun><Verb>Cancel</Verb><Status>1</Status>
    <CreatedDateTime>2026-12-04T09:00:00</CreatedDateTime><IgnoredDate>2026-12-06T09:00:00</IgnoredDate>
    <Xml.MessageData>&lt;Order/&gt;</Xml.MessageData></InboxEntryLog>
  <InboxEntryLog><InboxEntryLogKey>14</InboxEntryLogKey><Noun>Payment</Noun><Verb>Create</Verb><Status>1</Status>
    <CreatedDateTime>2026-12-03T09:00:00</CreatedDateTime><Xml.MessageData>&lt;Payment/&gt;</Xml.MessageData></InboxEntryLog>
  <OutboxEntryLog><OutboxEntryLogKey>21</OutboxEntryLogKey><Noun>Shipment</Noun><Verb>Notify</Verb><Status>3</Status>
    <CreatedDateTime>2026-12-03T09:00:00</CreatedDateTime><Xml.MessageData>&lt;Shipment</Xml.MessageData></OutboxEntryLog>
  <OutboxEntryLog><OutboxEntryLogKey>22</OutboxEntryLogKey><Noun>Shipment</Noun><Verb>Cancel</Verb><Status>4</Status>
    <CreatedDateTime>2026-12-04T09:00:00</CreatedDateTime><ReSubmittedDate>2026-12-05T09:00:00</ReSubmittedDate>
    <Xml.MessageData>&lt;Shipment/&gt;</Xml.MessageData></OutboxEntryLog>
  <OutboxEntryLog><OutboxEntryLogKey>23</OutboxEntryLogKey><Noun>Invoice</Noun><Verb>Send</Verb><Status>1</Status>
    <CreatedDateTime>2026-12-05T09:00:00</CreatedDateTime><IgnoredDate>2026-12-06T09:00:00</IgnoredDate></OutboxEntryLog>
  <OutboxEntryLog><OutboxEntryLogKey>24</OutboxEntryLogKey><Noun>Stock</Noun><Verb>Notify</Verb><Status>1</Status>
    <CreatedDateTime>2026-12-02T09:00:00</CreatedDateTime><Xml.MessageData>&lt;Stock/&gt;</Xml.MessageData></OutboxEntryLog>
</Welririx>";

        /// <summary>
        /// GetTempFileName creates an empty file with a unique name for each fixture instance, and
        /// the constructor overwrites it.
        /// </summary>
        protected readonly string DataFile = Path.GetTempFileName();
        protected readonly Desktop Desktop = new Desktop();

        protected MessagingLogFixture()
        {
            File.WriteAllText(DataFile, Entries);
            ServerApplication.Settings["DataFile"] = DataFile;
            // This is the default link base; the viewer test replaces it with its reserved port.
            ServerApplication.Settings["PagePath"] = "http://127.0.0.1:8080";
            // Space-separated access ids; the user with the empty list below gets none, which the
            // no-access test relies on.
            ServerApplication.Settings["User.alice"] = "42665 42666 42667";
            ServerApplication.Settings["User.bob"] = "";
            // Runs last, once the settings the sign-in may read are in place.
            SignIn("alice");
        }

        public void Dispose()
        {
            File.Delete(DataFile);
        }

        protected static void SignIn(string user)
        {
            Assert.True(UserSecurityService.SignIn(user).IsSuccess);
        }

        /// <summary>
        ///   What the desktop reported since the last call.
        /// </summary>
        protected List<string> Output()
        {
            // Takes a copy before clearing, so the returned list survives the clear.
            List<string> output = Desktop.Output.ToList();
            Desktop.Output.Clear();
            return output;
        }

        protected string Show(string id)
        {
            // Drains older lines first, so element 0 is the first line Show produces.
            Output();
            Desktop.Show(id);
            return Output()[0];
        }

        /// <summary>
        ///   The rows of a grid, as the desktop shows them.
        /// </summary>
        protected List<string> Rows(string gridId)
        {
            // Drains older lines so the rows come only from this Show, whose first reported line
            // is skipped as not a row.
            Output();
            Desktop.Show(gridId);
            return Output().Skip(1).ToList();
        }

        /// <summary>
        ///   The keys (first cells) of a grid's rows.
        /// </summary>
        protected string Keys(string gridId)
        {
            // Each row loses its first two characters and keeps the trimmed text before the first
            // '|'; for example, "  2 | Inbox entry log…" gives "2". Keys are joined by single
            // spaces in grid order, and a row shorter than two characters would throw.
            return string.Join(" ", Rows(gridId).Select(r => r.Substring(2).Split('|')[0].Trim()));
        }

        /// <summary>
        ///   An entry as the data file holds it now.
        /// </summary>
        protected static T Entry<T>(long key) where T : MessageEntryLog
        {
            // A new component is created for the current user on each call, so values come from
            // the file and not from any grid.
            T entry = (T)ServerApplication.NewComponent(typeof(T).FullName, UserSecurityService.CurrentUser);
            entry.PrimaryKey = key;
            // Fails the test when the key is not in the data file.
            Assert.False(entry.LoadByKey().IsNoDataFound);
            return entry;
        }
    }
}
