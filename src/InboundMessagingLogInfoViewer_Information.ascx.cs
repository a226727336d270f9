/*
 * Code-behind for the Information tab, which the inbound applet fills into its viewer from
 * InboundMessagingLogInfoViewer_Information.ascx whenever that tab is selected; it holds no logic
 * and only declares the edit boxes and labels for one log entry's details.
 */
using Welririx.Core.Business;
using Welririx.Core.Data.Mapping;
using System;
using System.Web;
using System.Web.UI;
using Welririx.UI.Web.Controls;


namespace Welririx.Core.Messaging
{
    public class InboundMessagingLogInfoViewer_Information : UserControl
    {
        protected EditBox ebNoun;
        protected EditBox ebVerb;
        protected EditBox ebStatus;
        protected EditBox ebStartedDate;
        protected EditBox ebCompletedDate;
        protected EditBox ebReProcessedDate;
        protected EditBox ebReProcessedBy;
        protected EditBox ebIgnoredDate;
        protected EditBox ebIgnoredBy;
        protected EditBox ebMessageModifiedDate;
        protected EditBox ebMessageModifiedBy;
        protected EditBox ebCreatedDate;
        protected EditBox ebProcessed;
        protected EditBox ebTenantId;
        protected EditBox ebPriority;
        /// <summary>
        /// The message id and the error are the only entries here that also get a label field.
        /// </summary>
        protected Label lblHeaderMessageId;
        protected EditBox ebMessageId;
        protected Label lblError;
        protected EditBox ebError;

        protected void Page_Load(object sender, System.EventArgs e)
        {
        }

    }
}
