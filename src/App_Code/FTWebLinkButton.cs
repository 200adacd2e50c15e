/*
 * An empty LinkButton subclass that adds no behaviour of its own.
 */
using System.Web.UI.WebControls;

namespace FTWebControl
{
    public class FTWebLinkButton : LinkButton
    {
    }
}
