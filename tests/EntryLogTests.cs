/*
 * Checks the two failed, un-ignored entry-log loads and loading one inbox entry by key, each
 * against the entries the shared data file holds for these tests.
 */
using System.Linq;
using Welririx.Core.Business;
using Welririx.Core.Security;
using Xunit;

namespace Welririx.Core.Messaging.Tests
{
    public class EntryLogTests : MessagingLogFixture
    {
        [Fact]
        public void FailedUnIgnoredLoadsLeaveOutOtherStatusesAndIgnoredEntries()
        {
            InboxEntryLogCollection inbox = new InboxEntryLogCollection();
            OutboxEntryLogCollection outbox = new OutboxEntryLogCollection();

            Assert.True(inbox.LoadFailedUnIgnoredInboxLogEntries().IsSuccess);
            Assert.True(outbox.LoadFailedUnIgnoredOutboxLogEntries().IsSuccess);

            // Assert.Equal compares the two sequences in order, so this also fixes that each load
            // returns its entries in this order, not just that it returns these keys.
            Assert.Equal(new long[] { 14, 11 }, inbox.Cast<InboxEntryLog>().Select(e => e.InboxEntryLogKey));
            Assert.Equal(new long[] { 21, 24 }, outbox.Cast<OutboxEntryLog>().Select(e => e.OutboxEntryLogKey));
        }

        [Fact]
        public void LoadByAKeyThatIsNotThereIsASuccessWithNoDataFound()
        {
            IComponent entry = ServerApplication.NewComponent("Welririx.Core.Messaging.InboxEntryLog", UserSecurityService.CurrentUser);
            // No entry has key 99, so LoadByKey finds no row; the test requires that this still
            // reports success, with IsNoDataFound telling the caller nothing was loaded.
            entry.PrimaryKey = 99L;

            Result res = entry.LoadByKey();

            Assert.True(res.IsSuccess);
            Assert.True(res.IsNoDataFound);
        }
    }
}
