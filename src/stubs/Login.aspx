<%-- Sign-in stand-in: keeps a User in the session and opens the page. --%>
<%@ Page Language="C#" %>
<script runat="server">
    void Page_Load(object sender, EventArgs e)
    {
        FT.User user = new FT.User { UserCode = Request["UserCode"], UserId = int.Parse(Request["UserId"]), UserInfo = new FT.UserInfo() };
        user.UserInfo.OMConString = ConfigurationManager.ConnectionStrings["OM"].ConnectionString;
        Session["User"] = user;
        Response.Redirect("~/OrderMessages.aspx");
    }
</script>
