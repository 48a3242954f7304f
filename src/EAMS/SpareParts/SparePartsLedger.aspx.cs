/*
 * Backs the spare-part ledger page. On a first, non-Ajax load with an ID it resolves the edit
 * sub-page menu ID and fills the device classification tree. The grid's read handler lists parts
 * for the device in hdnDeviceID, or all parts. A direct method deletes the selected rows and
 * reloads the grid store.
 */
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using Ext.Net;
using System;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.SpareParts
{
    public partial class SparePartsLedger : PageBase
    {
        #region Page事件

        private bllSparePart _bllSparePart = new bllSparePart();
        /// <summary>
        /// Taken from LoginUserInfo when the page object is built, so each request gets its own
        /// value.
        /// </summary>
        private string currentUser = new LoginUserInfo().UserID;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Ext.Net.X.IsAjaxRequest)
            {
                // Both the sub-page lookup and the tree need an ID in the request; without one,
                // both stay unfilled.
                if (Request["ID"] != null)
                {
                    bllMenu _bll = new bllMenu();
                    var cTable = _bll.GetSubPageMenuID(Request["ID"].ToString(), "~/EAMS/SpareParts/SparePartEdit.aspx");
                    hdnSubPage.Text = cTable.Rows.Count > 0 ? cTable.Rows[0][0].ToString() : ""; //获取子菜单ID,负责控制按钮加载

                    InitDeviceClassification();  // 加载设备分类
                }
            }
        }

        #endregion

        #region 加载数据

        // 初始化设备分类树  
        private void InitDeviceClassification()
        {
            var bll = new bllDeviceClassification();
            bll.InitClassifiedDeviceTree(tpnlDeviceClassification.Root, currentUser);
        }

        /// <summary>
        /// 加载列表
        /// </summary>        
        protected void BindData(object sender, StoreReadDataEventArgs e)
        {
            // An empty hdnDeviceID also falls back to the full list, so no tree selection shows
            // every part.
            gpnlSparePart.GetStore().DataSource = !hdnDeviceID.Text.Equals("100000") && !String.IsNullOrEmpty(hdnDeviceID.Text) //100000是设备根节点ID
                ? _bllSparePart.GetListByDeviceID(hdnDeviceID.Text) : _bllSparePart.GetList();
            gpnlSparePart.GetStore().DataBind();
        }
        #endregion

        #region 新增/编辑成功,刷新页面

        /// <summary>
        ///删除
        /// </summary>
        [DirectMethod()]
        public void Delete()
        {
            var rowSelectModel = gpnlSparePart.SelectionModel.Primary as RowSelectionModel;
            // Each row's RecordID is used as the attachment ID and deleted by its own call; the
            // store reloads once, after the loop.
            foreach (SelectedRow row in rowSelectModel.SelectedRows)
            {
                EAM_ATTACHMENT_INFO model = new EAM_ATTACHMENT_INFO() { ATTACHMENT_ID = row.RecordID };
                _bllSparePart.Delete(model);
            }
            gpnlSparePart.GetStore().Reload();
        }
        #endregion
      
    }
}
