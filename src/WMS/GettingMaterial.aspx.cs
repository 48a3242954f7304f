/*
 * Shows two material request lists, each filtered by its own creation-date range, and lets a
 * request be marked complete. On a full page load both ranges default to the last 20 days.
 * loadData and loadData2 build a SQL condition string from their date fields, and loadData also
 * adds the material type. They bind the result of getApplyList or getApplyList2 to their own
 * stores. The client calls setComplete with a request's guid.
 */
using ALSAREL.Core.Bussiness.WMS;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Web;
using ALSAREL.Site.WMS;

namespace ALSAREL.Site.WMS
{
    public partial class GettingMaterial : PageBase
    {
        bllApplyMaterial _bllApplyMaterial = new bllApplyMaterial();

        /// <summary>
        /// 页面加到时执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // This is skipped on Ajax calls, so reloading a store does not reset dates the user
            // has changed.
            if (!Ext.Net.X.IsAjaxRequest)
            {

                this.startDt1.Text = DateTime.Now.AddDays(-20).ToString("yyyy-MM-dd");
                this.endDt1.Text = DateTime.Now.ToString("yyyy-MM-dd");

                this.startDt2.Text = DateTime.Now.AddDays(-20).ToString("yyyy-MM-dd");
                this.endDt2.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// 获取领料申请的列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void loadData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            string where = "";

            // A bound is added only when the field text is not 0001-01-01. Both sides are compared
            // as yyyy-MM-dd text (SQL Server style 23), so an end date of today still includes
            // records created late today.
            if (this.startDt1.Text != "0001-01-01")
            {
                where += " and convert(varchar(100),a.create_time, 23)>= '" +
                    DateTime.Parse(this.startDt1.Text).ToString("yyyy-MM-dd") + "' ";
            }
            if (this.endDt1.Text != "0001-01-01")
            {
                where += " and convert(varchar(100),a.create_time, 23)<= '" +
                    DateTime.Parse(this.endDt1.Text).ToString("yyyy-MM-dd") + "' ";
            }
            if(this.cbxMaterialType.SelectedItem.Value!="")
            {
                // Single quotes are doubled so that the value stays inside one SQL string literal.
                string materialType = (this.cbxMaterialType.SelectedItem.Value ?? "").Replace("'", "''");
                where += " and bm.MATERIAL_TYPE ='" + materialType + "' ";
            }
            this.store.DataSource = _bllApplyMaterial.getApplyList(where);
            this.store.DataBind();
        }

        public void loadData2(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            string where = "";

            if (this.startDt2.Text != "0001-01-01")
            {
                where += " and convert(varchar(100),a.create_time, 23)>= '" +
                    DateTime.Parse(this.startDt2.Text).ToString("yyyy-MM-dd") + "' ";
            }
            if (this.endDt2.Text != "0001-01-01")
            {
                where += " and convert(varchar(100),a.create_time, 23)<= '" +
                    DateTime.Parse(this.endDt2.Text).ToString("yyyy-MM-dd") + "' ";
            }
            
            // This uses the same date clauses as loadData, but with no material type filter.
            this.store2.DataSource = _bllApplyMaterial.getApplyList2(where);
            this.store2.DataBind();
        }

        /// <summary>
        /// 设置完成状态
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        [Ext.Net.DirectMethod]
        public int setComplete(string guid)
        {
            // The BLL's integer result is returned unchanged to the client-side caller.
            return _bllApplyMaterial.setComplete(guid);
        }
    }
}
