/*
 * Defines what an inbound message log entry is, its statuses, and how the entries still waiting
 * for attention are found. InboxEntryLog takes Noun, Verb, Xml, Error and Ignore from
 * MessageEntryLog and adds processing fields of its own. LoadFailedUnIgnoredInboxLogEntries lets
 * the database leave out ignored entries and sort by creation time. It then drops every entry
 * whose status isn't Failed, in memory. MessagingService.ReProcess takes such a collection and
 * writes the outcome back into each entry.
 */
using System;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Core.Messaging
{
    public enum InboundMessageStatus
    {
        None = 0,
        /// <summary>
        /// Failed is the only status LoadFailedUnIgnoredInboxLogEntries keeps. ReProcess sets
        /// Failed again on failure, so such an entry keeps reappearing until it succeeds or is
        /// ignored.
        /// </summary>
        Failed = 1,
        Processed = 2
    }

    public interface IInboxEntryLog : IComponent
    {
        long InboxEntryLogKey { get; set; }
        string Noun { get; }
        string Verb { get; }
        InboundMessageStatus Status { get; set; }
        DateTime? BeginProcessingDate { get; set; }
        DateTime? CompletedProcessingDate { get; set; }
        DateTime? ReProcessedDate { get; set; }
        string ReProcessedBy { get; set; }
        DateTime? MessageModifiedDateTime { get; set; }
        string MessageModifiedBy { get; set; }
        string Error { get; set; }
        MessageXml Xml { get; }
        /// <summary>
        /// Ignore sets IgnoredDate, and the nil test on IgnoredDate in the load then leaves the
        /// entry out.
        /// </summary>
        Result Ignore();
    }

    public interface IInboxEntryLogCollection : IComponentCollection
    {
        Result LoadFailedUnIgnoredInboxLogEntries();
    }

    /// <summary>
    ///   An inbound message as it was received and processed.
    /// </summary>
    public class InboxEntryLog : MessageEntryLog, IInboxEntryLog
    {
        public long InboxEntryLogKey { get; set; }
        public InboundMessageStatus Status { get; set; }
        public DateTime? BeginProcessingDate { get; set; }
        public DateTime? CompletedProcessingDate { get; set; }
        public DateTime? ReProcessedDate { get; set; }
        public string ReProcessedBy { get; set; }
    }

    public class InboxEntryLogCollection : BusinessComponentCollection<InboxEntryLog>, IInboxEntryLogCollection
    {
        /// <summary>
        ///   Loads the failed entries that are not ignored, newest first.
        /// </summary>
        public Result LoadFailedUnIgnoredInboxLogEntries()
        {
            Result res = Result.Success;
            DBOperativeCollection where = new DBOperativeCollection { new IDOperativeByCommonID("Core.Messaging", "InboxEntryLog.IgnoredDate", ComparisonOperator.IsNil, "null") };
            DBOperativeCollection orderBy = new DBOperativeCollection { new IDOperativeByCommonID("Core.Messaging", "InboxEntryLog.CreatedDateTime", OrderByDirection.Descending) };

            res += Load(null, where, orderBy);
            // Runs after the load, so the collection can end up with fewer items than were read,
            // or none. res only reports the load.
            Items.RemoveAll(e => e.Status != InboundMessageStatus.Failed);

            return res;
        }
    }
}
