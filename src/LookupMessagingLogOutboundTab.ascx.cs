/*
 * Code-behind for a search tab over outbound message log entries. It declares filter inputs for
 * noun, verb, status, the resubmit and ignore flags, and the created, resubmitted and ignored date
 * ranges, plus a results grid. ASP.NET assigns these protected fields from the controls with
 * matching IDs, and the class adds no logic of its own.
 */
using System;

namespace Welririx.Core.Messaging
{

    public class LookupMessagingLogOutboundTab : System.Web.UI.UserControl
    {

        #region Web controls

        protected Welririx.UI.Web.Controls.GroupArea gaOutboundMessagingLog;
        protected Welririx.UI.Web.Controls.EditBox ebOutboundNoun;
        protected Welririx.UI.Web.Controls.EditBox ebOutboundVerb;
        protected Welririx.UI.Web.Controls.DropDownBox ddbOutboundStatus;
        protected Welririx.UI.Web.Controls.CheckBox cbReSubmitAttempted;
        protected Welririx.UI.Web.Controls.CheckBox cbOutboundIgnored;
        protected Welririx.UI.Web.Controls.Label lblOutboundCreatedDate;
        /// <summary>
        /// Each date filter pairs a label and a SearchRange with a from box and a to box.
        /// </summary>
        protected Welririx.UI.Web.Controls.SearchRange srOutboundCreatedDate;
        protected Welririx.UI.Web.Controls.EditBox ebOutboundCreatedDateFrom;
        protected Welririx.UI.Web.Controls.EditBox ebOutboundCreatedDateTo;
        protected Welririx.UI.Web.Controls.Label lblReSubmittedDate;
        protected Welririx.UI.Web.Controls.SearchRange srReSubmittedDate;
        protected Welririx.UI.Web.Controls.EditBox ebReSubmittedDateFrom;
        protected Welririx.UI.Web.Controls.EditBox ebReSubmittedDateTo;
        protected Welririx.UI.Web.Controls.Label lblOutboundIgnoredDate;
        protected Welririx.UI.Web.Controls.SearchRange srOutboundIgnoredDate;
        protected Welririx.UI.Web.Controls.EditBox ebOutboundIgnoredDateFrom;
        protected Welririx.UI.Web.Controls.EditBox ebOutboundIgnoredDateTo;
        /// <summary>
        /// Result grid, with one column field per displayed log attribute.
        /// </summary>
        protected Welririx.UI.Web.Controls.Grid grdOutboundMessageLog;
        protected Welririx.UI.Web.Controls.GridColumn gcOutboxEntryLogKey;
        protected Welririx.UI.Web.Controls.GridColumn gcMessageId;
        protected Welririx.UI.Web.Controls.GridColumn gcNoun;
        protected Welririx.UI.Web.Controls.GridColumn gcVerb;
        protected Welririx.UI.Web.Controls.GridColumn gcStatus;
        protected Welririx.UI.Web.Controls.GridColumn gcCreatedDate;
        protected Welririx.UI.Web.Controls.GridColumn gcReSubmittedDate;
        protected Welririx.UI.Web.Controls.GridColumn gcIgnoredDate;

        #endregion Web controls


        /// <summary>
        /// Empty, so loading the tab runs no code of its own.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
