using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Messaging;
using Welririx.Core.Security;


namespace Welririx.Core.Messaging
{
	/// <summary>
	/// A page shell whose behaviour comes from the Welririx Page base class. Page_Load is wired up
	/// but does nothing.
	/// </summary>
	public class MessageLogGrid : Welririx.UI.Web.Controls.Page
	{
		#region  Event Handlers

		private void Page_Load(object sender, System.EventArgs e)
		{
			
		}

		#endregion
		#region	Web Form Designer generated code

		/// <summary>
		/// Raises the Init event.
		/// </summary>
		/// <param name="e">An <see cref="System.EventArgs"/> object that contains the event data.</param>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs first so the Load handler is already attached when
			// base.OnInit raises Init.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
