using System;
using Welririx.Core.Business;

namespace Welririx.Core.Messaging
{
    /// <summary>
    ///   The message of a log entry.
    /// </summary>
    public class MessageXml
    {
        /// <summary>
        ///   The message text.
        /// </summary>
        public string MessageData { get; set; }
    }

    /// <summary>
    ///   What the inbox and the outbox log entries have in common.
    /// </summary>
    public abstract class MessageEntryLog : BusinessComponent
    {
        private readonly MessageXml _xml = new MessageXml();

        public long MessageId { get; set; }
        public string Noun { get; set; }
        public string Verb { get; set; }
        public DateTime? CreatedDateTime { get; set; }
        public DateTime? IgnoredDate { get; set; }
        public string IgnoredBy { get; set; }
        public DateTime? MessageModifiedDateTime { get; set; }
        public string MessageModifiedBy { get; set; }
        public bool Processed { get; set; }
        public int TenantId { get; set; }
        public int Priority { get; set; }
        public string Error { get; set; }

        public MessageXml Xml
        {
            get { return _xml; }
        }

        /// <summary>
        ///   Marks the entry ignored now by the component's user and saves it.
        /// </summary>
        public Result Ignore()
        {
            IgnoredDate = DateTime.Now;
            IgnoredBy = User.UserName;

            return Save();
        }
    }
}
