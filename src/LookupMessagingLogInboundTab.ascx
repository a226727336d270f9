<%@ Control Language="c#" AutoEventWireup="false" Inherits="Welririx.Core.Messaging.LookupMessagingLogInboundTab" CodeBehind="LookupMappingLogInboundTab.ascx.cs" %>
<uie:GroupArea ID="gaInboundMessagingLog" runat="server">
	<uie:EditBox ID="ebInboundNoun" ToolTip="Noun starts with" runat="server" />
	<uie:EditBox ID="ebInboundVerb" ToolTip="Verb starts with" runat="server" />
	<uie:DropDownBox ID="ddbInboundStatus" ToolTip="Status" runat="server" />
	<uie:CheckBox ID="cbReProcessAttempted" Text="Reprocess attempted" runat="server" />
	<uie:CheckBox ID="cbInboundIgnored" Text="Ignored" runat="server" />
	<uie:SearchRange ID="srInboundCreatedDate" ToolTip="Created" runat="server">
		<uie:EditBox ID="ebInboundCreatedDateFrom" runat="server" />
		<uie:EditBox ID="ebInboundCreatedDateTo" runat="server" />
	</uie:SearchRange>
	<uie:SearchRange ID="srReProcessedDate" ToolTip="Reprocessed" runat="server">
		<uie:EditBox ID="ebReProcessedDateFrom" runat="server" />
		<uie:EditBox ID="ebReProcessedDateTo" runat="server" />
	</uie:SearchRange>
	<uie:SearchRange ID="srInboundIgnoredDate" ToolTip="Ignored" runat="server">
		<uie:EditBox ID="ebInboundIgnoredDateFrom" runat="server" />
		<uie:EditBox ID="ebInboundIgnoredDateTo" runat="server" />
	</uie:SearchRange>
	<uie:SearchRange ID="srStartedDate" ToolTip="Started" runat="server">
		<uie:EditBox ID="ebStartedDateFrom" runat="server" />
		<uie:EditBox ID="ebStartedDateTo" runat="server" />
	</uie:SearchRange>
	<uie:SearchRange ID="srCompletedDate" ToolTip="Completed" runat="server">
		<uie:EditBox ID="ebCompletedDateFrom" runat="server" />
		<uie:EditBox ID="ebCompletedDateTo" runat="server" />
	</uie:SearchRange>
</uie:GroupArea>
<uie:Grid ID="grdInboundMessageLog" KeyColumn="gcInboxEntryLogKey" MultiSelect="true" runat="server">
	<uie:CmdCallAppletMethod Method="OnDoubleClick" runat="server" />
	<uie:GridColumn ID="gcInboxEntryLogKey" Text="Key" Bind="InboxEntryLog.InboxEntryLogKey" HideAlways="true" runat="server" />
	<uie:GridColumn ID="gcMessageId" Text="Message Id" Bind="InboxEntryLog.MessageId" runat="server" />
	<uie:GridColumn ID="gcNoun" Text="Noun" Bind="InboxEntryLog.Noun" runat="server" />
	<uie:GridColumn ID="gcVerb" Text="Verb" Bind="InboxEntryLog.Verb" runat="server" />
	<uie:GridColumn ID="gcStatus" Text="Status" Bind="InboxEntryLog.Status" runat="server" />
	<uie:GridColumn ID="gcCreatedDate" Text="Created" Bind="InboxEntryLog.CreatedDateTime" runat="server" />
	<uie:GridColumn ID="gcStartedDate" Text="Started" Bind="InboxEntryLog.BeginProcessingDate" runat="server" />
	<uie:GridColumn ID="gcCompletedDate" Text="Completed" Bind="InboxEntryLog.CompletedProcessingDate" runat="server" />
	<uie:GridColumn ID="gcReProcessedDate" Text="Reprocessed" Bind="InboxEntryLog.ReProcessedDate" runat="server" />
	<uie:GridColumn ID="gcIgnoredDate" Text="Ignored" Bind="InboxEntryLog.IgnoredDate" runat="server" />
</uie:Grid>
