<%@ Control Language="c#" AutoEventWireup="false" Inherits="Welririx.Core.Messaging.InboundMessagingLogInfoViewer_MessageXml" CodeBehind="InboundMessagingLogInfoViewer_MessageXml.ascx.cs" %>
<uie:TextTemplate ID="ttChangeStatus" runat="server">
	<uie:Label ID="lblShowFormattedXml" Text="Show formatted XML" runat="server">
		<uie:CmdCallAppletMethod Method="OnShowFormattedXml" runat="server" />
	</uie:Label>
</uie:TextTemplate>
<uie:EditBox ID="ebXml" Bind="InboxEntryLog.Xml.MessageData" TextMode="MultiLine" runat="server" />
