<%@ Page Language="C#" Inherits="Welririx.Core.Messaging.InboundMessagingLogInfoViewer" CodeBehind="InboundMessagingLogInfoViewer.aspx.cs" AutoEventWireup="false"%>
<%@ Register TagPrefix="uie" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx.UI.Web, Version=8.2.0.0, Culture=neutral, PublicKeyToken=9b6d4539508423e9" %>
<!DOCTYPE HTML>
<html>
<head>	
	<meta charset="UTF-8"/>
	<link href="StyleSheets/InfoViewer.css" type="text/css" rel="stylesheet" />
	<!--#INCLUDE FILE="StyleSheets/IncludeClient.html" -->
	<script src="Scripts/Welririx/Page.js" type="text/javascript"></script>
	<script src="Scripts/Welririx/UiService.js" type="text/javascript"></script>
	<link href="StyleSheets/IncludeClientStyle.css" type="text/css" rel="stylesheet" />
</head>
<body>
	<form id="form1" method="post" runat="server">
		<uie:NavigationBar  ID="navBar" Text="Inbound Messaging Entry Log Viewer" >
			<uie:Button ID="btnEdit" Type="Image" Image="EditRecord16" ToolTip="Edit Inbox Entry Log Details" PostBackType="Text">
				<uie:CmdUpdateComponent id="cmdUpdateComponent1"  runat="server" />
				<uie:CmdModifyCurrentRecordOnInfoTab Index="1" Mode="edit" runat="server" />
			</uie:Button>
			<uie:Button ID="btnSpacer" runat="server" />
			<uie:Button ID="btnClose" Type="Image" Image="Close16" ToolTip="Close" PostBackType="Image">
				<uie:CmdCloseWindow runat="server" />
			</uie:Button>
		</uie:NavigationBar>

		<uie:TabPane ID="tpInfoViewer" Height="22" runat="server">
			<uie:TabPage ID="tpInformation" TabId="0" Text="Information" runat="server">
				<uie:CmdSelectInternalPageTemplate TemplateID="ttInformation" Index="0" runat="server" />
				<uie:CmdCallAppletMethod Method="OnSelectInformationTab" CmdStatus="Ignore" PageName="Information" runat="server" />
			</uie:TabPage>
			<uie:TabPage id="tpMessageXml" TabId="1" Text="Message Xml" runat="server">
				<uie:CmdSelectInternalPageTemplate TemplateID="ttChangeStatus" Index="0" runat="server" />
				<uie:CmdCallAppletMethod Method="OnSelectXmlTab" PageName="MessageXml" runat="server" />
			</uie:TabPage>
		</uie:TabPane>
	</form>
</body>
</html>
