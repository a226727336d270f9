<%@ Page Language="c#" AutoEventWireup="false" Inherits="Welririx.Core.Messaging.LookupMessagingLog" CodeBehind="LookupMessagingLog.aspx.cs" EnableEventValidation="false" %>
<!DOCTYPE HTML>
<html>
<head>	
	<link href="StyleSheets/InfoViewer.css" type="text/css" rel="stylesheet" />
	<!--#INCLUDE FILE="StyleSheets/IncludeClient.html" -->
	<script src="Scripts/Welririx/Page.js" type="text/javascript"></script>
	<script src="Scripts/Welririx/UiService.js" type="text/javascript"></script>
	<link href="StyleSheets/IncludeClientStyle.css" type="text/css" rel="stylesheet" />
</head>
<body>
	<form id="Form1" method="post" runat="server">
		<uie:navbar id="nbLookupMessageLogs" CenterGrow="False" text="Lookup Messages" runat="server">
			<uie:button id="btnSearch" runat="server">
				<uie:CmdCallAppletMethod Method="OnClickSearch" runat="server" />
			</uie:button>
			<uie:button id="btnAction" runat="server"  />
			<uie:button id="btnPrint" runat="server" disabled="False" />
			<uie:button id="btnSpacer" runat="server" />
			<uie:button id="btnClear" type="Image" image="Mosaic16">
				<clientsidescript autowait="True">
					<![CDATA[
			var f = document.forms[0];
			var txt = f.elements["tpLookupMessagingLog_txtFromTime"];
			if (txt!=null)
				txt.value = "";
			txt = f.elements["tpLookupMessagingLog_txtToTime"];
			if (txt!=null)
				txt.value = "";
			txt = f.elements["tpLookupMessagingLog_txtUserName"];
			if (txt!=null)
				txt.value = "";
			return false;
					]]>
				</clientsidescript>
				<uie:CmdCallAppletMethod Method="OnClickClear" runat="server" />
			</uie:button>
			<uie:button id="btnClose" runat="server">
				<uie:CmdCloseWindow runat="server" />
			</uie:button>
		</uie:navbar>
		<uie:tabpane id="tpLookupMessagingLog" runat="server">
			<uie:TabPage id="tabLookupMessagingLogInbound" tabindex="0" Text="Inbox" runat="server" tabid="0">
				<uie:CmdCallAppletMethod Method="Rule_SwapInboundLogTab" PageName="Inbound" runat="server" />
				<uie:CmdCallAppletMethod Method="OnClickLookupMessagingLogInboundTab" runat="server" />
				<uie:lookupdataview id="ldvInbound" DataGrid="LookupMessageLogGrid" CommitScope="ItemByItem" Inset="0px" BorderWidth="0px" BorderColor="Transparent" Library="WelririxBilling" ComponentMonikerName="InboxEntryLog"  SaveStateNames="txtToTime,txtFromTime,txtUserName,ddlStatus,tpLookupMessagingLog_Index,tabLookupMessagingLogInbound_Index" runat="server"/>
			</uie:TabPage>
			<uie:TabPage id="tabLookupMessagingLogOutbound" tabindex="1" Text="Outbox" runat="server" tabid="1">
				<uie:CmdCallAppletMethod Method="Rule_SwapOutboundLogTab" PageName="Outbound" runat="server" />
				<uie:CmdCallAppletMethod Method="OnClickLookupMessagingLogOutboundTab" runat="server" />
				<uie:lookupdataview id="ldvOutbound" DataGrid="LookupMessageLogGrid" CommitScope="ItemByItem" Inset="0px" Library="WelririxBilling" ComponentMonikerName="OutboxEntryLog" SaveStateNames="txtToTime,txtFromTime,txtUserName,ddlStatus,tpLookupMessagingLog_Index,tabLookupMessagingLogOutbound_Index" runat="server" />
			</uie:TabPage>
		</uie:tabpane>
	</form>
</body>
</html>
