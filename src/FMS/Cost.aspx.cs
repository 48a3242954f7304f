/*
 * Builds a cost summary grid for orders in a chosen date window and opens detail windows for each
 * part of the cost. BindRecentOrder fetches the orders and fills each row's WLF from the bill of
 * materials, RGF from process hours and YF from delivery costs. It then flags the first row of
 * each order and binds the grid. Page_Load runs BindRecentOrder once on the first non-Ajax request
 * with a seven-day default window, and grid store reads call it again. XX and XX2 look up a
 * workflow instance for an order, and the Show direct methods load the detail grids on demand.
 */
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using PeltaroWf.Helper;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Component.Tools.DotNetCode;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using Newtonsoft.Json.Linq;
using PeltaroWf.Engine;

namespace ALSAREL.Site.FMS
{
    public partial class Cost : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by BindRecentOrder and the Show methods for process, delivery and cost lookups; a
        /// new instance is created with each page object.
        /// </summary>
        private bllCost _bllCost = new bllCost();
        private bllOrderDesignProcess _bllOrderDesignProcess = new bllOrderDesignProcess();
        private bllProduceNoticeProcess _bllProduceNoticeProcess = new bllProduceNoticeProcess();
        protected void Page_Load(object sender, EventArgs e)
        {


            // Only the first full load sets the default dates and binds; Ajax requests keep
            // whatever dates the user picked.
            if (!X.IsAjaxRequest)
            {
                this.dfdStart.Value = DateTime.Today.AddDays(-7);
                this.dfdEnd.Value = DateTime.Today;
                this.BindRecentOrder(null, null);

            }
        }
        protected void BindRecentOrder(object sender, StoreReadDataEventArgs e)
        {
            bllCost bllcost = _bllCost;
            var dt = Convert.ToDateTime(this.dfdStart.Value).ToString("yyyy-MM-dd");
            // dtto is one day past the chosen end date, so an end on the 10th is sent as the 11th.
            var dtto = Convert.ToDateTime(this.dfdEnd.Value).AddDays(1).ToString("yyyy-MM-dd");
            List<ALSAREL.Core.Model.Cost> costlist = bllcost.GetUserRecentOrder(dt, dtto);




            foreach (ALSAREL.Core.Model.Cost cost in costlist)
            {
                var bllmaterialproduce = new bllMaterialProduce(cost.MATERIAL_ID, true, cost.P_ID);//传入产品编号、显示开关标志、显示有效产品
                var lstq = bllmaterialproduce.MaterialBillList.Where(y => y.ACTIVE_FLAG == 1).ToList();
                // WLF sums PRICE_NUM × Amount × MATERIAL_NUM over active lines that have a parent
                // material, so top-level lines add nothing. For example, price 2.5, amount 4 and
                // 10 ordered gives 100. The sum is a double that is turned into decimal through
                // its string form.
                cost.WLF = decimal.Parse(lstq.Where(y => !string.IsNullOrEmpty(y.PARENT_MATERIAL_ID)).Sum(y => Convert.ToDouble(y.PRICE_NUM) * Convert.ToDouble(y.Amount * (double)cost.MATERIAL_NUM.Value)).ToString());//原材料金额对应物料清单表格
                var processlst = _bllCost.GetMMS_ORDER_PROCESS(cost.P_ID);
                // RGF is the sum of HOUR × HOUR_COST over the product's process steps; 3 hours at
                // 20 plus 1 hour at 50 gives 110.
                cost.RGF = processlst.Sum(y => y.HOUR * y.HOUR_COST);//人工费用对应基础工艺路线表格


                // YF totals every delivery cost recorded for the row's batch code, while GLF and
                // SHF are set to zero.
                var deliverylst = _bllCost.GetMKM_DELIVERY_COST(cost.BATCH_CODE).Sum(y => y.DELIVERY_COST);
                cost.YF = deliverylst;
                cost.GLF = 0;
                cost.SHF = 0;

            }

            List<ALSAREL.Core.Model.Cost> lst = new List<ALSAREL.Core.Model.Cost>();
            // Every row is kept. Only the first row seen for each ORDER_ID gets DistinctFlag 1,
            // and later rows of that order keep the flag they were loaded with. For orders A, A,
            // B, the first A and the B are flagged.
            foreach (ALSAREL.Core.Model.Cost cost in costlist)
            {
                var q = lst.Where(y => y.ORDER_ID == cost.ORDER_ID && y.DistinctFlag == 1).FirstOrDefault(); //预处理查出来的数据
                if (q != null)
                {
                    lst.Add(cost);
                }
                else
                {
                    cost.DistinctFlag = 1;
                    lst.Add(cost);
                }
            }

            gpnlRecentOrder.GetStore().DataSource = lst;
            gpnlRecentOrder.GetStore().DataBind();
        }
        /// <summary>
        /// Finds the workflow record for the orderId sent in ExtraParams. If one exists, its
        /// instance id is embedded in a ViewProcess script call; otherwise an alert is shown.
        /// </summary>
        protected void XX(object sender, DirectEventArgs e)
        {
            string commandName = e.ExtraParams["commandName"];
            string orderId = e.ExtraParams["orderId"];

            WFREFER wFREFER = _bllOrderDesignProcess.GetProcess(orderId);
            //流程定义标识
            if (wFREFER != null)
            {
                string wfsindex = wFREFER.PROCESSINSTANCEID.ToString();
                X.AddScript("ViewProcess('" + wfsindex + "');");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>没查询到该流程！</font>");
            }
        }
        /// <summary>
        /// Same flow as XX, but the record is looked up through _bllProduceNoticeProcess.
        /// </summary>
        protected void XX2(object sender, DirectEventArgs e)
        {
            string commandName = e.ExtraParams["commandName"];
            string orderId = e.ExtraParams["orderId"];

            WFREFER wFREFER = _bllProduceNoticeProcess.GetProcess(orderId);
            //流程定义标识
            if (wFREFER != null)
            {
                string wfsindex = wFREFER.PROCESSINSTANCEID.ToString();
                X.AddScript("ViewProcess('" + wfsindex + "');");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>没查询到该流程！</font>");
            }
        }
        /// <summary>
        /// Shows only bill lines that are both active and in stock, unlike the WLF sum, which
        /// ignores INSTOCK_FLAG. Each Amount is multiplied by MATERIAL_NUM, so 4 per unit with 10
        /// ordered shows 40, and lines with no parent are removed. A MATERIAL_NUM that is not a
        /// number makes double.Parse throw.
        /// </summary>
        [DirectMethod]
        public void ShowMaterial(string MATERIAL_ID, string MATERIAL_NUM, string P_ID)
        {
            var bllmaterialproduce = new bllMaterialProduce(MATERIAL_ID, true, P_ID);//传入产品编号、显示开关标志、显示有效产品
            var strore = this.Materialgpnl.GetStore();
            var lstq = bllmaterialproduce.MaterialBillList.Where(x => x.ACTIVE_FLAG == 1 && x.INSTOCK_FLAG == 1).ToList();
            lstq.ForEach(x =>
            {
                x.Amount = x.Amount * double.Parse(MATERIAL_NUM);
            });
            lstq.RemoveAll(x => string.IsNullOrEmpty(x.PARENT_MATERIAL_ID));

            strore.DataSource = lstq;
            strore.DataBind();
            this.MaterialWin.Show();
  
        }
        [DirectMethod]
        public void ShowProcess(string MATERIAL_ID, string MATERIAL_NUM, string P_ID)
        {
            var strore = this.Processgpnl.GetStore();
            var lstq =_bllCost.GetProcess(P_ID);
            strore.DataSource = lstq;
            strore.DataBind();
            this.ProcessWin.Show();

        }
        /// <summary>
        /// Lists the delivery records for one batch, the same records whose DELIVERY_COST values
        /// add up to YF in BindRecentOrder.
        /// </summary>
        [DirectMethod]
        public void ShowDelivery(string BATCH_CODE)
        {
            var strore = this.Deliverygpnl.GetStore();
            var lstq = _bllCost.GetMKM_DELIVERY_COST(BATCH_CODE);

  
            strore.DataSource = lstq;
            strore.DataBind();
            this.DeliveryWin.Show();

        }

        [DirectMethod]
        public void ShowPTM(string BATCH_CODE)
        {
   
        }

    }
}
