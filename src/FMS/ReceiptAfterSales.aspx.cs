/*
 * Records received money against sales orders. The order grid uses GetNeedReceiptOrderList with
 * the first argument set to 2, which is the only difference from ReceiptManagement. A second grid
 * shows the money records for the order in hdnOrder. SaveMoney and RemoveMoney are direct methods
 * that read hdnOrder and hdnMoney, so the client must fill those fields before calling them. Saved
 * records carry PAY_TYPE 1.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;

namespace ALSAREL.Site.FMS
{
    public partial class ReceiptAfterSales : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // This runs on first load only. The range starts on the 1st of the month six
                // months back and ends today.
                dfStart.Text = DateTime.Now.AddMonths(-6).ToString("yyyy-MM-01");
                dfEnd.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        #region 读取销售单列表
        protected void LoadReceiptList(object sender, StoreReadDataEventArgs e)
        {
            bllInvoice bllIv = new bllInvoice();
            // The category string is fixed at 2, and the field texts are passed without parsing.
            System.Data.DataTable dt = bllIv.GetNeedReceiptOrderList("2", dfStart.Text, dfEnd.Text);
            gpnlReceiptList.GetStore().DataSource = dt;
            gpnlReceiptList.GetStore().DataBind();
        }
        #endregion

        #region 读取收款记录
        protected void LoadMoney(object sender, StoreReadDataEventArgs e)
        {
            bllInvoice bllIv = new bllInvoice();
            // The records are looked up by the order id the client placed in hdnOrder.
            System.Data.DataTable dt = bllIv.GetReceiptMoneyByOrder(hdnOrder.Text);
            gpnlMoney.GetStore().DataSource = dt;
            gpnlMoney.GetStore().DataBind();
        }
        #endregion

        #region 保存收款数据
        [DirectMethod]
        public bool SaveMoney(string PID, JsonObject values)
        {
            bllInvoice bll = new bllInvoice();
            Core.Model.FMS_RECEIPT info = new Core.Model.FMS_RECEIPT();
            // DateTime.Parse and decimal.Parse use the server culture and throw if PAY_DATE or
            // AMOUNT is missing or malformed.
            info.PAY_DATE = DateTime.Parse(values["PAY_DATE"].ToString());
            info.REMARK = values["REMARK"].ToString();
            info.AMOUNT = decimal.Parse(values["AMOUNT"].ToString());
            // The total comes from hdnMoney, not from values, and parsing throws if that field is
            // empty.
            info.SUM_AMOUNT = decimal.Parse(hdnMoney.Text);
            info.PAY_TYPE = 1;
            info.P_ID = PID;
            info.ORDER_ID = hdnOrder.Text;
            info.CREATE_USER = new LoginUserInfo().UserID;
            info.CREATE_DATE = DateTime.Now;
            int rst = bll.SaveMoney(info);
            // Only -1 returns false; every other result, including 0, counts as saved.
            return (rst.Equals(-1) ? false : true);
        }
        #endregion

        #region 移除收款
        [DirectMethod]
        public void RemoveMoney(string PID)
        {
            bllInvoice bll = new bllInvoice();
            Core.Model.FMS_RECEIPT info = new Core.Model.FMS_RECEIPT();
            info.P_ID = PID;
            int rst = bll.RemoveMoney(info);

            // Only -1 is failure; on success the money grid is reloaded so the removed record
            // disappears.
            if (rst != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>移除成功！</font>");
                gpnlMoney.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='green'>移除失败！</font>");
            }
        }
        #endregion
    }
}
