<%@ Page Language="c#" AutoEventWireup="true" Inherits="Welririx.Core.Messaging.MessageXmlViewer" CodeBehind="MessageXmlViewer.aspx.cs" %>
<!DOCTYPE HTML>
<html>
<body>
	<form id="form1" runat="server">
	</form>
</body>
</html>
