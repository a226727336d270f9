/*
 * Code-behind for the outbound log viewer page that the outbound applet opens in an 800 by 600
 * window; it only declares its controls, and Page_Load does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;


namespace Welririx.Core.Messaging
{
	public class OutboundMessagingLogInfoViewer : InfoViewerPage
	{
	    protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected NavigationBar navBar;
		/// <summary>
		/// The applet disables this button by the name btnEdit on the Information tab.
		/// </summary>
		protected Button btnEdit;
		protected Button btnSpacer;
		protected Button btnClose;
		protected TabPane tpInfoViewer;
		protected TabPage tpInformation;
		protected TabPage tpMessageXml;

		#region Functions
		#region Event Handlers
		protected void Page_Load(object sender, System.EventArgs e)
		{
			
		}
		#endregion
		#endregion
	}
}
