<%@ Control Language="c#" AutoEventWireup="false" Inherits="Welririx.Core.Messaging.OutboundMessagingLogInfoViewer_MessageXml" CodeBehind="OutboundMessagingLogXml.aspx.cs" %>
<uie:TextTemplate ID="ttChangeStatus" runat="server">
	<uie:Label ID="lblShowFormattedXml" Text="Show formatted XML" runat="server">
		<uie:CmdCallAppletMethod Method="OnShowFormattedXml" runat="server" />
	</uie:Label>
</uie:TextTemplate>
<uie:EditBox ID="ebXml" Bind="OutboxEntryLog.Xml.MessageData" TextMode="MultiLine" runat="server" />
