/*
 * On the first full page load, the page loads all BOM versions into the grid store and selects the
 * first row. It stores that row's bomver_id in hdnBomVersionID, builds the material tree for it
 * and reloads the detail grid store. The client can also call InitMaterialTreeByBomId, which reads
 * the version ID from the hidden field, so that field must be set first.
 */
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Ext.Net;
using ALSAREL.Core.Bussiness.BOM;

namespace ALSAREL.Site.BOM
{
    public partial class MaterialBomView : PageBase
    {
        #region ...VarableDeclare

        private readonly bllBom _bllBom = new bllBom();

        #endregion ...VarableDeclare

        #region ...BaseEvents

        protected void Page_Load(object sender, EventArgs e)
        {
            // This binding and first-row selection run only on the initial request; postbacks and
            // Ext.Net Ajax calls skip them.
            if (!IsPostBack && !X.IsAjaxRequest)
            {
                hdnType.Text = "1";
                sreBom_ReadData();
            }
        }

        #endregion ...BaseEvents

        #region "sreBom_ReadData" 父窗体grid表数据绑定相关方法

        protected void sreBom_ReadData()
        {
            bllBom bllBom = new bllBom();
            DataTable dt = new DataTable();
            dt = bllBom.GetBomVersion();
            sreBom.DataSource = dt;
            sreBom.DataBind();

            // If there are no versions, no row is selected, the hidden version ID stays unset, and
            // neither the tree nor the detail store is loaded.
            if (dt.Rows.Count > 0)
            {
                RowSelectionModel r = gpnlBom.GetSelectionModel() as RowSelectionModel;
                r.SelectedRows.Add(new SelectedRow(0));
                hdnBomVersionID.Text = dt.Rows[0]["bomver_id"].ToString();     //散件/成品ID

                InitMaterialTreeByBomId();
                gpnlBomDetail.GetStore().Reload();
            }
        }

        [DirectMethod]
        public string InitMaterialTreeByBomId()
        {
            // The tree is built from the version ID in the hidden field, with null as the first
            // argument, and is serialized to JSON for the client tree.
            NodeCollection nodeCollection = _bllBom.InitMaterialTreeByBomId(null, hdnBomVersionID.Text);
            return nodeCollection.ToJson();
        }

        #endregion "sreBom_ReadData" 父窗体grid表数据绑定相关方法

        #region "sreChild_ReadData" 子窗体grid表数据绑定相关方法

        protected void sreBomDetail_ReadData(object sender, StoreReadDataEventArgs e)
        {
        }

        protected void sreBomDetail_SubmitData(object sender, StoreSubmitDataEventArgs e)
        {
        }

        #endregion "sreChild_ReadData" 子窗体grid表数据绑定相关方法
    }
}
