/*
 * Code-behind with an empty Page_Load. The grid, store and hidden sub-page field declared for this
 * page receive no server-side binding here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Bussiness;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.MKM.FinanceManage
{
    public partial class MoneyPaymentList :  System.Web.UI.Page
    {
  

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
