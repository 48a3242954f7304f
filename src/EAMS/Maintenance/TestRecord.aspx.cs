/*
 * Code-behind for a page whose load handler does nothing, so the page runs only what its markup
 * defines.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Site.UserControls;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class TestRecord : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }
    }
}
