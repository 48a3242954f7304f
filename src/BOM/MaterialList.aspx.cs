/*
 * Serves a material list page that pairs a sort tree with a paged grid of materials. The first
 * full page load builds the tree. The selected sort node's value, held in the hidden currentSort
 * field, then drives which query fills the grid in InitStore and which rows go to the Excel
 * export. Direct methods let the client delete selected rows, rebuild the tree from a name filter,
 * and rebind the grid from three search values.
 */
namespace ALSAREL.Site.BOM
{
    using System;
    using System.Data;
    using System.Collections.Generic;
    using System.Linq;
    using Ext.Net;
    using ALSAREL.Core.Bussiness;
    using ALSAREL.Core.Model;
    using ALSAREL.Core.Bussiness.BOM;
    using ALSAREL.Component.Tools.DotNetExcel;
    using ALSAREL.Component.Tools.DotNetUI;

    public partial class MaterialList : PageBase
	{
        #region bll
        /// <summary>
        /// Shared by the load, export, delete and tree handlers for the page's lifetime.
        /// </summary>
        bllMaterial _bllMaterial = new bllMaterial();
        bllMaterialList _bllMaterialList = new bllMaterialList();
        #endregion        
        #region Page初始化
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only full page loads build the tree; Ajax calls skip this, so the client-side tree
            // is not rebuilt on every event.
            if (!X.IsAjaxRequest)
            {      
                _bllMaterialList.InitTree(this.treePanelMaterialSort.Root);
            }          
        }
     
        #endregion
        #region 绑定数据
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            var s = List0fMaterial.GetStore();            
            // An empty currentSort value means no node is chosen, so the unsorted query is used.
            if(string.IsNullOrEmpty(currentSort.Text))
                s.DataSource = _bllMaterial.GetMaterialBySort_1();
            else
                s.DataSource = _bllMaterial.GetMaterialBySort(currentSort.Text);
            s.DataBind();
        }
        
        #endregion
        #region 【事件】
        /// <summary>
        /// Handles the store's paged read. Header filter values and the three toolbar boxes become
        /// criteria, and the page size, offset and total row count go back to the grid's pager.
        /// </summary>
        protected void InitStore(object sender,StoreReadDataEventArgs e)
        {
            //获取FilterHeaderCondition
            FilterHeaderConditions fhc = new FilterHeaderConditions(e.Parameters["filterheader"]);

            //过滤筛选框
           var itemsdic = fhc.Conditions.ToDictionary(x => x.DataIndex, x => x.Value<string>());

            //顶部查询条件
            string query = "";
            if (!string.IsNullOrEmpty(tfp0.Text)) //物料编号
            {                
                // Each criterion starts with " and " so criteria can be chained. Single quotes are
                // doubled to keep the text inside the literal, e.g. O'Ring becomes O''Ring.
                query = query + " and  a.MATERIAL_CODE like'%" + tfp0.Text.Replace("'", "''") + "%' ";               
            }
            if (!string.IsNullOrEmpty(tfp1.Text)) //物料ID
            {
                query = query + " and  a.MATERIAL_ID = '" + tfp1.Text.Replace("'", "''") + "' ";             
            }
            if (!string.IsNullOrEmpty(tfp2.Text)) //物料名称
            {
                query = query + " and  a.MATERIAL_NAME like'%" + tfp2.Text.Replace("'", "''") + "%' ";              
            }
            // Carries the header filters keyed by column, with the page size and offset given by
            // the grid.
            GpnlModel mm = new GpnlModel() { FILTERS = itemsdic, LIMIT = e.Limit, START = e.Start };

            int totalcount = 0;
            var bllMaterial = new ALSAREL.Core.Bussiness.bllMaterial();
            var s = List0fMaterial.GetStore();
            // Both an empty sort and 100000 take the unsorted query; any other value is passed on
            // as the sort.
            if (string.IsNullOrEmpty(currentSort.Text) || currentSort.Text == "100000")   //如果点选了100000根目录，查询的是未分类的
            {
                s.DataSource = bllMaterial.GetMaterialBySort_1N(query,mm, ref totalcount);
            }                
            else
            {
               s.DataSource = bllMaterial.GetMaterialBySortN(query,currentSort.Text, mm,ref totalcount,"");
            }
            // totalcount is filled through ref by the query above and tells the pager how many
            // rows exist beyond this page.
            e.Total = totalcount;
            s.DataBind();
          
        }

        protected void Device_SubmitData(object sender, StoreSubmitDataEventArgs e)
        {
            try
            {
                //导出的名字
                string pathFileName = "物料信息" + DateTime.Now.ToString("yyyy-MM-dd");
                DataTable dataTable = new DataTable();

                // The export ignores the toolbar text, header filters and paging, and writes every
                // row of the chosen sort.
                if (string.IsNullOrEmpty(currentSort.Text) || currentSort.Text == "100000")
                dataTable = _bllMaterial.GetMaterialBySort_1();
                
                else
                dataTable = _bllMaterial.GetMaterialBySort_2(currentSort.Text);

                ExcelHelper.ExportServerData(List0fMaterial, dataTable, pathFileName);
            }
            catch (Exception ex)
            {
                // Any failure, including one inside the Excel helper, is shown to the user with
                // the exception text.
                X.Msg.Alert("提示", "导出失败," + ex).Show();
            }
        }
        #endregion
        #region 【按钮】【删除】

        [DirectMethod]
        public void Delete(string Values)
        {
            // Values is a JSON array of row objects, and each object must have a MATERIAL_ID key.
            var list = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (list.Count() == 0)
            {
                return;
            }
            foreach (var item in list)
            {                
                // Rows are deleted one call at a time, so an exception part way leaves the earlier
                // rows already deleted.
                _bllMaterial.DeleteMaterial(item["MATERIAL_ID"]);
            }
            ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "删除成功");
            //重新加载Store
            this.List0fMaterial.GetStore().Reload();

        }
        #endregion
        #region 刷新树
        ///<summary>
        ///刷新树
        ///</summary>
        [DirectMethod]
        public String RefreshProduce()
        {
            // Rebuilds the tree's nodes filtered by the tfdDEVName text and sends them back as
            // JSON for the client to render.
            NodeCollection s = _bllMaterial.InitDevProcessTree(this.treePanelMaterialSort.Root, this.tfdDEVName.Text);
            return s.ToJson();
        }

        [DirectMethod]
        public void Query_mater(string No, string id, string name)
        {
            var bllMaterial = new ALSAREL.Core.Bussiness.bllMaterial();
            var s = List0fMaterial.GetStore();            
                       
            s.DataSource = bllMaterial.GetMaterial(No, id, name);

            s.DataBind();
            s.Reload();
            
        }

        #endregion
    }
}
