/*
 * Drives a page where users pick a position from a tree and see, in two tabs, the material sorts
 * and processes allotted to it, and can remove allotments. On the first, non-Ajax load the tree is
 * filled and the menu ID of the AllotMaterialEdit sub-page is stored for client script. Both grid
 * stores reread their data from the node currently selected in the tree. The delete direct methods
 * act on the position ID held in hdnChosePostion and then reload the matching store so the grid
 * shows the change.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.QMS;
using ALSAREL.Site;
using System;
using Ext.Net;
using System.Collections.Generic;
using System.Linq;


namespace ALSAREL.Site.QMS
{
    /// <summary>
    /// 物料分配
    /// </summary>
    public class AllotMaterial : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.Hidden hdnJson;
        protected Ext.Net.Hidden hdnNewPageID;
        protected Ext.Net.Hidden hdnChosePostion;
        protected Ext.Net.TreePanel tpnlPosition;
        protected Ext.Net.TabPanel tpnlInfo;
        protected Ext.Net.GridPanel gpnlMaterial;
        protected Ext.Net.Button btnAddPlan;
        protected Ext.Net.Button btnDeletePlan;
        protected Ext.Net.Store sreMaterial;
        protected Ext.Net.GridView GridView;
        protected Ext.Net.GridPanel gpnlProcess;
        protected Ext.Net.Button Button1;
        protected Ext.Net.Button Button2;
        protected Ext.Net.Store sreProcess;
        protected Ext.Net.GridView GridView1;
        protected Ext.Net.GroupingSummary GroupingSummary1;

        /// <summary>
        /// Shared by the store read handlers and the delete methods; InitMaterialTree creates its
        /// own instance instead.
        /// </summary>
        private bllQuality _bllQuality = new bllQuality();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Ajax callbacks such as store reads and direct methods skip this block, so the tree
            // is built and the menu lookup runs only on the full page request.
            if (!X.IsAjaxRequest)
            {
                //初始化单位树
                this.InitMaterialTree();
                if (Request["ID"] != null)
                {
                    bllMenu _bll = new bllMenu();
                    // Takes the first cell of the first row, so the lookup must return at least
                    // one row for the ID from the query string; the result is kept in a hidden
                    // field for client script.
                    this.hdnNewPageID.Text = _bll.GetSubPageMenuID(Request["ID"].ToString(), "~/QMS/AllotMaterialEdit.aspx").Rows[0][0].ToString();
                }
            }
        }
        /// <summary>
        /// 树节点事件  加载工位物料
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void sreMaterial_ReadData(object sender, StoreReadDataEventArgs e)
        {
            
            // Stays empty when no node is selected, and GetMaterialByPosition is then called with
            // an empty position ID.
            string P_ID = "";

            if (tpnlPosition.SelectedNodes != null)
            {
                if (tpnlPosition.SelectedNodes.Count > 0)
                {
                    // Only the first selected node counts.
                    P_ID = tpnlPosition.SelectedNodes[0].Attributes["P_ID"].ToString();
                }
            }

            
            List<Core.Model.BOM_MATERIAL> _materialList = this._bllQuality.GetMaterialByPosition(P_ID);
            this.sreMaterial.DataSource = _materialList;
            this.sreMaterial.DataBind();
        }
        /// <summary>
        /// 初始化树
        /// </summary>
        public void InitMaterialTree()
        {
            bllQuality _bllQuality = new bllQuality();
            _bllQuality.InitTree(this.tpnlPosition.Root);
        }
        /// <summary>
        /// 删除已分配物料
        /// </summary>
        [DirectMethod]
        public void DeleteMaterialClick(String json)
        {
            List<Dictionary<string, string>> lis = JSON.Deserialize<List<Dictionary<string, string>>>(json);
            // An empty selection stops here with a notice, before any delete call.
            if (lis.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "请先选中数据");
                return;
            }
            bool flag = false;
            List<string> deleteList = new List<string>();
            foreach (var item in lis)
            {
                // Each selected row contributes its MATERIAL_SORT value; a row without that key
                // throws KeyNotFoundException.
                string sort_id = item["MATERIAL_SORT"];
                deleteList.Add(sort_id);
            }
            // All sorts are removed in one call for the position in hdnChosePostion, and the store
            // is reloaded only when that call reports success.
            flag = this._bllQuality.DeletePositionMaterialSort(deleteList, this.hdnChosePostion.Text);
            if (flag)
            {
                this.gpnlMaterial.GetStore().Reload();
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
            }
            else
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
        }
        /// <summary>
        /// 删除已分配工序
        /// </summary>
        [DirectMethod]
        public void DeleteProcessClick(String json)
        {
            List<Dictionary<string, string>> lis = JSON.Deserialize<List<Dictionary<string, string>>>(json);
            if (lis.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "请先选中数据");
                return;
            }
            bool flag = false;
            List<string> deleteProcessList = new List<string>();
            foreach (var item in lis)
            {
                // Rows are identified by PROCESS_ID, and the whole list goes to a single
                // DeletePositionProcess call for the chosen position.
                string process_id = item["PROCESS_ID"];
                deleteProcessList.Add(process_id);
            }
            flag = this._bllQuality.DeletePositionProcess(deleteProcessList, this.hdnChosePostion.Text);
            if (flag)
            {
                this.gpnlProcess.GetStore().Reload();
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>删除成功！</font>");
            }
            else
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
        }
        /// <summary>
        /// 工序加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void sreProcess_ReadData(object sender, StoreReadDataEventArgs e)
        {
            string P_ID = "";

            if (tpnlPosition.SelectedNodes != null)
            {
                if (tpnlPosition.SelectedNodes.Count > 0)
                {
                    // Same selection rule as sreMaterial_ReadData: the first selected node, or an
                    // empty ID when nothing is selected.
                    P_ID = tpnlPosition.SelectedNodes[0].Attributes["P_ID"].ToString();
                }
            }
            Ext.Net.Store store = this.gpnlProcess.GetStore();
            store.DataSource = this._bllQuality.GetProcessByPosition(P_ID);
            store.DataBind();
        }
    }
}
