/*
 * Runs a price-inquiry check page. On first load, a ProcessInstanceID query value is resolved
 * through the procure-price process to an inquiry record id, which is kept in a hidden field and
 * used to load the inquiry name. The grid's read handler lists detail lines for that id. Saving
 * turns the posted rows that carry a price into detail records, numbered in order, and writes them
 * together with the name in one call.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.PMS;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ALSAREL.Site.PMS
{
    public partial class PriceQueryCheck : PageBase
    {
        bllPriceQueryManage bll = new bllPriceQueryManage();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Without a ProcessInstanceID the hidden id keeps its initial value. With one, the
                // value must parse as an int.
                string processInstanceID = Request.QueryString["ProcessInstanceID"];
                if (processInstanceID != null)
                {
                    bllProcurePriceProcess bllProcurePriceProcess = new bllProcurePriceProcess();
                    hidInquiryId.Text = bllProcurePriceProcess.GetProcureProcess(int.Parse(Request.QueryString["ProcessInstanceID"].ToString())).RECORDGUID;

                }
                // Runs on every first load, including when no process id was given.
                initInquiryName();
            }
        }
        #region 新加订单名称查询
        public void initInquiryName()
        {

            txtPriceQueryName.Text = bll.initInquiryName(hidInquiryId.Text);
        }
       #endregion
        #region 订单内容查询
        /// <summary>
        /// Grid read handler. Any exception is swallowed, so the grid keeps its current rows.
        /// </summary>
        protected void InitgpPriceQueryDetail(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataSet ds = bll.InitgpPriceQueryCheck("", hidInquiryId.Text);
                this.gpPriceQueryDetail.GetStore().DataSource = ds;
                gpPriceQueryDetail.GetStore().DataBind();
            }
            catch (Exception ex)
            {

            }
        }
        public void InitgpPriceQueryDetailRefresh()
        {
            try
            {
                this.gpPriceQueryDetail.GetStore().Reload();
            }
            catch (Exception ex)
            {

            }
        }

        #region 新加订单内容保存
        /// <summary>
        /// Called from the client with a JSON array of grid rows, each a map from column name to
        /// string value.
        /// </summary>
        [DirectMethod]
        public void gpPriceQuerySave(string Values)
        {
            // Numbers only the rows that are kept. For example, rows with prices in the first and
            // third positions get SEQ_NO 1 and 2.
            int seq_No = 1;
            Dictionary<string, string>[] data;
            data = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (data.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>请至少选择一条需要保存的数据！</font>");
            }
            else
            {
                string inquiry_Id = this.hidInquiryId.Text;
                // With no inquiry id a new GUID is used, so the save creates a new inquiry.
                if (inquiry_Id == "" || inquiry_Id == null)
                {
                    inquiry_Id = CommonHelper.GetGuid;
                }
                bool is_result = false;
                //保存订单详细清单
                List<PMS_INQUIRY_RECORD_DETAIL_1> order_detail_list = new List<PMS_INQUIRY_RECORD_DETAIL_1>();
                foreach (Dictionary<string, string> row in data)
                {
                    // Rows with a blank or missing PRICE are skipped.
                    if ((row["PRICE"] == null) || (row["PRICE"] == ""))
                    {
                        continue;
                    }
                    PMS_INQUIRY_RECORD_DETAIL_1 order_detailinfo = new PMS_INQUIRY_RECORD_DETAIL_1();
                    if ((row["ARRIVAL_DAY"] == null) || (row["ARRIVAL_DAY"] == ""))
                    {
                        // A blank ARRIVAL_DAY is stored as zero.
                        order_detailinfo.ARRIVAL_DAY = new Decimal();
                    }
                    else
                    {
                        order_detailinfo.ARRIVAL_DAY = decimal.Parse(row["ARRIVAL_DAY"]);
                    }
                    order_detailinfo.CREATE_DATE = DateTime.Now;
                    order_detailinfo.CREATE_USER = "";
                    order_detailinfo.INQUIRY_ID = inquiry_Id;
                    // An existing P_ID is kept. Only a null P_ID gets a new GUID; an empty string
                    // is kept as it is.
                    order_detailinfo.P_ID = (row["P_ID"] == null) ? CommonHelper.GetGuid : row["P_ID"];
                    order_detailinfo.MATERIAL_ID = row["MATERIAL_ID"];
                    order_detailinfo.MATERIAL_NAME = row["MATERIAL_NAME"];
                    order_detailinfo.PRICE = decimal.Parse(row["PRICE"]);
                    order_detailinfo.REMARK = row["REMARK"];
                    order_detailinfo.SEQ_NO = seq_No++;
                    order_detailinfo.SOURCE_ID = "";
                    order_detailinfo.SPEC_DSCR = row["SPEC_DSCR"];
                    order_detailinfo.SUPPLIER_ID = row["SUPPLIER_ID"];
                    order_detailinfo.SUPPLIER_NAME = row["SUPPLIER_NAME"];
                    order_detailinfo.TEXTURE_DSCR = row["TEXTURE_DSCR"];
                    order_detailinfo.SUPPLIER_ID_SELECT = row["SUPPLIER_ID_SELECT"];
                    order_detail_list.Add(order_detailinfo);
                }
                try
                {
                    // Writes the inquiry name and all kept rows in one call. A failure result and
                    // an exception show the same message.
                    is_result = bll.SavePriceQueryCheck("", inquiry_Id, txtPriceQueryName.Text.Trim(), order_detail_list);
                    if (is_result)
                    {

                        ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>修改保存成功！</font>");
                        this.gpPriceQueryDetail.GetStore().Reload();
                    }
                    else
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>修改保存失败！</font>");
                    }
                }
                catch (Exception ex)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>修改保存失败！</font>");
                }
            }
        }
        #endregion
        #endregion
    }
}
