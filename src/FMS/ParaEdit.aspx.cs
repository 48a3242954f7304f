/*
 * Plain page with an empty load handler, so it runs no logic of its own.
 */
using ALSAREL.Component.Tools.DotNetUI;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.FMS
{
    public partial class ParaEdit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
