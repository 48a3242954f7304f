/*
 * Manages inventory correction records for the logged-in user. The user id is written to hdnUserId
 * on the first load, and every later handler scopes its bllInventory calls by that hidden value.
 * Saving takes the correction as JSON from hdnJson and passes along the list of warehouses the
 * user keeps. Submit and Delete act on a single record chosen by P_ID.
 */
using System;
using System.Web;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.WMS;
using System.Data;
using System.Security;
using ALSAREL.Component.Tools;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.WMS
{
    public class InventoryCorrection : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager MainResourceMgr;
        protected Ext.Net.Hidden hdnJson;
        protected Ext.Net.Hidden hdnUserId;
        protected ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected Ext.Net.GridPanel gpnlCorrection;
        protected Ext.Net.Store sreCorrection;
        protected Ext.Net.Model mdlCorrection;
        protected Ext.Net.ImageCommandColumn ImageCommandColumn1;
        protected Ext.Net.FormPanel fplDetail;
        protected Ext.Net.Hidden hdnPID;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // Set only on non-Ajax loads. The Ajax handlers read it back from the hidden
                // field.
                hdnUserId.Text = new PageBase.LoginUserInfo().UserID;

                // Called directly with null arguments to fill the grid on first load. Later
                // reloads arrive through the store's read event.
                LoadCorrection(null, null);
            }
        }

        /// <summary>
        /// 盘点更正查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void LoadCorrection(object sender, StoreReadDataEventArgs e)
        {
            bllInventory _bllInventory = new bllInventory();
            System.Data.DataTable dt = _bllInventory.GetInventoryCorrection(hdnUserId.Text);
            Store store = gpnlCorrection.GetStore();
            store.DataSource = dt;
            store.DataBind();

        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            //获取当前人有绩的仓库
            bllInventory _bllInventory = new bllInventory();
            // Getkgy returns the warehouses the user keeps, and their Warehouse_id values are
            // turned into a quoted, parenthesised list.
            System.Data.DataTable dt = _bllInventory.Getkgy(hdnUserId.Text);
            string where1 = "(";
            foreach (DataRow dr in dt.Rows)
            {
                // Each id is quoted, with embedded single quotes doubled. For example, ids A1 and
                // B'2 give ('A1','B''2').
                where1 = where1 + "'" + dr["Warehouse_id"].ToString().Replace("'", "''") + "',";
            }

            // This drops the trailing comma. With no rows the string would be just ")", but the
            // count check below returns before it is used.
            where1 = where1.Substring(0, where1.Length - 1) + ")";
            if (dt.Rows.Count == 0)
            {
                X.Msg.Alert("提示", "您不是库管员，不能生成盘点记录！").Show();
                return;
            }
            else
            {
                where1 = "";
                where1 = "(";
                foreach (DataRow dr in dt.Rows)
                {
                    where1 = where1 + "'" + dr["Warehouse_id"].ToString().Replace("'", "''") + "',";
                }

                where1 = where1.Substring(0, where1.Length - 1) + ")";
            }

            WMS_INVENTORY_CORRECTION wms = JSON.Deserialize<WMS_INVENTORY_CORRECTION>(hdnJson.Text);
            // Only -1 counts as failure. Any other return value, including 0, takes the success
            // path.
            int result = _bllInventory.SaveInventoryCorrection(wms, hdnUserId.Text, hdnPID.Text, where1);
            if (result != (-1))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功",  "<font color='green'>保存成功！</font>");
                fplDetail.Hide();
                // Hiding and resetting the form after a successful save means the next edit starts
                // blank.
                fplDetail.Reset(false);
                //重载grid
                this.gpnlCorrection.GetStore().Reload();

            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");

            }

        }



        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="P_ID"></param>
        [DirectMethod]
        public void Submit(String P_ID)
        {

            bllInventory _bll = new bllInventory();

            // Submission counts as successful only when at least one row was updated.
            int result = _bll.updateisSubmit(P_ID);
            if (result > 0)
            {
                X.Msg.Alert("提示", "提交成功！").Show(); ;

            }
            else
            {
                X.Msg.Alert("提示", "提交失败！").Show();
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="P_ID"></param>
        [DirectMethod]
        public void Delete(String P_ID)
        {
            bllInventory _bllInventory =new bllInventory();
            // delete reports success as a bool, and the message shown depends only on that value.
            if (_bllInventory.delete(P_ID))
            {
                X.Msg.Alert("提示", "删除成功！").Show();

            }
            else
            {
                X.Msg.Alert("提示", "删除失败！").Show();
            }

        }
    }
}
