<%@ Page Language="C#" Src="OrderMessages.aspx.cs" Inherits="OrderMessages" %>
<%@ Register TagPrefix="uc" TagName="PopupHeader" Src="~/UserControls/PopupHeader.ascx" %>
<%@ Register TagPrefix="uc" TagName="FTReportGridUC" Src="~/FTReportGridUC.ascx" %>
<%@ Register TagPrefix="ft" Namespace="FTWebControl" %>
<html>
<head runat="server"><title>Order Messages</title><%= strCSS %></head>
<body>
<form id="frmOrderMessages" runat="server">
<uc:PopupHeader ID="PopupHeader1" runat="server" />
<div id="divRefresh" runat="server" class="Refresh"><%= strMsgFlag %>
<ft:FTWebLinkButton ID="lnkRefresh" runat="server" Text="Refresh" OnClick="lnkRefresh_Click" /></div>
<uc:FTReportGridUC ID="FTReportGridUC1" runat="server" />
</form>
</body>
</html>
