/*
 * Code-behind for the message XML tab, which the inbound applet loads while enabling btnEdit; it
 * only declares its controls.
 */
using Welririx.Core.Business;
using Welririx.Core.Data.Mapping;
using System;
using System.Web;
using System.Web.UI;
using Welririx.UI.Web.Controls;


namespace Welririx.Core.Messaging
{
    public class InboundMessagingLogInfoViewer_MessageXml : UserControl
    {
        protected TextTemplate ttChangeStatus;
        protected Label lblShowFormattedXml;
        protected EditBox ebXml;

        protected void Page_Load(object sender, System.EventArgs e)
        {
        }

    }
}
