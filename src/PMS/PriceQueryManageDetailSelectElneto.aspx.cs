/*
 * This page lets a user add selected material rows from a checkbox grid as detail lines of one
 * price inquiry, taking the inquiry id and description from the query string on first load and
 * keeping them in hidden fields. AddPcureQuerySelect builds detail models from the JSON selection
 * and saves them all in one business-layer call. Unlike the sibling selection page, it saves
 * without any per-demand supplier check. The refresh method rebinds fresh data before it reloads.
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

namespace ALSAREL.Site.PMS
{
    public partial class PriceQueryManageDetailSelectElneto : PageBase
    {
        private bllPriceQueryManage bll = new bllPriceQueryManage();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // The values are copied only on the first request; direct-method calls later read
                // them from the hidden fields.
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
            // Each JSON object must carry every column key read below, or the dictionary indexer
            // throws.
            var records = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (records.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlert("提示", "请至少选择一条需要保存的数据！");
                return;
            }
            bool flag = false;
            List<PMS_INQUIRY_RECORD_DETAIL_1> list = new List<PMS_INQUIRY_RECORD_DETAIL_1>();
            // Every selected row goes into the list; nothing here checks suppliers per demand.
            foreach (var record in records)
            {
                PMS_INQUIRY_RECORD_DETAIL_1 model = new PMS_INQUIRY_RECORD_DETAIL_1();
                model.INQUIRY_ID = this.hidId.Text;//询价单ID
                // Each detail line gets its own new id.
                model.P_ID = ALSAREL.Component.Tools.DotNetCode.CommonHelper.GetGuid;
                model.MATERIAL_ID = record["MATERIAL_ID"];//物料ID
                model.MATERIAL_NAME = record["MATERIAL_NAME"];//物料名称
                model.SOURCE_ID = record["SOURCE_ID"];//设计来源
                model.SPEC_DSCR = record["SPEC_DSCR"];//规格
                model.TEXTURE_DSCR = record["TEXTURE_DSCR"];//材质
                model.CREATE_USER = new LoginUserInfo().UserID;
                model.DEMAND_ID = record["DEMAND_ID"];
                list.Add(model);
            }
            try
            {
                // All detail lines are saved in one call, tagged with the inquiry id, description
                // and current user.
                flag = bll.SavePriceQuerySelect(this.hidId.Text, this.hidName.Text, new LoginUserInfo().UserID, list);
                if (flag)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                    // The reload makes the store call InitgpPriceQuerySelect again.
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
                // Fresh data is bound first, then Reload asks the store to fetch again through its
                // read handler.
                DataSet dataSet = bll.InitgpPriceQuerySelect("");
                this.gpPriceQuerySelect.GetStore().DataSource = dataSet;
                this.gpPriceQuerySelect.GetStore().DataBind();
                this.gpPriceQuerySelect.GetStore().Reload();
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
    }
}
