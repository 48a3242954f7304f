/*
 * Code-behind for an inspection edit page. Its load handler is empty, and it keeps one bllInspect
 * instance per request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness.EAMS;
using Ext.Net;

namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class SpecialEquipmentInspectEdit : PageBase
    {
        bllInspect _bllInspect = new bllInspect();

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
