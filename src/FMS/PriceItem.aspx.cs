/*
 * Edits the price items of one material. On first load the material id is taken from the PID
 * request value into hdnMaterialId. The grid load and the save then read it from that field, so
 * both depend on it having been set. Saving deserializes hdnJson into an FMS_PRICE_ITEM and hands
 * it to bllCostCalculate together with the user id and the material id.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;

namespace ALSAREL.Site.FMS
{
    public partial class PriceItem : PageBase
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The id is set only on the first request; the hidden field carries it through
                // later postbacks and direct events.
                hdnMaterialId.Text = Request["PID"];
            }
        }

        #region 读取材料列表
        protected void LoadMaterialItem(object sender, StoreReadDataEventArgs e)
        {
            bllCostCalculate bllCC = new bllCostCalculate();
            System.Data.DataTable dt = bllCC.GetItemListByMaterialId(hdnMaterialId.Text);
            gpnlMaterialItem.GetStore().DataSource = dt;
            gpnlMaterialItem.GetStore().DataBind();
        }
        #endregion

        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            // hdnJson must hold one FMS_PRICE_ITEM object filled in by the client before the
            // button posts.
            FMS_PRICE_ITEM JSON = Ext.Net.JSON.Deserialize<FMS_PRICE_ITEM>(hdnJson.Text);
            bllCostCalculate bllCC = new bllCostCalculate();
            int rst = bllCC.SaveMaterialItem(JSON, new LoginUserInfo().UserID,hdnMaterialId.Text);
            // Only -1 is failure; on success the grid is reloaded so it shows the saved item.
            if (rst != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                gpnlMaterialItem.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }           
        }
    }
}
