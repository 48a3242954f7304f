/*
 * Code-behind for a page with a grid of equipment not yet added and a grid of equipment already
 * added. Its load handler and both store-read handlers have empty bodies.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness.EAMS;
namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class SpecialEquipmentPlanDetailEdit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        #region 获取设备
        protected void InitUnEquipment(object sender, Ext.Net.StoreReadDataEventArgs e)
        {

        }

        protected void InitAlreadyEquipment(object sender, Ext.Net.StoreReadDataEventArgs e)
        {

        }
        #endregion
    }
}
