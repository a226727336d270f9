/*
 * Code-behind for the messaging log lookup page, which declares a navigation bar of buttons and a
 * tab pane with separate inbound and outbound tabs; it holds no logic of its own, since Page_Load
 * is empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Security;
using Welririx.Core.Messaging;

namespace Welririx.Core.Messaging
{
    public class LookupMessagingLog : InfoViewerPage
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected NavigationBar nbLookupMessageLogs;
        protected Button btnSearch;
        protected Button btnAction;
        protected Button btnPrint;
        protected Button btnSpacer;
        protected Button btnClear;
        protected Button btnClose;
        protected TabPane tpLookupMessagingLog;
        protected TabPage tabLookupMessagingLogInbound;
        protected TabPage tabLookupMessagingLogOutbound;

        protected void Page_Load(object sender, System.EventArgs e)
        {
           
        }

    }
}
