<%@ Control Language="C#" Inherits="FTReportGridUC" %>
<div>
<asp:ImageButton ID="btnCSV" runat="server" AlternateText="CSV" ImageUrl="~/Images/blank.gif" OnClick="btnCSV_Click" />
<a id="lnkPrint" runat="server" href="javascript:window.print()">Print</a>
<asp:TextBox ID="txtEmail" runat="server" />
<asp:Button ID="btnEmail" runat="server" Text="E-mail" OnClick="btnEmail_Click" />
</div>
<asp:GridView ID="ReportGrid" runat="server" AllowPaging="true" CssClass="Grid" OnPageIndexChanging="ReportGrid_PageIndexChanging" OnRowDataBound="ReportGrid_RowDataBound" />
