/*
 * Code-behind for the information tab of an outbound message log viewer. It holds edit boxes for
 * the entry's noun, verb, status, resubmit, ignore and modification dates and users, creation
 * date, processed flag, tenant, priority, message ID and error text. Page_Load is empty, so the
 * class itself never sets these fields.
 */
using System;

namespace Welririx.Core.Messaging
{

    public class OutboundMessagingLogInfoViewer_Information : System.Web.UI.UserControl
    {

        #region Web controls

        protected Welririx.UI.Web.Controls.EditBox ebNoun;
        protected Welririx.UI.Web.Controls.EditBox ebVerb;
        protected Welririx.UI.Web.Controls.EditBox ebStatus;
        protected Welririx.UI.Web.Controls.EditBox ebReSubmittedDate;
        protected Welririx.UI.Web.Controls.EditBox ebReSubmittedBy;
        protected Welririx.UI.Web.Controls.EditBox ebIgnoredDate;
        protected Welririx.UI.Web.Controls.EditBox ebIgnoredBy;
        protected Welririx.UI.Web.Controls.EditBox ebMessageModifiedDate;
        protected Welririx.UI.Web.Controls.EditBox ebMessageModifiedBy;
        protected Welririx.UI.Web.Controls.EditBox ebCreatedDate;
        protected Welririx.UI.Web.Controls.EditBox ebProcessed;
        protected Welririx.UI.Web.Controls.EditBox ebTenantId;
        protected Welririx.UI.Web.Controls.EditBox ebPriority;
        /// <summary>
        /// The message ID and the error each pair a label with an edit box.
        /// </summary>
        protected Welririx.UI.Web.Controls.Label lblHeaderMessageId;
        protected Welririx.UI.Web.Controls.EditBox ebMessageId;
        protected Welririx.UI.Web.Controls.Label lblError;
        protected Welririx.UI.Web.Controls.EditBox ebError;

        #endregion Web controls


        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
