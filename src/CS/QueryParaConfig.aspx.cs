/*
 * Configures the input and output parameters of one query in two grids and builds a live preview
 * form of the inputs. The query key comes from the PID query-string value and is kept in
 * hdnQueryId. The grid stores load through LoadInPara and LoadOutPara with IO type 0 or 1, and the
 * save and delete direct methods reload the matching store. Activating the display panel, or
 * saving display settings, calls InitDisplayConfig. That method applies layout, margin and padding
 * to fpnlPreview, calls InitPreview to add one field per input parameter according to PARA_TYPE,
 * and rebinds gpnlParaList with the input parameters.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.CS;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetUI;
using System.Data;
using ALSAREL.Core.Bussiness.FMS;

namespace ALSAREL.Site.CS
{
    public partial class QueryParaConfig : PageBase
    {
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // PID is read only on the first request; every later handler uses hdnQueryId, so that
            // hidden field must keep its value.
            if (!Page.IsPostBack)
            {
                this.hdnQueryId.Text = Request["PID"];
            }
        }

        #region 参数明细
        /// <summary>
        /// 加载入参数列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void LoadInPara(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            // Runs each time the input grid's store reads, including the Reload after SaveInPara
            // or DeleteInPara.
            bllComprehensiveStatistics bllCS = new bllComprehensiveStatistics();
            //入参(0),出参(1)
            List<CS_QUERY_DETAIL> dtA = bllCS.GetQueryParaList(this.hdnQueryId.Text, 0);
            Ext.Net.Store sreIList = this.gpnlInPara.GetStore();
            sreIList.DataSource = dtA;
            sreIList.DataBind();
        }

        /// <summary>
        /// 加载出参数列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void LoadOutPara(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            // Same path as LoadInPara, but it asks for IO type 1 and fills gpnlOutPara;
            // SaveOutPara and DeleteOutPara reload it.
            bllComprehensiveStatistics bllCS = new bllComprehensiveStatistics();
            //入参(0),出参(1)
            List<CS_QUERY_DETAIL> dtA = bllCS.GetQueryParaList(this.hdnQueryId.Text, 1);
            Ext.Net.Store sreIList = this.gpnlOutPara.GetStore();
            sreIList.DataSource = dtA;
            sreIList.DataBind();
        }

        /// <summary>
        /// 保存显隐
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSaveDisplay_Click(object sender, Ext.Net.DirectEventArgs e)
        {
            // Client script must put the display form's values into hdnJson before this event
            // fires.
            CS_QUERY entQuery = JSON.Deserialize<CS_QUERY>(this.hdnJson.Text);
            // The query key from the page replaces any P_ID in the JSON, so the update targets the
            // query this page opened.
            entQuery.P_ID = this.hdnQueryId.Text;

            bllComprehensiveStatistics bllCS = new bllComprehensiveStatistics();

            // A return of -1 means failure; on success InitDisplayConfig reapplies the saved
            // layout and rebuilds the preview.
            if (bllCS.UpdateQueryDisplay(entQuery, new LoginUserInfo().UserID) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                //刷新
                this.InitDisplayConfig();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }

        #endregion

        /// <summary>
        /// 初始化预览界面
        /// </summary>
        private void InitPreview()
        {
            // bllInvoice is used only to run the option query of select-type parameters.
            bllInvoice bllID = new bllInvoice();
            bllComprehensiveStatistics bllCS = new bllComprehensiveStatistics();

            //入参(0),出参(1)
            List<CS_QUERY_DETAIL> dtA = bllCS.GetQueryParaList(this.hdnQueryId.Text, 0);

            // A null list adds no fields, but the panel is still updated below.
            if (dtA != null)
            {
                //遍历查询参数
                foreach (CS_QUERY_DETAIL entDetail in dtA)
                {
                    // The parameter type chooses the control: 0 gives a number field, 1 a text
                    // field, 2 a select box, and 3 a date field. Any other value, such as the type
                    // 4 offered for output parameters, adds nothing.
                    switch ((int)entDetail.PARA_TYPE)
                    {
                        case 0: //数字型
                            // The type prefix plus P_ID makes each control id unique, and Name
                            // carries P_ID so that posted values are keyed by parameter id. An
                            // empty margin or column width becomes 0; otherwise the value is cast,
                            // so a MARGIN of 5 gives 5.
                            Ext.Net.NumberField nfdPara = new Ext.Net.NumberField() { ID = "nfd" + entDetail.P_ID, Name = entDetail.P_ID, FieldLabel = entDetail.PARA_NAME, Margin = entDetail.MARGIN.ToString().Equals("") ? 0 : (int)entDetail.MARGIN, ColumnWidth = entDetail.COLUMN_WIDTH.ToString().Equals("") ? 0 : (double)entDetail.COLUMN_WIDTH };
                            this.fpnlPreview.Items.Add(nfdPara);
                            break;
                        case 1: //字符
                            Ext.Net.TextField tfdPara = new Ext.Net.TextField() { ID = "tfd" + entDetail.P_ID, Name = entDetail.P_ID, FieldLabel = entDetail.PARA_NAME, Margin = entDetail.MARGIN.ToString().Equals("") ? 0 : (int)entDetail.MARGIN, ColumnWidth = entDetail.COLUMN_WIDTH.ToString().Equals("") ? 0 : (double)entDetail.COLUMN_WIDTH };
                            this.fpnlPreview.Items.Add(tfdPara);
                            break;
                        case 2: //选项
                            // The select box shows the TEXT column and stores the VALUE column of
                            // the chosen row.
                            Ext.Net.SelectBox sbxPara = new Ext.Net.SelectBox() 
                            { 
                                ID = "sbx" + entDetail.P_ID,
                                Name = entDetail.P_ID,
                                EmptyText = "请选择...",
                                Margin = entDetail.MARGIN.ToString().Equals("") ? 0 : (int)entDetail.MARGIN,
                                FieldLabel = entDetail.PARA_NAME,
                                ColumnWidth = entDetail.COLUMN_WIDTH.ToString().Equals("") ? 0 : (double)entDetail.COLUMN_WIDTH,
                                ValueField = "VALUE",
                                DisplayField = "TEXT"
                            };

                            // The model declares only TEXT and VALUE, so the option query must
                            // return columns with those names.
                            Ext.Net.ModelField modelField1 = new Ext.Net.ModelField { Name = "TEXT" };
                            Ext.Net.ModelField modelField2 = new Ext.Net.ModelField { Name = "VALUE" };

                            Ext.Net.Model useModel = new Ext.Net.Model();
                            useModel.Fields.Add(modelField1);
                            useModel.Fields.Add(modelField2);

                            Ext.Net.Store jsonStore = new Ext.Net.Store();
                            jsonStore.Model.Add(useModel);

                            string sqlString = entDetail.DATASOURCE;
                            // With an empty DATASOURCE no store is attached, and the select box is
                            // shown without options.
                            if (sqlString != "")
                            {
                                // The result is bound to the new store before that store is
                                // attached to the select box and bound again.
                                jsonStore.DataSource = bllID.GetResultBySql(sqlString);
                                jsonStore.DataBind();

                                sbxPara.Store.Add(jsonStore);
                                sbxPara.GetStore().DataBind();
                            }
                            this.fpnlPreview.Items.Add(sbxPara);
                            break;

                        case 3: //日期
                            // A date parameter starts on the current day, shown in the yyyy-MM-dd
                            // format that is also used for input.
                            Ext.Net.DateField dfdPara = new Ext.Net.DateField()
                            {
                                ID = "dfd" + entDetail.P_ID,
                                Name = entDetail.P_ID,
                                FieldLabel = entDetail.PARA_NAME,
                                Format = "yyyy-MM-dd",
                                Text = DateTime.Now.ToString("yyyy-MM-dd"),
                                ColumnWidth = entDetail.COLUMN_WIDTH.ToString().Equals("") ? 0 : (double)entDetail.COLUMN_WIDTH,
                                Margin = entDetail.MARGIN.ToString().Equals("") ? 0 : (int)entDetail.MARGIN
                            };
                            this.fpnlPreview.Items.Add(dfdPara);
                            break;
                        default:
                            break;
                    }
                }
            }

            // Update sends the rebuilt form, with its new fields, to the browser.
            this.fpnlPreview.Update();
        }




        #region 入参(0),出参(1)按钮
        #region 入参(0),出参(1)用方法
        /// <summary>
        /// 删除入参
        /// </summary>
        /// <param name="PID">查询编号</param>
        [Ext.Net.DirectMethod]
        public void DeleteInPara(string PID)
        {
            bllComprehensiveStatistics bllCS = new bllComprehensiveStatistics();
            CS_QUERY_DETAIL entDetail = new CS_QUERY_DETAIL();
            entDetail.P_ID = PID;

            // Uses the same DeletePara call as DeleteOutPara; only P_ID identifies the row, and
            // the two methods differ only in which store they reload.
            if (bllCS.DeletePara(entDetail) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>移除成功！</font>");

                // Reloading calls LoadInPara again, so the grid shows the rows that remain.
                this.gpnlInPara.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='green'>移除失败！</font>");
            }
        }

        /// <summary>
        /// 删除出参
        /// </summary>
        /// <param name="PID">查询编号</param>
        [Ext.Net.DirectMethod]
        public void DeleteOutPara(string PID)
        {
            bllComprehensiveStatistics bllCS = new bllComprehensiveStatistics();
            CS_QUERY_DETAIL entDetail = new CS_QUERY_DETAIL();
            entDetail.P_ID = PID;

            // A return of -1 means failure; on success only the output grid is reloaded.
            if (bllCS.DeletePara(entDetail) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>移除成功！</font>");

                this.gpnlOutPara.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='green'>移除失败！</font>");
            }
        }

        /// <summary>
        /// 保存查询(入参)
        /// </summary>
        /// <param name="PID">编号</param>
        /// <param name="values">内容</param>
        [Ext.Net.DirectMethod]
        public void SaveInPara(string PID, Ext.Net.JsonObject values)
        {
            bllComprehensiveStatistics bllCS = new bllComprehensiveStatistics();
            // values holds the edited row from the client; P_ID comes from the argument instead.
            CS_QUERY_DETAIL entDetail = JSON.Deserialize<CS_QUERY_DETAIL>(values.ToString());
            entDetail.P_ID = PID; 
            // IO_TYPE is forced to 0, so a row saved here is always stored as an input parameter
            // and appears in LoadInPara and the preview.
            entDetail.IO_TYPE = 0;

            // The query key from hdnQueryId ties the parameter to the query; -1 from SaveQueryPara
            // means failure.
            if (bllCS.SaveQueryPara(entDetail, this.hdnQueryId.Text, new LoginUserInfo().UserID) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");

                this.gpnlInPara.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='green'>保存失败！</font>");
            }
        }

        /// <summary>
        /// 保存查询(出参)
        /// </summary>
        /// <param name="PID">编号</param>
        /// <param name="values">内容</param>
        [Ext.Net.DirectMethod]
        public void SaveOutPara(string PID, Ext.Net.JsonObject values)
        {
            bllComprehensiveStatistics bllCS = new bllComprehensiveStatistics();
            CS_QUERY_DETAIL entDetail = JSON.Deserialize<CS_QUERY_DETAIL>(values.ToString());
            entDetail.P_ID = PID;
            // IO_TYPE is forced to 1, so the row is listed only by LoadOutPara and is never built
            // into the preview.
            entDetail.IO_TYPE = 1;

            if (bllCS.SaveQueryPara(entDetail, this.hdnQueryId.Text, new LoginUserInfo().UserID) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");

                this.gpnlOutPara.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='green'>保存失败！</font>");
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// 界面加载完成后事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void pnlDisplay_Activate(object sender, DirectEventArgs e)
        {
            // Page_Load does not fill the display panel or the preview, so they are first built
            // when this panel is activated.
            this.InitDisplayConfig();
        }


        /// <summary>
        /// 初始页面显示数据
        /// </summary>
        private void InitDisplayConfig()
        {
            bllComprehensiveStatistics bllCS = new bllComprehensiveStatistics();

            //获取查询信息
            DataTable dtQuery = bllCS.GetQueryByQueryId(this.hdnQueryId.Text);

            if (dtQuery != null)
            {
                // When the query is found, its first row supplies layout, margin and padding both
                // to the edit fields and to the preview.
                this.sbxLayout.Value = dtQuery.Rows[0]["LAYOUT"].ToString();
                this.nfdMargin.Text = dtQuery.Rows[0]["MARGIN"].ToString();
                this.nfdPadding.Text = dtQuery.Rows[0]["PADDING"].ToString();

                //初始化预览,先初始化配置预览信息
                this.fpnlPreview.Layout = dtQuery.Rows[0]["LAYOUT"].ToString();
                // Empty text becomes "0" before parsing, so an empty MARGIN gives 0 and "8" gives
                // 8; any value that is not empty must be whole-number text for int.Parse.
                this.fpnlPreview.Margin = int.Parse(dtQuery.Rows[0]["MARGIN"].ToString().Equals("") ? "0" : dtQuery.Rows[0]["MARGIN"].ToString());
                this.fpnlPreview.Padding = int.Parse(dtQuery.Rows[0]["PADDING"].ToString().Equals("") ? "0" : dtQuery.Rows[0]["PADDING"].ToString());
                // Layout, margin and padding are set before InitPreview, so the added fields are
                // laid out with the saved settings.
                this.InitPreview();
            }

            //加载参数信息
            List<CS_QUERY_DETAIL> dtDetail = bllCS.GetQueryParaList(this.hdnQueryId.Text,0);
            // The grid lists only input parameters (IO type 0), the same ones the preview builds
            // fields for.
            Ext.Net.Store sreIList = this.gpnlParaList.GetStore();
            sreIList.DataSource = dtDetail;
            sreIList.DataBind();
        }

        /// <summary>
        /// 保存编辑的列
        /// </summary>
        /// <param name="id"></param>
        /// <param name="field"></param>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        /// <param name="customer"></param>
        [Ext.Net.DirectMethod]
        public void SaveEdit(string id, string field, string oldValue, float newValue, object customer)
        {
            bllComprehensiveStatistics bllCS = new bllComprehensiveStatistics();
            // Only id, field and newValue are passed on; newValue is a float, so the edited cell
            // must hold a number.
            if (bllCS.SaveParaValue(id, field, newValue) != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("成功", "<font color='green'>保存成功！</font>");

                //刷新加载数据
                this.InitPreview();
            }
            else
            {
                // On success only the preview is rebuilt, and gpnlParaList is not rebound here as
                // it is in InitDisplayConfig.
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
    }
}
