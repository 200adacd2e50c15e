using System.Web.UI;

// The popup's header bar with the page's title: UserControls/PopupHeader.ascx.
public class UserControls_PopupHeader : UserControl
{
}
