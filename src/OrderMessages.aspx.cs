/*
 * Shows the logged-in user's order messages in a shared report grid control, with paging, CSV
 * export and email. Page_Load subscribes this page's handlers to the grid's events only when a
 * user is in session, and binds the grid on the first request. Every handler fetches the data
 * again through BindOrderMessages, which looks up the session user once per request and caches it
 * in objUser. Export and email turn grid paging off, render the whole grid to a string, then turn
 * paging back on before handing off the markup.
 */
using System;
using System.Data;
using System.IO;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using FT;
using FT.GenericBL;
using FT.TradingBL;

public class OrderMessages : FT.BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region Private Variables

    protected UserControls_PopupHeader PopupHeader1;
    protected FTWebControl.FTWebLinkButton lnkRefresh;
    protected HtmlGenericControl divRefresh;

    protected FTReportGridUC FTReportGridUC1;
    protected HtmlForm frmOrderMessages;
    /// <summary>
    /// Filled lazily by BindOrderMessages from the session, so handlers in the same request reuse
    /// one lookup.
    /// </summary>
    User objUser = null;

    #endregion

    #region Protected Variables

    /// <summary>
    /// Set from the iFlag query value after an HTML decode then encode, so the value is encoded
    /// exactly once whatever the caller sent.
    /// </summary>
    protected string strMsgFlag = string.Empty;
    protected string strCSS = string.Empty;
    protected bool IsMobileRequest = false;
    protected bool IsTabletRequest = false;

    #endregion

    #region Profile Property

    /// <summary>
    /// Casts the context profile to the typed profile class; the cast throws if the configured
    /// profile is of another type.
    /// </summary>
    protected new DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    #endregion

    #region Page Events

    #region Page_Load

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Phones and tablets get no CSV or print options on the grid.
            IsMobileRequest = Utility.IsMobileDevice();
            IsTabletRequest = Utility.IsTabletDevice();
            this.strCSS = Utility.IncludeCSS("Grid");

            if (IsTabletRequest || IsMobileRequest)
            {
                FTReportGridUC1.CSVReport = false;
                FTReportGridUC1.PrintReport = false;
            }
            // Handlers are attached on every request, postbacks included, because event
            // subscriptions are not kept between requests; with no session user none are attached
            // and the grid stays empty.
            if (FT.SessionManager.GetLoggedinUser != null)
            {
                FTReportGridUC1.gvPageEvent += new EventHandler<GridViewPageEventArgs>(FTReportGridUC1_gvPageEvent);
                FTReportGridUC1.gvRowEvent += new EventHandler<GridViewRowEventArgs>(FTReportGridUC1_gvRowEvent);
                FTReportGridUC1.gvExportEvent += new EventHandler<ImageClickEventArgs>(FTReportGridUC1_gvExportEvent);
                FTReportGridUC1.gvEmailEvent += new EventHandler<EventArgs>(FTReportGridUC1_gvEmailEvent);
                // Only the first request binds here; on postback the grid is rebound by whichever
                // handler fires.
                if (!this.IsPostBack)
                {
                    FTReportGridUC1.BindReportGrid(this.BindOrderMessages());
                }
            }

            if (Request.QueryString.Count > 0 && Request.QueryString["iFlag"] != null)
            {
                strMsgFlag = System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.HtmlDecode(Request.QueryString["iFlag"]));
            }
        }
        catch (Exception Ex)
        {
            ErrorLog.WriteLog("OrderMessages.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, Ex);
        }
    }

    #endregion Page_Load

    #endregion Page Events

    /// <summary>
    /// Returns null if the lookup or the query throws, including when no user is in session.
    /// </summary>
    private DataTable BindOrderMessages()
    {
        DataTable dt = null;
        try
        {
            if (objUser == null) objUser = FT.SessionManager.GetLoggedinUser;

            // Passes fixed arguments for the optional filters, so every bind asks for the same
            // unfiltered set.
            dt = Reports.GetOrderMessages(objUser.UserInfo.OMConString, objUser.UserCode, objUser.UserId, objUser.ManagerVersion, false, "", false, string.Empty, "");
        }
        catch (Exception Ex)
        {
            ErrorLog.WriteLog("OrderMessages.aspx", "BindOrderMessages", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, Ex);
        }
        return dt;
    }

    #region FTReportGridUC_Events

    #region FTReportGrid_Events

    /// <summary>
    /// Re-queries the full table for each page change rather than keeping it between requests.
    /// </summary>
    private void FTReportGridUC1_gvPageEvent(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
    {
        try
        {
            FTReportGridUC1.ReportGridPageChange(this.BindOrderMessages(), e.NewPageIndex);
        }
        catch (Exception Ex)
        {
            ErrorLog.WriteLog("OrderMessages.aspx", "FTReportGridUC1_gvPageEvent", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, Ex);
        }
    }

    private void FTReportGridUC1_gvRowEvent(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The message text sits in column 3 when the grid has more than three columns,
                // otherwise in column 2; "%^%" in it is shown as two non-breaking spaces.
                if (e.Row.Cells.Count > 3)
                {
                    e.Row.Cells[3].Text = e.Row.Cells[3].Text.Replace("%^%", "&nbsp;&nbsp;");
                }
                else
                {
                    e.Row.Cells[2].Text = e.Row.Cells[2].Text.Replace("%^%", "&nbsp;&nbsp;");
                }
            }

            // Header captions are passed through the resource lookup so column titles follow the
            // current culture.
            if (e.Row.RowType == DataControlRowType.Header)
            {
                for (int j = 0; j < e.Row.Cells.Count; j++)
                {
                    e.Row.Cells[j].Text = ResourceManager.GetCultureSpecificNames(e.Row.Cells[j].Text);
                }
            }
        }
        catch (Exception Ex)
        {
            ErrorLog.WriteLog("OrderMessages.aspx", "FTReportGridUC1_gvRowEvent", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, Ex);
        }
    }

    private void FTReportGridUC1_gvExportEvent(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        try
        {
            // Paging is switched off so the rendered markup holds every row, not just the current
            // page.
            FTReportGridUC1.GridPaging = false;
            FTReportGridUC1.BorderWidth = 1;
            DataTable dtOA = this.BindOrderMessages();
            FTReportGridUC1.BindReportGrid(dtOA);

            StringWriter oSW = new StringWriter();
            HtmlTextWriter oTW = new HtmlTextWriter(oSW);
            FTReportGridUC1.ReportGrid.RenderControl(oTW);
            // Paging is restored after rendering so the grid shown on the page still pages.
            FTReportGridUC1.GridPaging = true;
            FTReportGridUC1.ExportReportGrid(oSW, dtOA, "OrderMessages");
        }
        catch (Exception Ex)
        {
            ErrorLog.WriteLog("OrderMessages.aspx", "FTReportGridUC1_gvExportEvent", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, Ex);
        }
    }

    /// <summary>
    /// Left empty because the base version throws when a control is rendered outside a server-side
    /// form, which RenderControl does during export and email.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
        //for export to excel it is overriden 
        //do not delete
    }

    private void FTReportGridUC1_gvEmailEvent(object sender, EventArgs e)
    {
        try
        {
            // Same render-all-rows sequence as export, but the border width is left unchanged.
            FTReportGridUC1.GridPaging = false;
            DataTable dtOA = this.BindOrderMessages();
            FTReportGridUC1.BindReportGrid(dtOA);

            StringWriter oSW = new StringWriter();
            HtmlTextWriter oTW = new HtmlTextWriter(oSW);
            FTReportGridUC1.ReportGrid.RenderControl(oTW);

            FTReportGridUC1.GridPaging = true;
            FTReportGridUC1.EmailSubject = "Order Messages";
            FTReportGridUC1.EmailReportGrid(oSW, dtOA);
        }
        catch (Exception Ex)
        {
            ErrorLog.WriteLog("OrderMessages.aspx", "FTReportGridUC1_gvEmailEvent", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, Ex);
        }
    }

    #region lnkRefresh_Click

    protected void lnkRefresh_Click(object sender, EventArgs e)
    {
        //bind the order messages on refresh
        FTReportGridUC1.BindReportGrid(this.BindOrderMessages());
        // Hides the refresh prompt once the grid has been rebound.
        divRefresh.Style.Add(HtmlTextWriterStyle.Display, "none");
    }

    #endregion lnkRefresh_Click

    #endregion FTReportGrid_Events

    #endregion FTReportGridUC_Events
}
