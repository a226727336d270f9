using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core.AccessControl;
using Welririx.Core.DataUtility20;
using Welririx.Core.Workflow;
using Welririx.Core.Notification;


namespace Welririx.Core.Messaging
{
    public enum MessagingLogAppletPage
    {
        DefaultPage,
        MessageLogGrid,
    }

}
