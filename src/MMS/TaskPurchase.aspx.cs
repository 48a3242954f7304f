/*
 * Fills the order grid with purchase orders for the order IDs passed in the ORDERS query string,
 * limited to the procurement workflow's process.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Model;
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.MMS
{
    public partial class TaskPurchase : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void sreOrder_ReadData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            // The ORDERS parameter must be present, since Split is called on it directly; empty
            // pieces from extra commas are skipped.
            string strOrder = Request.QueryString["ORDERS"];
            string[] Orders = strOrder.Split(new char[] { ','});
            string strInCondition = "";
            foreach (string orderId in Orders)
            {
                if (!string.IsNullOrEmpty(orderId))
                {
                    // Each ID is wrapped in single quotes with embedded quotes doubled: "A1,B'2,"
                    // becomes "'A1','B''2'", once the final comma is trimmed below.
                    strInCondition +=  @"'" + orderId.Replace("'", "''") + @"'" +",";
                }
            }

            bllProcureProcess bllMP = new bllProcureProcess();
            string processMProcessId = bllMP.ProcureProcessId;

            bllManufacture bll = new bllManufacture();

            // The quoted, comma-joined list is handed over as one string together with the
            // procurement process ID.
            DataTable dt = bll.GetPurchaseOrdeByBatchCode(strInCondition.TrimEnd(','), processMProcessId);

            this.gpnlOrder.GetStore().DataSource = dt;
            this.gpnlOrder.GetStore().DataBind();
        }
    }
}
