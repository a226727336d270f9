/*
 * Code-behind for the message XML tab, with a text template, a label and an edit box for the
 * message body; Page_Load is empty.
 */
using System;

namespace Welririx.Core.Messaging
{

    public class OutboundMessagingLogInfoViewer_MessageXml : System.Web.UI.UserControl
    {

        #region Web controls

        protected Welririx.UI.Web.Controls.TextTemplate ttChangeStatus;
        protected Welririx.UI.Web.Controls.Label lblShowFormattedXml;
        protected Welririx.UI.Web.Controls.EditBox ebXml;

        #endregion Web controls


        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
