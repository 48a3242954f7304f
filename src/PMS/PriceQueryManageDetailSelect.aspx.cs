/*
 * This page lets a user pick material rows from a checkbox grid and add them as detail lines to
 * one price inquiry, whose id and description arrive on the query string. Page_Load copies those
 * two values into hidden fields on first load, and the later direct-method calls read them back
 * from there. The store's read handler fills the grid from the business layer. AddPcureQuerySelect
 * turns the selected JSON rows into detail models, requires every demand to have at least one
 * supplier, saves the whole list in one call and reloads the grid. GetSupplierInfo builds a small
 * supplier grid for one demand id and returns it as client configuration.
 */
using ALSAREL.Core.Bussiness.PMS;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.PMS
{
    public partial class PriceQueryManageDetailSelect : PageBase
    {
        /// <summary>
        /// Each page instance has its own business object; the static GetSupplierInfo cannot reach
        /// it and creates its own.
        /// </summary>
        private bllPriceQueryManage bll = new bllPriceQueryManage();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // These values are set only on the first request, and the hidden fields carry them
                // into later direct-method calls, which read hidId and hidName rather than the
                // query string.
                this.hidId.Text = Request.QueryString["INQUIRY_ID"].ToString();
                this.hidName.Text = Request.QueryString["DSCR"].ToString();
            }
        }

        #region 初始化详细物料编码记录表
        /// <summary>
        /// 初始化物料编码记录表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitgpPriceQuerySelect(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                // This handler runs whenever the store asks for data, including after Reload, and
                // binds the whole returned DataSet to the store.
                DataSet dataSet = bll.InitgpPriceQuerySelect("");
                this.gpPriceQuerySelect.GetStore().DataSource = dataSet;
                this.gpPriceQuerySelect.GetStore().DataBind();
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        #region 添加显示详细物料编码处理事件
        /// <summary>
        /// 添加明细物料编码
        /// </summary>
        /// <param name="Values"></param>
        [DirectMethod]
        public void AddPcureQuerySelect(string Values)
        {
            // Values is a JSON array of objects keyed by column name; every key read below must be
            // present, or the dictionary indexer throws.
            var records = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            // An empty selection shows a prompt and saves nothing.
            if (records.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条需要保存的数据！");
                return;
            }
            bool flag = false;
            List<PMS_INQUIRY_RECORD_DETAIL_1> list = new List<PMS_INQUIRY_RECORD_DETAIL_1>();
            foreach (var record in records)
            {

                PMS_INQUIRY_RECORD_DETAIL_1 model = new PMS_INQUIRY_RECORD_DETAIL_1();
                model.INQUIRY_ID = this.hidId.Text;//询价单ID
                // Each detail line gets a fresh id from GetGuid.
                model.P_ID = ALSAREL.Component.Tools.DotNetCode.CommonHelper.GetGuid;
                model.MATERIAL_ID = record["MATERIAL_ID"];//物料ID
                model.MATERIAL_NAME = record["MATERIAL_NAME"];//物料名称
                model.SOURCE_ID = record["SOURCE_ID"];//设计来源
                model.SPEC_DSCR = record["SPEC_DSCR"];//规格
                model.TEXTURE_DSCR = record["TEXTURE_DSCR"];//材质
                model.CREATE_USER = new LoginUserInfo().UserID;
                model.DEMAND_ID = record["DEMAND_ID"];
                list.Add(model);
                // The supplier check runs per row, before anything is saved, so one failing row
                // aborts the whole batch; with three rows where the second demand has no supplier,
                // the message names the second material and none of the three is written.
                var supplierSet = bll.GetAddPriceSelect(model.DEMAND_ID);
                if (supplierSet.Tables[0].Rows.Count <= 0)
                {
                    // The material name is HTML-encoded because the message body is HTML markup.
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败，“" + HttpUtility.HtmlEncode(model.MATERIAL_NAME) + "”物料类别未配置给供应商！</font>");
                    return;
                }
            }
            try
            {
                // One call saves the inquiry id, description, current user and every built detail,
                // and reports success as a bool.
                flag = bll.SavePriceQuerySelect(this.hidId.Text, this.hidName.Text, new LoginUserInfo().UserID, list);
                if (flag)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                    // Reloading makes the store call InitgpPriceQuerySelect again, so the grid
                    // shows the data after the save.
                    this.gpPriceQuerySelect.GetStore().Reload();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        #region 刷新查询结果
        /// <summary>
        /// 重新加载刷新页面
        /// </summary>
        public void InitgpPriceQuerySelectRefresh()
        {
            try
            {
                this.gpPriceQuerySelect.GetStore().Reload();
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        #region 获取供应商信息
        /// <summary>
        /// 获取供应商信息
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        [DirectMethod]
        public static string GetSupplierInfo(Dictionary<string, string> parameters)
        {
            // The method is static, so it builds its own business object instead of using the page
            // field.
            bllPriceQueryManage bll = new bllPriceQueryManage();
            // The client must send a demandId key, or the indexer throws.
            string demandId = parameters["demandId"];
            var supplierlist = new List<object>();
            var dataTable = bll.GetAddPriceSelect(demandId).Tables[0];
            foreach (DataRow dataRow in dataTable.Rows)
            {
                // Every column is turned into a string, to match the String model fields declared
                // below.
                supplierlist.Add(new
                {
                    SUPPLIER_ID = dataRow["SUPPLIER_ID"].ToString(),
                    SUPPLIER_NAME = dataRow["SUPPLIER_NAME"].ToString(),
                    ARRIVAL_RATE = dataRow["ARRIVAL_RATE"].ToString(),
                    QUALIFIED_RATE = dataRow["QUALIFIED_RATE"].ToString()
                });
            }
            
            GridPanel gridPanelAssembly = new GridPanel
            {
                ForceFit = true,
                EnableColumnHide = false,
                Height = Unit.Pixel(200),
            };

            gridPanelAssembly.Store.Add(new Store
            {
                Model =
                    {
                        new Ext.Net.Model
                        {
                            // Records are keyed by supplier id, so two rows with the same
                            // SUPPLIER_ID are treated as one record by the store.
                            IDProperty = "SUPPLIER_ID",
                            Fields =
                            {
                                new ModelField("SUPPLIER_ID", ModelFieldType.String),
                                new ModelField("SUPPLIER_NAME", ModelFieldType.String),
                                new ModelField("ARRIVAL_RATE", ModelFieldType.String),
                                new ModelField("QUALIFIED_RATE", ModelFieldType.String)
                            }
                        }
                    },
                DataSource = supplierlist
            });
            // The row numberer comes first so that rows show a running index before the supplier
            // columns.
            gridPanelAssembly.ColumnModel.Columns.Add(new RowNumbererColumn { Width = 40 });
            gridPanelAssembly.ColumnModel.Columns.Add(new Column { Text = "供应商编码", DataIndex = "SUPPLIER_ID", Width = 150 });
            gridPanelAssembly.ColumnModel.Columns.Add(new Column { Text = "供应商名称", DataIndex = "SUPPLIER_NAME", Width = 150 });
            gridPanelAssembly.ColumnModel.Columns.Add(new Column { Text = "及时到货率", DataIndex = "ARRIVAL_RATE", Width = 150 });
            gridPanelAssembly.ColumnModel.Columns.Add(new Column { Text = "质量合格率", DataIndex = "QUALIFIED_RATE", Width = 150 });
            gridPanelAssembly.View.Add(new Ext.Net.GridView { LoadingText = "加载中..." });
            // ToConfig returns the grid as configuration script; the caller renders it on the
            // client, and nothing is added to this page's control tree.
            return gridPanelAssembly.ToConfig();
        }
        #endregion
    }
}
