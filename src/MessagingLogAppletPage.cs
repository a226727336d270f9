/*
 * Lists the pages the outbound to-do applet can show.
 */
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core.AccessControl;


namespace Welririx.Core.Messaging
{
    public enum MessagingLogAppletPage
    {
        DefaultPage,
        MessageLogGrid,
    }

}
