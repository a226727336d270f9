using System;
using Welririx.Core.ServerServices;

namespace Welririx.Core.Messaging
{
    /// <summary>
    ///   Sends the messages of failed log entries through again: inbound ones to their handlers, outbound ones to the remote endpoint.
    /// </summary>
    public static class MessagingService
    {
        public struct ResultCodes
        {
            public const long NOTFOUNDEntry = 1;
            public const long FAILEDReProcess = 2;
            public const long FAILEDReSubmit = 3;
        }

        /// <summary>
        ///   Reprocesses each inbox entry, loaded by its key, and records how it went.
        /// </summary>
        /// <returns>
        ///   Result.Success, or a Warning for each entry that was not found or failed again.
        /// </returns>
        public static Result ReProcess(IInboxEntryLogCollection entries)
        {
            Result res = Result.Success;

            foreach (IInboxEntryLog entry in entries)
            {
                Result loaded = entry.LoadByKey();
                if (!loaded.IsSuccess || loaded.IsNoDataFound)
                {
                    res += new Result(typeof(MessagingService), ResultCodes.NOTFOUNDEntry, ResultSeverity.Warning,
                        string.Format("Inbox entry log {0} was not found.", entry.InboxEntryLogKey));
                    continue;
                }

                entry.BeginProcessingDate = DateTime.Now;
                Result processed = MessageService.Process(entry.Xml.MessageData);
                entry.CompletedProcessingDate = DateTime.Now;
                entry.Status = processed.IsSuccess ? InboundMessageStatus.Processed : InboundMessageStatus.Failed;
                entry.Error = processed.IsSuccess ? null : processed.Description;
                entry.ReProcessedDate = DateTime.Now;
                entry.ReProcessedBy = entry.User.UserName;
                res += entry.Save();

                if (!processed.IsSuccess)
                {
                    res += new Result(typeof(MessagingService), ResultCodes.FAILEDReProcess, ResultSeverity.Warning,
                        string.Format("Inbox entry log {0} ({1} {2}) could not be reprocessed: {3}", entry.InboxEntryLogKey, entry.Noun, entry.Verb, processed.Description));
                }
            }

            return res;
        }

        /// <summary>
        ///   Resubmits each outbox entry, loaded by its key, and records how it went.
        /// </summary>
        /// <returns>
        ///   Result.Success, or a Warning for each entry that was not found or failed again.
        /// </returns>
        public static Result ReSubmit(IOutboxEntryLogCollection entries)
        {
            Result res = Result.Success;

            foreach (IOutboxEntryLog entry in entries)
            {
                Result loaded = entry.LoadByKey();
                if (!loaded.IsSuccess || loaded.IsNoDataFound)
                {
                    res += new Result(typeof(MessagingService), ResultCodes.NOTFOUNDEntry, ResultSeverity.Warning,
                        string.Format("Outbox entry log {0} was not found.", entry.OutboxEntryLogKey));
                    continue;
                }

                Result sent = MessageService.Send(entry.Xml.MessageData);
                entry.Status = sent.IsSuccess ? OutboundMessageStatus.Submitted : OutboundMessageStatus.ReSubmitError;
                entry.Error = sent.IsSuccess ? null : sent.Description;
                entry.ReSubmittedDate = DateTime.Now;
                entry.ReSubmittedBy = entry.User.UserName;
                res += entry.Save();

                if (!sent.IsSuccess)
                {
                    res += new Result(typeof(MessagingService), ResultCodes.FAILEDReSubmit, ResultSeverity.Warning,
                        string.Format("Outbox entry log {0} ({1} {2}) could not be resubmitted: {3}", entry.OutboxEntryLogKey, entry.Noun, entry.Verb, sent.Description));
                }
            }

            return res;
        }
    }
}
