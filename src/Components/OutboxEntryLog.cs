/*
 * Defines what an outbound message log entry is, its send statuses, and how the sends that need
 * another try are found. OutboxEntryLog takes its message, noun, verb, error and Ignore from
 * MessageEntryLog and adds resubmission fields. LoadFailedUnIgnoredOutboxLogEntries asks the
 * database for entries with no IgnoredDate, newest first. It then keeps only the three failure
 * statuses, in memory. MessagingService.ReSubmit works through such a collection and saves the new
 * status on each entry.
 */
using System;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Core.Messaging
{
    /// <summary>
    /// SubmitError, ReSubmitError and NoResponse count as failed. ReSubmit sets Submitted on
    /// success and ReSubmitError on failure, so a failed resubmission appears in the next load
    /// again.
    /// </summary>
    public enum OutboundMessageStatus
    {
        None = 0,
        SubmitError = 1,
        ReSubmitError = 2,
        NoResponse = 3,
        Submitted = 4
    }

    public interface IOutboxEntryLog : IComponent
    {
        long OutboxEntryLogKey { get; set; }
        string Noun { get; }
        string Verb { get; }
        OutboundMessageStatus Status { get; set; }
        DateTime? ReSubmittedDate { get; set; }
        string ReSubmittedBy { get; set; }
        DateTime? MessageModifiedDateTime { get; set; }
        string MessageModifiedBy { get; set; }
        string Error { get; set; }
        MessageXml Xml { get; }
        /// <summary>
        /// Sets IgnoredDate, which excludes the entry from LoadFailedUnIgnoredOutboxLogEntries from
        /// then on.
        /// </summary>
        Result Ignore();
    }

    public interface IOutboxEntryLogCollection : IComponentCollection
    {
        Result LoadFailedUnIgnoredOutboxLogEntries();
    }

    /// <summary>
    ///   An outbound message as it was sent.
    /// </summary>
    public class OutboxEntryLog : MessageEntryLog, IOutboxEntryLog
    {
        public long OutboxEntryLogKey { get; set; }
        public OutboundMessageStatus Status { get; set; }
        public DateTime? ReSubmittedDate { get; set; }
        public string ReSubmittedBy { get; set; }
    }

    public class OutboxEntryLogCollection : BusinessComponentCollection<OutboxEntryLog>, IOutboxEntryLogCollection
    {
        /// <summary>
        ///   Loads the entries that failed to be sent (submit error, resubmit error, no response) and are not ignored, newest first.
        /// </summary>
        public Result LoadFailedUnIgnoredOutboxLogEntries()
        {
            Result res = Result.Success;
            DBOperativeCollection where = new DBOperativeCollection { new IDOperativeByCommonID("Core.Messaging", "OutboxEntryLog.IgnoredDate", ComparisonOperator.IsNil, "null") };
            DBOperativeCollection orderBy = new DBOperativeCollection { new IDOperativeByCommonID("Core.Messaging", "OutboxEntryLog.CreatedDateTime", OrderByDirection.Descending) };

            res += Load(null, where, orderBy);
            // Entries whose status is None or Submitted are removed after loading, so the count
            // can drop below what was read. res reflects only the load.
            Items.RemoveAll(e => e.Status != OutboundMessageStatus.SubmitError && e.Status != OutboundMessageStatus.ReSubmitError && e.Status != OutboundMessageStatus.NoResponse);

            return res;
        }
    }
}
