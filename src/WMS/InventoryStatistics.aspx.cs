/*
 * Shows material inventory filtered by a material classification. The first load builds the
 * classification tree under the tree panel's root and binds the grid. Each store read runs
 * GetMaterialInventory with the classification held in hdnClassification and reshapes every row
 * into a positional array. GenerateInventoryTrend produces a list of 30 random values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness.WMS;
using Ext.Net;
using ALSAREL.Component.Data;

namespace ALSAREL.Site.WMS
{
    public class InventoryStatistics : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager MainResourceMgr;
        protected Ext.Net.Hidden hdnClassification;
        protected Ext.Net.TreePanel tpnlClassification;
        protected Ext.Net.GridPanel gpnlInventory;
        protected Ext.Net.Store sreInventory;
        protected Ext.Net.Model mdlInventory;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
               


                InitClassification();
                LoadInventory(null, null);
            }
        }

        /// <summary>
        /// 初始化物料分类树
        /// </summary>
        private void InitClassification()
        {
            bllInventory _bllInventory = new bllInventory();
            // Nodes are added under the panel's existing Root node, so the tree is built on the
            // server once per full page load.
            _bllInventory.InitMaterialClassificationTree(tpnlClassification.Root);
        }

        /// <summary>
        /// 物料仓位查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void LoadInventory(object sender, StoreReadDataEventArgs e)
        {
            bllInventory _bllInventory = new bllInventory();
            // The grid shows only the classification currently held in hdnClassification, so
            // changing that value and reloading the store changes the filter.
            DataTable dt = _bllInventory.GetMaterialInventory(hdnClassification.Text);

            // Each row becomes an object array in a fixed column order. The values match the
            // store's fields by position, so the field list and this order must change together.
            List<object> items = new List<object>();
            // An empty table leaves the list empty, and the grid shows no rows.
            if (dt.Rows.Count > 0)
            {
                for (int office = 0; office < dt.Rows.Count; office++)
                {
                    // Text columns go through ToString, so DBNull becomes an empty string.
                    // DISTRIBUTE_NUM through PRICE_NUM are passed as raw values and keep their
                    // numeric type.
                    items.Add(new object[]{
                        dt.Rows[office]["MATERIAL_LENGTH"].ToString(),
                        dt.Rows[office]["MATERIAL_ID"].ToString(),//物料编码
                        dt.Rows[office]["MATERIAL_NAME"].ToString(),//物料名称
                        dt.Rows[office]["PARENT_MATERIAL_ID"].ToString(),//上级物料ID
                        dt.Rows[office]["MATERIAL_DSCR"].ToString(),//物料描述
                        dt.Rows[office]["MATERIAL_SORT"].ToString(),//物料分类
                        dt.Rows[office]["MATERIAL_SORT_DSCR"].ToString(),
                        dt.Rows[office]["MATERIAL_RESOURCE"].ToString(),//物料来源
                        dt.Rows[office]["MATERIAL_RESOURCE_DSCR"].ToString(),
                        dt.Rows[office]["MATERIAL_TYPE"].ToString(),//物料类别
                        dt.Rows[office]["MATERIAL_TYPE_DSCR"].ToString(),
                        dt.Rows[office]["MATERIAL_STATUS"].ToString(),//物料状态
                        dt.Rows[office]["MATERIAL_STATUS_DSCR"].ToString(),
                        dt.Rows[office]["UNIT"].ToString(),//单位代码
                        dt.Rows[office]["UNIT_NAME"].ToString(),//单位描述
                        dt.Rows[office]["DISTRIBUTE_NUM"],//调拨库存
                        dt.Rows[office]["PURCHASE_NUM"],//采购库存
                        dt.Rows[office]["INVENTORY_NUM"],//库存总数
                        dt.Rows[office]["PRICE_NUM"],//库存总价
                        dt.Rows[office]["AREA_CODE"].ToString(),//库区
                        dt.Rows[office]["SHELF_CODE"].ToString(),//库架
                       dt.Rows[office]["TEXTURE_DSCR"].ToString(),//材质
                        dt.Rows[office]["SPEC_DSCR"].ToString()
                    });
                }

            }


            Store store = gpnlInventory.GetStore();
            store.DataSource = items;
            store.DataBind();

        }

        /// <summary>
        /// 库存趋势
        /// </summary>
        /// <returns></returns>
        private object GenerateInventoryTrend(Random _Random, string Material)
        {
            bllInventory _bllInventory = new bllInventory();

            List<double> trends = new List<double>();
            // Random.Next excludes its upper bound, so each of the 30 values is a whole number
            // from 10 to 19.
            for (int i = 0; i < 30; i++)
            {
                trends.Add(_Random.Next(10, 20));
            }

            return trends;







        }
    }
}
