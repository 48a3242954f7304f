/*
 * Backs the inquiry detail page, which edits one inquiry identified by hidId. On first load,
 * initData reads the query string to decide whether the inquiry is new and whether it is still
 * editable, and enables or locks the save, delete and submit buttons accordingly. The batch select
 * drives the rest: its text filters the detail grid, the material list and the supplier selection
 * grid, and it is written as SOURCE_ID on every saved record. Client calls arrive as direct
 * methods that save rows sent as JSON, add selected rows, delete one detail or submit. Each
 * successful change reloads the detail grid through InitgpPriceQueryDetail.
 */
using ALSAREL.Component.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using ALSAREL.Site.UserControls;
using ALSAREL.Core.Bussiness.PMS;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using System.Data;
using ALSAREL.Component.Tools.DotNetCode;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.WFS;
using PeltaroWf.Engine.Core.Result;

namespace ALSAREL.Site.PMS
{
    /// <summary>
    /// 询价单明细
    /// </summary>
    public partial class PriceQueryManageDetail : PageBase
    {
        /// <summary>
        /// Shared by all handlers: bll does the inquiry reads and writes, and the other object
        /// starts the approval workflow used by Submit.
        /// </summary>
        bllPriceQueryManage bll = new bllPriceQueryManage();
        bllProcurePriceProcess _bllProcurePriceProcess = new bllProcurePriceProcess();
        /// <summary>
        /// 数据绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // initData runs only on the first request, so button states changed by later direct
            // calls are not reset.
            if (!Page.IsPostBack)
            {
                initData();

            }
        }
        public void initData()
        {
            // Both P_Id and isSubmit must be present in the query string, since calling ToString
            // on a missing value throws.
            string infoID = Request.QueryString["P_Id"].ToString();
            string isSubmit = Request.QueryString["isSubmit"].ToString(); 
            // Only an isSubmit of "0" leaves the inquiry editable. Any other value locks the
            // buttons and hides the add-selection button.
            if (isSubmit == "0")
            {
                this.btnAddSave.Disabled = false;
                this.btnDelete.Disabled = false;
                this.btnSubmit.Disabled = false;
                this.btnAddPcureQuerySelect.Visible = true;
            }
            else
            {
                this.btnAddSave.Disabled = true;
                this.btnDelete.Disabled = true;
                this.btnSubmit.Disabled = true;
                this.btnAddPcureQuerySelect.Visible = false;
            }
            // An empty P_Id means a new inquiry: it gets a fresh GUID and a timestamped default
            // name. Submit stays disabled even when isSubmit is "0", until a successful save turns
            // it on.
            if (infoID == "" || infoID == null)
            {
                this.hidId.Text = CommonHelper.GetGuid;
                this.txtPriceQueryName.Text = "采购询价" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                this.btnSubmit.Disabled = true;
            }
            else
            {
                this.hidId.Text = infoID;
                // An existing inquiry also needs inquiryName in the query string.
                this.txtPriceQueryName.Text = Request.QueryString["inquiryName"].ToString(); ;
            }
        }
        /// <summary>
        /// 初始化采购询价单明细（新增时）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitgpPriceQueryDetail(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                // Detail rows are filtered by both the selected batch text and the inquiry id.
                // Failures are swallowed and leave the grid unbound.
                string P_ID = this.hidId.Text;

