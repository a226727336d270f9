/*
 * Code-behind for a lookup tab used to search the inbound message log. Its protected fields are
 * filled by ASP.NET from the controls with matching IDs in the markup: edit boxes for noun and
 * verb, a status drop-down, flag check boxes, date search ranges and a result grid with its
 * columns. Page_Load is empty, so all behaviour comes from the markup and the controls themselves.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Messaging;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Core.Messaging
{
    public class LookupMessagingLogInboundTab : UserControl
    {
        protected Welririx.UI.Web.Controls.GroupArea gaInboundMessagingLog;
        protected Welririx.UI.Web.Controls.EditBox ebInboundNoun;
        protected Welririx.UI.Web.Controls.EditBox ebInboundVerb;
        protected Welririx.UI.Web.Controls.DropDownBox ddbInboundStatus;
        protected Welririx.UI.Web.Controls.CheckBox cbReProcessAttempted;
        protected Welririx.UI.Web.Controls.CheckBox cbInboundIgnored;
        /// <summary>
        /// Each SearchRange is followed by its From and To edit boxes, giving one date window per
        /// field: created, reprocessed, ignored, started and completed.
        /// </summary>
        protected Welririx.UI.Web.Controls.SearchRange srInboundCreatedDate;
        protected Welririx.UI.Web.Controls.EditBox ebInboundCreatedDateFrom;
        protected Welririx.UI.Web.Controls.EditBox ebInboundCreatedDateTo;
        protected Welririx.UI.Web.Controls.SearchRange srReProcessedDate;
        protected Welririx.UI.Web.Controls.EditBox ebReProcessedDateFrom;
        protected Welririx.UI.Web.Controls.EditBox ebReProcessedDateTo;
        protected Welririx.UI.Web.Controls.SearchRange srInboundIgnoredDate;
        protected Welririx.UI.Web.Controls.EditBox ebInboundIgnoredDateFrom;
        protected Welririx.UI.Web.Controls.EditBox ebInboundIgnoredDateTo;
        protected Welririx.UI.Web.Controls.SearchRange srStartedDate;
        protected Welririx.UI.Web.Controls.EditBox ebStartedDateFrom;
        protected Welririx.UI.Web.Controls.EditBox ebStartedDateTo;
        protected Welririx.UI.Web.Controls.SearchRange srCompletedDate;
        protected Welririx.UI.Web.Controls.EditBox ebCompletedDateFrom;
        protected Welririx.UI.Web.Controls.EditBox ebCompletedDateTo;
        /// <summary>
        /// The result grid's columns are listed below, including hidden-key and ignored-date
        /// columns that the to-do list grid does not have.
        /// </summary>
        protected Welririx.UI.Web.Controls.Grid grdInboundMessageLog;
        protected Welririx.UI.Web.Controls.GridColumn gcInboxEntryLogKey;
        protected Welririx.UI.Web.Controls.GridColumn gcMessageId;
        protected Welririx.UI.Web.Controls.GridColumn gcNoun;
        protected Welririx.UI.Web.Controls.GridColumn gcVerb;
        protected Welririx.UI.Web.Controls.GridColumn gcStatus;
        protected Welririx.UI.Web.Controls.GridColumn gcCreatedDate;
        protected Welririx.UI.Web.Controls.GridColumn gcStartedDate;
        protected Welririx.UI.Web.Controls.GridColumn gcCompletedDate;
        protected Welririx.UI.Web.Controls.GridColumn gcReProcessedDate;
        protected Welririx.UI.Web.Controls.GridColumn gcIgnoredDate;

        /// <summary>
        /// Left empty; no per-request setup is done in code.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }       
    }
}
