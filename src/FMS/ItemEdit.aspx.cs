/*
 * Lets the user edit the calculation parameters of one item, identified by the PID request value.
 * The first request stores PID in hdnItemId. LoadItemPara fills the grid with that item's
 * parameter rows. btnSave_Click reads the edited record as JSON from hdnJson, saves it under that
 * item id and the current user, and then reloads the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness.FMS;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetUI;
using Ext.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data;

namespace ALSAREL.Site.FMS
{
    public partial class ItemEdit : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // PID is copied only on the first request; later handlers read the id back from
            // hdnItemId.
            if (!Page.IsPostBack)
            {
                hdnItemId.Text = Request["PID"];
            }
        }

        protected void LoadItemPara(object sender,StoreReadDataEventArgs e)
        {
            bllCostCalculate bllIm = new bllCostCalculate();
            DataTable dtb = new DataTable();
            dtb = bllIm.GetParaListByItemId(hdnItemId.Text);
            Store store = this.gpnlItemPara.GetStore();
            store.DataSource = dtb;
            store.DataBind();
        }

        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            FMS_PARA itemPara = JSON.Deserialize<FMS_PARA>(this.hdnJson.Text);
            bllCostCalculate bllIm = new bllCostCalculate();
            // SaveItemPara returning -1 counts as failure; any other result counts as success.
            if (bllIm.SaveItemPara(itemPara, new LoginUserInfo().UserID, hdnItemId.Text) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                this.gpnlItemPara.GetStore().Reload();    //刷新
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
    }
}
