/*
 * Wraps a GridView report so that a hosting page can bind, page, export, e-mail and print it. The
 * control holds no rows of its own. Each grid or button event is forwarded unchanged to a public
 * event. The page's handler then calls back with the data: a DataTable and page index for
 * ReportGridPageChange, or the rendered markup in a StringWriter for export and e-mail. The
 * write-only flags turn the CSV button, the print link, paging and the border on or off.
 */
using System;
using System.Data;
using System.IO;
using System.Net.Mail;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

// The report grid of FTReportGridUC.ascx, with paging, CSV export, e-mail and print.
public class FTReportGridUC : UserControl
{
    public GridView ReportGrid;
    protected ImageButton btnCSV;
    protected HtmlAnchor lnkPrint;
    protected TextBox txtEmail;

    public event EventHandler<GridViewPageEventArgs> gvPageEvent;
    public event EventHandler<GridViewRowEventArgs> gvRowEvent;
    public event EventHandler<ImageClickEventArgs> gvExportEvent;
    public event EventHandler<EventArgs> gvEmailEvent;

    public string EmailSubject { get; set; }
    /// <summary>
    /// Write-only: setting false hides the CSV button, and nothing reads the value back.
    /// </summary>
    public bool CSVReport { set { btnCSV.Visible = value; } }
    public bool PrintReport { set { lnkPrint.Visible = value; } }
    public bool GridPaging { set { ReportGrid.AllowPaging = value; } }
    public int BorderWidth { set { ReportGrid.BorderWidth = Unit.Pixel(value); } }

    public void BindReportGrid(DataTable dt)
    {
        ReportGrid.DataSource = dt;
        ReportGrid.DataBind();
    }

    public void ReportGridPageChange(DataTable dt, int index)
    {
        // The index is set before rebinding so that DataBind renders that page of the table.
        ReportGrid.PageIndex = index;
        BindReportGrid(dt);
    }

    // Ends the response by suppressing the page's own output: Response.End would throw ThreadAbortException.
    public void ExportReportGrid(StringWriter sw, DataTable dt, string fileName)
    {
        // Clear drops any page output buffered so far, so the download holds only the
        // StringWriter's text.
        Response.Clear();
        Response.ContentType = "application/vnd.ms-excel";
        // A fileName of OrderMessages gives the attachment name OrderMessages.xls.
        Response.AddHeader("Content-Disposition", "attachment; filename=" + fileName + ".xls");
        Response.Write(sw.ToString());
        Response.Flush();
        Response.SuppressContent = true;
        Context.ApplicationInstance.CompleteRequest();
    }

    public void EmailReportGrid(StringWriter sw, DataTable dt)
    {
        // A blank or whitespace-only address sends nothing and raises no error.
        if (txtEmail.Text.Trim().Length == 0) return;
        MailMessage mail = new MailMessage { Subject = EmailSubject, Body = sw.ToString(), IsBodyHtml = true };
        mail.To.Add(txtEmail.Text.Trim());
        // The parameterless SmtpClient takes its host and delivery settings from configuration.
        new SmtpClient().Send(mail);
    }

    /// <summary>
    /// Each handler passes the original sender and args on; when nothing has subscribed, ?. makes
    /// the call a no-op.
    /// </summary>
    protected void ReportGrid_PageIndexChanging(object sender, GridViewPageEventArgs e) { gvPageEvent?.Invoke(sender, e); }
    protected void ReportGrid_RowDataBound(object sender, GridViewRowEventArgs e) { gvRowEvent?.Invoke(sender, e); }
    protected void btnCSV_Click(object sender, ImageClickEventArgs e) { gvExportEvent?.Invoke(sender, e); }
    protected void btnEmail_Click(object sender, EventArgs e) { gvEmailEvent?.Invoke(sender, e); }
}
