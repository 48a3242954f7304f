/*
 * Manages issue records for materials. For a date range, the grid is filled from bllOutbound and
 * its title shows how many rows came back. A lookup fills stock, price and description for the
 * chosen material. The entry window's values reach the server as JSON in hdnJson for saving, and
 * the same hidden field carries the selected rows when deleting. After any successful change the
 * grid store reloads.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.WMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Data;

namespace ALSAREL.Site.WMS
{
    /// <summary>
    /// SpecialRecipients 的摘要说明。
    /// </summary>
    public partial class SpecialRecipients : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                this.dfStart.Text = DateTime.Now.ToString("yyyy-MM-01");
                this.dfEnd.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// 领用信息绑定
        /// </summary>
        protected void InfoBind(object sender, StoreReadDataEventArgs e)
        {
            // Both dates are reformatted to yyyy-MM-dd; text that does not parse throws before the
            // query runs.
            string startDate = DateTime.Parse(this.dfStart.Text).ToString("yyyy-MM-dd");
            string endDate = DateTime.Parse(this.dfEnd.Text).ToString("yyyy-MM-dd");

            bllOutbound bll = new bllOutbound();
            DataTable dt = bll.GetEquipReciptInfo(startDate, endDate);

            Store store = this.gpnlRecipient.GetStore();
            store.DataSource = dt;
            store.DataBind();

            // The title reports the loaded row count; for example, 12 rows give a heading ending
            // in 12 条.
            this.gpnlRecipient.Title = "部品领用记录共计 " + dt.Rows.Count.ToString() + " 条";
        }

        #region 输入编码 <根据编码加载 物料ID 及 库存数量>

        //点击 查询按钮
        protected void btnSearch_Click(object sender, DirectEventArgs e)
        {
            bllOutbound bll = new bllOutbound();
            DataTable dt = bll.GetMaterialInfoByMaterialId(this.txtEquip.Value);

            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    // The returned columns are ordered stock (0), price (1) and description (2).
                    // With no rows, all three fields keep their earlier values.
                    this.txtPrice.Text = dt.Rows[0][1].ToString();
                    this.txtStock.Text = dt.Rows[0][0].ToString();
                    this.txtEquipDscr.Text = dt.Rows[0][2].ToString();
                }
            }
        }

        #endregion

        #region 新增      修改

        //点击 保存按钮
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            bllOutbound bll = new bllOutbound();

            // The form values arrive serialized by the client; MATERIAL_ID is then overwritten
            // with the value of the material chooser control.
            WMS_RECIPIENT model = JSON.Deserialize<WMS_RECIPIENT>(hdnJson.Text);

            model.MATERIAL_ID = this.txtEquip.Value;

            // SaveRecipient reports failure with -1. Any other result counts as success, which
            // reloads the grid and closes the entry window.
            if (bll.SaveRecipient(model, new PageBase.LoginUserInfo().UserID) != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("成功", "<font color='green'>保存成功！</font>");
                this.gpnlRecipient.GetStore().Reload();
                this.winRecipient.Close();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("失败", "<font color='green'>保存失败！</font>");
            }
        }

        #endregion

        #region 删除

        [DirectMethod]
        public void Delete()
        {
            bllOutbound bll = new bllOutbound();

            string json = this.hdnJson.Value.ToString();
            // Here the hidden field holds a JSON list of selected rows, not the single record that
            // btnSave_Click reads from it.
            var item = JSON.Deserialize<System.Collections.Generic.List<WMS_RECIPIENT>>(json);
            // Success means at least one row was deleted; 0 or a negative count shows the failure
            // message.
            if (bll.DeleteRecipient(item) > 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>删除成功！</font>");
                this.gpnlRecipient.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
            }
        }

        #endregion
    }
}
