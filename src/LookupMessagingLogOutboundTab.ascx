<%@ Control Language="c#" AutoEventWireup="false" Inherits="Welririx.Core.Messaging.LookupMessagingLogOutboundTab" CodeBehind="OutboundMessagingSearchApplet.aspx.cs" %>
<uie:GroupArea ID="gaOutboundMessagingLog" runat="server">
	<uie:EditBox ID="ebOutboundNoun" ToolTip="Noun starts with" runat="server" />
	<uie:EditBox ID="ebOutboundVerb" ToolTip="Verb starts with" runat="server" />
	<uie:DropDownBox ID="ddbOutboundStatus" ToolTip="Status" runat="server" />
	<uie:CheckBox ID="cbReSubmitAttempted" Text="Resubmit attempted" runat="server" />
	<uie:CheckBox ID="cbOutboundIgnored" Text="Ignored" runat="server" />
	<uie:Label ID="lblOutboundCreatedDate" Text="Created" runat="server" />
	<uie:SearchRange ID="srOutboundCreatedDate" runat="server">
		<uie:EditBox ID="ebOutboundCreatedDateFrom" runat="server" />
		<uie:EditBox ID="ebOutboundCreatedDateTo" runat="server" />
	</uie:SearchRange>
	<uie:Label ID="lblReSubmittedDate" Text="Resubmitted" runat="server" />
	<uie:SearchRange ID="srReSubmittedDate" runat="server">
		<uie:EditBox ID="ebReSubmittedDateFrom" runat="server" />
		<uie:EditBox ID="ebReSubmittedDateTo" runat="server" />
	</uie:SearchRange>
	<uie:Label ID="lblOutboundIgnoredDate" Text="Ignored" runat="server" />
	<uie:SearchRange ID="srOutboundIgnoredDate" runat="server">
		<uie:EditBox ID="ebOutboundIgnoredDateFrom" runat="server" />
		<uie:EditBox ID="ebOutboundIgnoredDateTo" runat="server" />
	</uie:SearchRange>
</uie:GroupArea>
<uie:Grid ID="grdOutboundMessageLog" KeyColumn="gcOutboxEntryLogKey" MultiSelect="true" runat="server">
	<uie:CmdCallAppletMethod Method="OnDoubleClick" runat="server" />
	<uie:GridColumn ID="gcOutboxEntryLogKey" Text="Key" Bind="OutboxEntryLog.OutboxEntryLogKey" HideAlways="true" runat="server" />
	<uie:GridColumn ID="gcMessageId" Text="Message Id" Bind="OutboxEntryLog.MessageId" runat="server" />
	<uie:GridColumn ID="gcNoun" Text="Noun" Bind="OutboxEntryLog.Noun" runat="server" />
	<uie:GridColumn ID="gcVerb" Text="Verb" Bind="OutboxEntryLog.Verb" runat="server" />
	<uie:GridColumn ID="gcStatus" Text="Status" Bind="OutboxEntryLog.Status" runat="server" />
	<uie:GridColumn ID="gcCreatedDate" Text="Created" Bind="OutboxEntryLog.CreatedDateTime" runat="server" />
	<uie:GridColumn ID="gcReSubmittedDate" Text="Resubmitted" Bind="OutboxEntryLog.ReSubmittedDate" runat="server" />
	<uie:GridColumn ID="gcIgnoredDate" Text="Ignored" Bind="OutboxEntryLog.IgnoredDate" runat="server" />
</uie:Grid>
