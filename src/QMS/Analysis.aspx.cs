/*
 * Lists all analyses in a grid, deletes selected ones, and builds on demand a small read-only grid
 * of the items belonging to one analysis. On the first request the grid is filled and the menu ID
 * of the AnalysisEdit sub-page is stored for client script. Deletion removes each analysis's
 * relations before the analysis itself, then reloads the store. GetGrid is static, so it uses its
 * own bllAnalysis and touches no page controls; it returns a component configuration that the
 * client renders.
 */
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.QMS;
using ALSAREL.Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Site;
using System.Data;

namespace ALSAREL.Site.QMS
{
    public class Analysis : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.Hidden hidAnalysisNewPageID;
        protected ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected Ext.Net.GridPanel gpnlAnalysis;
        protected Ext.Net.Store sreAnalysis;

        private bllAnalysis _bllAnalysis = new bllAnalysis();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                this.BindData();
                //菜单ID
                if (Request["ID"] != null)
                {
                    bllMenu _bll = new bllMenu();
                    // Reads the first cell of the first row, so GetSubPageMenuID must return a row
                    // for this menu ID.
                    this.hidAnalysisNewPageID.Text = _bll.GetSubPageMenuID(Request["ID"].ToString(), "~/QMS/AnalysisEdit.aspx").Rows[0][0].ToString();
                }
            }
        }
        protected void InitAnalysis(object sender, StoreReadDataEventArgs e)
        {
            this.BindData();
        }
        private void BindData()
        {
            Ext.Net.Store store = this.gpnlAnalysis.GetStore();
            store.DataSource = this._bllAnalysis.GetAllAnalysis();
            store.DataBind();
        }
        [DirectMethod]
        public void DeleteAnalysis(string values)
        {
            List<Dictionary<string, string>> lis = JSON.Deserialize<List<Dictionary<string, string>>>(values);
            if (lis.Count() == 0)
            {
                // An empty selection returns quietly, with no message and no reload.
                return;
            }
            else
            {
                foreach (var Dictionary in lis)
                {
                    string P_ID = Dictionary["P_ID"];
                    // Each selected row issues two separate calls for the same P_ID: relations
                    // first, then the analysis itself.
                    _bllAnalysis.DelRelationByAnalysisPId(P_ID);
                    _bllAnalysis.DelAnalysisByAnalysisPId(P_ID);
                }
                this.sreAnalysis.Reload();
            }
        }
        /// <summary>
        /// 获取双击数据
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        [DirectMethod]
        public static string GetGrid(Dictionary<string, string> parameters)
        {
            // The client passes the analysis ID under the key id; a missing key throws
            // KeyNotFoundException.
            string ANALYSIS_ID = parameters["id"];
            var modelItem1 = new List<object>();
            bllAnalysis _bllAnalysis = new bllAnalysis();
            DataTable dt = _bllAnalysis.GetAnalysisItemByAnalysisId(ANALYSIS_ID);
            foreach (DataRow dr in dt.Rows)
            {
                // Each DataRow becomes an anonymous object with string values, which the store
                // serialises as its records.
                modelItem1.Add(new
                {
                    P_ID = dr["P_ID"].ToString(),
                    ITEM_ID = dr["ITEM_ID"].ToString(),
                    ITEM_NAME = dr["ITEM_NAME"].ToString(),
                    TYPE = dr["TYPE"].ToString(),
                    UNIT = dr["UNIT"].ToString(),
                    REMARK = dr["REMARK"].ToString()
                });
            }
            GridPanel grid = new GridPanel
            {
                ForceFit = true,
                EnableColumnHide = false,
                Height = System.Web.UI.WebControls.Unit.Pixel(200),
            };
            grid.Store.Add(new Store()
            {
                Model =
                {
                    new Model()
                    {
                        // P_ID serves as the record ID, so it is sent in the data without being
                        // listed among the fields.
                        IDProperty = "P_ID",
                        Fields ={
                        new ModelField("ITEM_ID", ModelFieldType.String),
                        new ModelField("ITEM_NAME", ModelFieldType.String),
                        new ModelField("TYPE", ModelFieldType.String),
                        new ModelField("UNIT", ModelFieldType.String),
                        new ModelField("REMARK", ModelFieldType.String)
                         }
                    }
                },
                DataSource = modelItem1
            });
            //列表添加编号列
            grid.ColumnModel.Columns.Add(new RowNumbererColumn { Width = 40 });
            grid.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "分析项ID", DataIndex = "ITEM_ID", Width = 150});
            grid.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "分析项名称", DataIndex = "ITEM_NAME", Width = 150 });
            grid.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "类型", DataIndex = "TYPE", Width = 150 });
            grid.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "单位", DataIndex = "UNIT", Width = 150 });
            grid.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "备注", DataIndex = "REMARK", Width = 150 });
            grid.View.Add(new GridView{ LoadingText = "加载中..."});
            // ToConfig turns the grid, with its store and columns, into a configuration string
            // that is returned to the client instead of being rendered on this page.
            return ComponentLoader.ToConfig(grid);
        }
    }
}