                DataSet ds = bll.InitgpPriceQueryDetail(sbxBatchCode.SelectedItem.Text, P_ID);
                this.gpPriceQueryDetail.GetStore().DataSource = ds;
                this.gpPriceQueryDetail.GetStore().DataBind();
            }
            catch (Exception)
            {
            }
        }
        public void InitgpPriceQueryDetailRefresh()
        {
            // Used by the select-box handlers: it rebinds and then reloads, so the client store
            // reads again through InitgpPriceQueryDetail.
            try
            {
                string P_ID = this.hidId.Text;

                DataSet ds = bll.InitgpPriceQueryDetail(sbxBatchCode.SelectedItem.Text, P_ID);
                this.gpPriceQueryDetail.GetStore().DataSource = ds;
                this.gpPriceQueryDetail.GetStore().DataBind();
                this.gpPriceQueryDetail.GetStore().Reload();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 初始化供应商询价单（新增时）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitgpPriceQuerySelect(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                // The supplier selection grid is filtered by batch only, not by inquiry.
                DataSet ds = bll.InitgpPriceQuerySelect(sbxBatchCode.SelectedItem.Text);
                this.gpPriceQuerySelect.GetStore().DataSource = ds;
                this.gpPriceQuerySelect.GetStore().DataBind();
            }
            catch (Exception)
            {
            }
        }
        public void InitgpPriceQuerySelectRefresh()
        {
            try
            {
                DataSet ds = bll.InitgpPriceQuerySelect(sbxBatchCode.SelectedItem.Text);
                this.gpPriceQuerySelect.GetStore().DataSource = ds;
                this.gpPriceQuerySelect.GetStore().DataBind();
                this.gpPriceQuerySelect.GetStore().Reload();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 初始化批次号
        /// </summary>
        public void InitBatchCode()
        {
            DataSet ds = new DataSet();
            ds = bll.GetBatchCode();
            this.sbxBatchCode.GetStore().DataSource = ds;
            this.sbxBatchCode.GetStore().DataBind();

            // The selected batch is set from the batchCode query value, which must be present.
            sbxBatchCode.SelectedItem.Text = Request.QueryString["batchCode"].ToString();
        }
        /// <summary>
        /// 选择计划批次号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void sbxBatchCodeDirectChange(object sender, DirectEventArgs e)
        {
            DataSet ds = new DataSet();
            // Changing the batch reloads its materials and then refreshes the detail grid, since
            // detail rows are filtered by batch.
            ds = bll.GetMaterialNeed(sbxBatchCode.SelectedItem.Text);
            this.sbxMaterial.GetStore().DataSource = ds;
            this.sbxMaterial.GetStore().DataBind();
            sbxMaterial.SelectedItem.Text = "A";

            this.InitgpPriceQueryDetailRefresh();
        }
        /// <summary>
        /// 选择物料编码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void sbxMaterialDirectChange(object sender, DirectEventArgs e)
        {
            DataSet ds = new DataSet();
            ds = bll.GetMaterialNeedInfo(sbxBatchCode.SelectedItem.Text, sbxMaterial.SelectedItem.Value);
            if (ds.Tables[0].Rows.Count > 0)
            {
                txtSpecId.Text = ds.Tables[0].Rows[0]["spec_id"].ToString();
                txtSpecName.Text = ds.Tables[0].Rows[0]["spec_name"].ToString();
            }

            // After the spec fields are filled, the selection grid is refreshed for the current
            // batch.
            InitgpPriceQuerySelectRefresh();
        }
        /// <summary>
        /// 保存当前供应商询价记录
        /// </summary>
        [DirectMethod]
        public void gpPriceQuerySave(string Values)
        {
            int seq = 1; //记录数
           
            // Values is a JSON array of row objects. Each row must carry every key read below,
            // since a missing key throws from the dictionary indexer.
            Dictionary<string, string>[] dicObj = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (dicObj.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>请至少选择一条需要保存的数据！</font>");
                return;
            }
            string iID = hidId.Text;
            bool isT = false;
            List<PMS_INQUIRY_RECORD_DETAIL_1> list = new List<PMS_INQUIRY_RECORD_DETAIL_1>();
            
            foreach (Dictionary<string, string> items in dicObj)
            {
                
                PMS_INQUIRY_RECORD_DETAIL_1 model = new PMS_INQUIRY_RECORD_DETAIL_1();
                // Blank or null ARRIVAL_DAY and PRICE become 0; otherwise they are parsed as
                // decimals. For example, "12.5" gives 12.5, while a non-numeric value throws.
                if (items["ARRIVAL_DAY"] == null || items["ARRIVAL_DAY"] == "")
                {
                    model.ARRIVAL_DAY = 0;
                }
                else
                {
                    model.ARRIVAL_DAY = decimal.Parse(items["ARRIVAL_DAY"]);
                }
                model.CREATE_DATE = DateTime.Now;
                // The creator and timestamp are set on every row, including rows that already
                // exist.
                model.CREATE_USER = new LoginUserInfo().UserID;
                model.INQUIRY_ID = iID;
                // A row without P_ID is new and gets a GUID. An existing row keeps its id, so the
                // save can match it.
                model.P_ID = items["P_ID"] == null ? CommonHelper.GetGuid : items["P_ID"];
                model.MATERIAL_ID = items["MATERIAL_ID"];
                model.MATERIAL_NAME = items["MATERIAL_NAME"];
                if (items["PRICE"] == null || items["PRICE"] == "")
                {
                    model.PRICE = 0;
                }
                else
                {
                    model.PRICE = decimal.Parse(items["PRICE"]);
                }
                model.REMARK = items["REMARK"];
                model.SEQ_NO = seq;
                // SOURCE_ID ties each record to the batch selected at save time.
                model.SOURCE_ID = sbxBatchCode.SelectedItem.Text;
                model.SPEC_DSCR = items["SPEC_DSCR"];
                model.SUPPLIER_ID = items["SUPPLIER_ID"];
                model.SUPPLIER_NAME = items["SUPPLIER_NAME"];
                model.TEXTURE_DSCR = items["TEXTURE_DSCR"];
                model.SUPPLIER_ID_SELECT = items["SUPPLIER_ID_SELECT"];
                list.Add(model);
            }
            if (list.Count == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>请输入价格！</font>");
                return;
            }
            // The name is rejected when it is empty or the literal text "null".
            if (txtPriceQueryName.Text == "" || txtPriceQueryName.Text == "null")
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>请输入询价名称！</font>");
                return;
            }
            try
            {
                // On success the editing buttons are enabled, which also turns on submit for an
                // inquiry that was new.
                isT = bll.SavePriceQuery(sbxBatchCode.SelectedItem.Text, iID, txtPriceQueryName.Text.Trim(), list);
                if (isT)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>保存成功！</font>");
                    this.gpPriceQueryDetail.GetStore().Reload();
                    this.btnAddSave.Disabled = false;
                    this.btnDelete.Disabled = false;
                    this.btnSubmit.Disabled = false;
                    this.btnAddPcureQuerySelect.Visible = true;
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");;
                }
            }
            catch (Exception)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
        /// <summary>
        /// 保存供应商多条向记录
        /// </summary>
        [DirectMethod]
        public void AddPcureQuerySelect(string Values)
        {
            // Uses the same JSON row format as gpPriceQuerySave; an empty selection stops with a
            // prompt.
            Dictionary<string, string>[] dicObj = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (dicObj.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlert("提示", "请至少选择一条需要保存的数据！");
                return;
            }
            bool isT = false;
            List<PMS_INQUIRY_RECORD_DETAIL_1> list = new List<PMS_INQUIRY_RECORD_DETAIL_1>();
            // Each selected row is added as a new detail with a fresh P_ID. Only the material,
            // remark and description fields are copied, so price, supplier and arrival day are not
            // set here.
            foreach (Dictionary<string, string> items in dicObj)
            {
                PMS_INQUIRY_RECORD_DETAIL_1 model = new PMS_INQUIRY_RECORD_DETAIL_1();
                model.INQUIRY_ID = hidId.Text;
                model.P_ID = CommonHelper.GetGuid;
                model.MATERIAL_ID = items["MATERIAL_ID"];
                model.MATERIAL_NAME = items["MATERIAL_NAME"];
                model.REMARK = items["REMARK"];
                model.SOURCE_ID = sbxBatchCode.SelectedItem.Text;
                model.SPEC_DSCR = items["SPEC_DSCR"];
                model.TEXTURE_DSCR = items["TEXTURE_DSCR"];
                list.Add(model);
            }
            try
            {
                string iId = hidId.Text;
                // The inquiry name and the current user are passed along with the rows.
                isT = bll.SavePriceQuerySelect(iId, txtPriceQueryName.Text.Trim(), new LoginUserInfo().UserID, list);
                if (isT)
                {
                    ShowMsgHelper.ShowMessageBoxAlert("成功", "<font color='green'>保存成功！</font>");
                    this.gpPriceQueryDetail.GetStore().Reload();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlert("失败", "<font color='red'>保存失败！</font>");
                }
            }
            catch (Exception)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }

        /// <summary>
        /// 删除采购询价单明细
        /// </summary>
        [DirectMethod]
        public void DeletePriceQueryDetail(string P_ID)
        {
            try
            {
                // The detail is deleted by its own id within the current inquiry. Success only
                // reloads the grid, with no message.
                bool isT = bll.DeletePriceQueryDetail(P_ID, hidId.Text);
                if (isT)
                {
                    this.gpPriceQueryDetail.GetStore().Reload();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
                }
            }
            catch
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
            }
        }
        /// <summary>
        /// 提交采购询价单
        /// </summary>
        [DirectMethod]
        public void Submit()
        {
            try
            {
                // The approval workflow is started first, and the inquiry is marked submitted only
                // when the workflow reports Success. If the workflow fails, nothing is marked and
                // the user is told. UserNum is converted to an int, so a non-numeric value ends in
                // the catch.
                bool isSuccess = false;
                //创建-提交采购流程
                WfExecutedResult myResult = _bllProcurePriceProcess.StartProcureProcess(hidId.Text, Convert.ToInt32(new LoginUserInfo().UserNum),txtPriceQueryName.Text);
                if (myResult.Status== PeltaroWf.Engine.Core.Result.WfExecutedStatus.Success)
                {
                    isSuccess = bll.PriceQuerySubmit(hidId.Text);
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>提交失败，启动审批流程失败！</font>");
                    return;
                }

                // A successful submit locks the page the same way initData does for a submitted
                // inquiry.
                if (isSuccess)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>提交成功，已启动审批流程！</font>");
                    this.btnAddSave.Disabled = true;
                    this.btnDelete.Disabled = true;
                    this.btnSubmit.Disabled = true;
                    this.btnAddPcureQuerySelect.Visible = false;
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>提交失败！</font>");
                }
            }
            catch (Exception)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>提交失败！</font>");
            }
        }
    }
}
