<%@ Page Language="c#" Inherits="Welririx.Core.Messaging.MessageLogGrid" CodeBehind="MessageLogGrid.aspx.cs" AutoEventWireup="false" %>
<!DOCTYPE HTML>
<html>
<head>
	<meta charset="UTF-8"/>
	<!--#INCLUDE FILE="StyleSheets/IncludeClient.html" -->
	<link href="StyleSheets/Grid.css" type="text/css" rel="stylesheet"/>
	<script src="Scripts/Welririx/BusinessObject.js" type="text/javascript"></script>
	<script src="Scripts/Welririx/GridView.js"  type="text/javascript"></script>
	<script src="Scripts/Welririx/ListView.js" type="text/javascript"></script>
	<script src="Scripts/Welririx/Page.js" type="text/javascript"></script>
	<script src="Scripts/Welririx/UiService.js" type="text/javascript"></script>
	<link href="StyleSheets/IncludeClientStyle.css" type="text/css" rel="stylesheet" />
</head>
<body>
	<form id="Form1" method="post" runat="server">
		<uie:Grid ID="gdErrors" runat="server">
			<uie:GridColumn ID="colCode" Text="Code" runat="server" />
			<uie:GridColumn ID="colDescription" Text="Description" runat="server" />
		</uie:Grid>
	</form>
</body>
</html>
