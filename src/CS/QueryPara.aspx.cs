/*
 * Configures the display and parameters of one query, whose key comes from the PID query-string
 * value and is kept in hdnQueryId across postbacks. Display settings and parameter records arrive
 * as JSON, either in hdnJson or as direct-method arguments, and are saved through the business
 * layer with the logged-in user's id. Each successful change calls InitDisplayConfig. That method
 * reloads layout, margin and padding, points the preview panel at ComprehensiveStatistics.aspx
 * with the query's QUERY_ID as FLAG, and rebinds the parameter grid. ParaTypeRefresh supplies the
 * parameter-type choices for the selected direction.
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

namespace ALSAREL.Site.CS
{
    public partial class QueryPara : PageBase
    {
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // PID is read only on the first request; later direct events depend on the value kept
            // in hdnQueryId.
            if (!Page.IsPostBack)
            {
                this.hdnQueryId.Text = Request["PID"];
            }
        }

        /// <summary>
        /// 保存显隐
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSaveDisplay_Click(object sender, Ext.Net.DirectEventArgs e)
        {
            CS_QUERY entQuery = JSON.Deserialize<CS_QUERY>(this.hdnJson.Text);
            // P_ID is replaced with the page's query key, so the update always targets the query
            // this page opened, whatever the JSON held.
            entQuery.P_ID = this.hdnQueryId.Text;

            bllComprehensiveStatistics bllCS = new bllComprehensiveStatistics();

            // A return of -1 means failure; on success the form and preview are reloaded from the
            // database.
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

        /// <summary>
        /// 保存查询参数信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSavePara_Click(object sender, Ext.Net.DirectEventArgs e)
        {
            bllComprehensiveStatistics bllCS = new bllComprehensiveStatistics();
            // hdnJson must hold one serialized parameter record; the query key is passed
            // separately to link the parameter to its query.
            CS_QUERY_DETAIL entDetail = JSON.Deserialize<CS_QUERY_DETAIL>(this.hdnJson.Text);
            if (bllCS.SaveQueryPara(entDetail, this.hdnQueryId.Text, new LoginUserInfo().UserID) != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("成功", "<font color='green'>保存成功！</font>");

                //刷新加载数据
                this.InitDisplayConfig();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("失败", "<font color='green'>保存失败！</font>");
            }
        }

        /// <summary>
        /// 初始化预览界面
        /// </summary>
        private void InitPreview(string flag)
        {
            //设置URL
            pnlPreview.Loader.Url = "ComprehensiveStatistics.aspx?FLAG=" + flag;
            // Update sends the changed panel to the browser so that the loader uses the new URL.
            pnlPreview.Update();
        }


        /// <summary>
        /// 删除查询参数
        /// </summary>
        /// <param name="PID">查询编号</param>
        [Ext.Net.DirectMethod]
        public void DeletePara(string PID)
        {
            bllComprehensiveStatistics bllCS = new bllComprehensiveStatistics();
            // Only P_ID is set, so the business layer can identify the row to remove by that id
            // alone.
            CS_QUERY_DETAIL entDetail = new CS_QUERY_DETAIL();
            entDetail.P_ID = PID;

            if (bllCS.DeletePara(entDetail) != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("成功", "<font color='green'>移除成功！</font>");

                //刷新加载数据
                this.InitDisplayConfig();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("失败", "<font color='green'>移除失败！</font>");
            }
        }

        /// <summary>
        /// 保存查询
        /// </summary>
        /// <param name="PID">编号</param>
        /// <param name="values">内容</param>
        [Ext.Net.DirectMethod]
        public void SavePara(string PID, Ext.Net.JsonObject values)
        {
            bllComprehensiveStatistics bllCS = new bllComprehensiveStatistics();
            // values holds the edited row from the client; P_ID is then taken from the argument
            // rather than from that row.
            CS_QUERY_DETAIL entDetail = JSON.Deserialize<CS_QUERY_DETAIL>(values.ToString());
            entDetail.P_ID = PID;
            // Every parameter saved through this method gets IO_TYPE 1, whatever the client sent;
            // btnSavePara_Click keeps the IO_TYPE found in the JSON.
            entDetail.IO_TYPE = 1;

            if (bllCS.SaveQueryPara(entDetail, this.hdnQueryId.Text, new LoginUserInfo().UserID) != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("成功", "<font color='green'>保存成功！</font>");

                //刷新加载数据
                this.InitDisplayConfig();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("失败", "<font color='green'>保存失败！</font>");
            }
        }


        /// <summary>
        /// 参数类型数据源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ParaTypeRefresh(object sender, Ext.Net.StoreReadDataEventArgs e)
        {

            List<object> li = new List<object>();
            // The choices depend on sbxIOType. A value of "0" offers types 0 to 3 with string
            // values. Any other value offers only type 4, with an integer value.
            if (this.sbxIOType.SelectedItem.Value.ToString() == "0")
            {
                li.Add(new { VALUE = "0", TEXT = "数字型" });
                li.Add(new { VALUE = "1", TEXT = "字符型" });
                li.Add(new { VALUE = "2", TEXT = "选项型" });
                li.Add(new { VALUE = "3", TEXT = "日期型" });
            }
            else
            {
                li.Add(new { VALUE = 4, TEXT = "表格" });
            }

            // Binding replaces the store's items, so the type box never keeps choices from the
            // other direction.
            this.sreParaType.DataSource = li;
            this.sreParaType.DataBind();
        }


        /// <summary>
        /// 界面加载完成后事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void pnlDisplay_Activate(object sender, DirectEventArgs e)
        {
            // Page_Load does not fill the display panel, so activating the panel is the first time
            // its data is loaded.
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

            // When the query is found, its first row supplies layout, margin, padding, and the
            // QUERY_ID used as the preview FLAG.
            if (dtQuery != null)
            {
                this.sbxLayout.Value = dtQuery.Rows[0]["LAYOUT"].ToString();
                this.nfdMargin.Text = dtQuery.Rows[0]["MARGIN"].ToString();
                this.nfdPadding.Text = dtQuery.Rows[0]["PADDING"].ToString();
                //初始化预览
                this.InitPreview(dtQuery.Rows[0]["QUERY_ID"].ToString());
            }

            //加载参数信息

            DataTable dtDetail = bllCS.GetQueryParaList(this.hdnQueryId.Text);
            // The parameter grid is rebound even when no query row was found.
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
            // must carry a number.
            if (bllCS.SaveParaValue(id, field, newValue) != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("成功", "<font color='green'>保存成功！</font>");

                //刷新加载数据
                this.InitDisplayConfig();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
    }
}
