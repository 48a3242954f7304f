/*
 * Backs an Ext.Net page for editing one price inquiry and its detail rows. On first load, initData
 * reads the inquiry id, submitted flag, name and batch code from the query string and stores the
 * inquiry key in hidId. Every later handler reads that hidden value instead of the query string.
 * The store read handlers and refresh methods fill the detail grid and the candidate grid,
 * filtered by the plan list selected in sbxBatchCode. Direct methods receive grid rows as JSON,
 * map them to PMS_INQUIRY_RECORD_DETAIL_1 models and save, delete or submit them through
 * bllPriceQueryManage. Submit first starts an approval workflow, and the save, delete and submit
 * buttons are locked or unlocked to match whether the inquiry is submitted.
 */
using ALSAREL.Component.Tools;
using DotNetCode = ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.PMS;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.PMS
{
    /// <summary>
    /// 询价管理-第三方协作业务独有的
    /// </summary>
    public partial class PriceQueryManageDetailElneto : PageBase
    {
        /// <summary>
        /// Shared by every handler on the page; each call that touches one inquiry passes
        /// hidId.Text as its key.
        /// </summary>
        bllPriceQueryManage bll = new bllPriceQueryManage();//BLL
        /// <summary>
        /// Used only by Submit, to start the approval workflow before the inquiry is marked as
        /// submitted.
        /// </summary>
        bllProcurePriceProcess _bllProcurePriceProcess = new bllProcurePriceProcess(); //调用询价流程

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request, so hidId and the name field are set once; direct
            // events and store reads that come later keep the values the client sends back.
            if (!Page.IsPostBack)
            {
                initData();
            }
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void initData()
        {
            //P_ID，有值则询价单     没值则新增询价单
            string id = Request.QueryString["P_Id"].ToString();
            // Only the value "0" leaves the page editable; any other value disables save, delete
            // and submit and hides the supplier-select button.
            string isSubmit = Request.QueryString["isSubmit"].ToString();
            if (isSubmit == "0")//是否已提交，默认为0，1已提交
            {
                btnAddSave.Disabled = false;
                btnDelete.Disabled = false;
                btnSubmit.Disabled = false;
                btnAddPcureQuerySelect.Visible = true;
            }
            else
            {
                btnAddSave.Disabled = true;
                btnDelete.Disabled = true;
                btnSubmit.Disabled = true;
                btnAddPcureQuerySelect.Visible = false;
            }
            // An empty id means a new inquiry. A fresh GUID becomes its key, and submit stays
            // disabled until a save succeeds and gpPriceQuerySave enables it again.
            if (id == "" || id == null)
            {
                hidId.Text = DotNetCode.CommonHelper.GetGuid;
                // The default name is the prefix plus the current time as yyyy-MM-dd HH:mm:ss, so
                // it is never empty and passes the name check in gpPriceQuerySave.
                txtPriceQueryName.Text = "采购询价" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                btnSubmit.Disabled = true;
            }
            else
            {
                // An existing inquiry keeps its id and takes its display name from the inquiryName
                // query parameter.
                hidId.Text = id;
                txtPriceQueryName.Text = Request.QueryString["inquiryName"].ToString();
            }
        }

        /// <summary>
        ///初始化gpPriceQueryDetail
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitgpPriceQueryDetail(object sender, StoreReadDataEventArgs e)
        {
            // Read handler for the detail grid's store. Any exception is caught and ignored, so
            // the grid gets no new data and the user sees no message.
            try
            {
                string id = hidId.Text;//业务id
                // Rows are filtered by both the selected plan list text and the current inquiry
                // id.
                DataSet m_dsSchedule = bll.InitgpPriceQueryDetail(sbxBatchCode.SelectedItem.Text, id);
                gpPriceQueryDetail.GetStore().DataSource = m_dsSchedule;
                gpPriceQueryDetail.GetStore().DataBind();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 刷新gpPriceQueryDetail
        /// </summary>
        public void InitgpPriceQueryDetailRefresh()
        {
            try
            {
                string id = hidId.Text;//业务id
                DataSet m_dsSchedule = bll.InitgpPriceQueryDetail(sbxBatchCode.SelectedItem.Text, id);
                gpPriceQueryDetail.GetStore().DataSource = m_dsSchedule;
                gpPriceQueryDetail.GetStore().DataBind();
                // Unlike the read handler, this ends with Reload, so the client grid fetches again
                // after the plan list changes.
                gpPriceQueryDetail.GetStore().Reload();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 初始化gpPriceQuerySelect
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitgpPriceQuerySelect(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                // Candidate rows are filtered only by the plan list, not by the inquiry id.
                DataSet m_dsSchedule = bll.InitgpPriceQuerySelect(sbxBatchCode.SelectedItem.Text);
                gpPriceQuerySelect.GetStore().DataSource = m_dsSchedule;
                gpPriceQuerySelect.GetStore().DataBind();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 刷新gpPriceQuerySelect
        /// </summary>
        public void InitgpPriceQuerySelectRefresh()
        {
            try
            {
                DataSet m_dsSchedule = bll.InitgpPriceQuerySelect(sbxBatchCode.SelectedItem.Text);
                gpPriceQuerySelect.GetStore().DataSource = m_dsSchedule;
                gpPriceQuerySelect.GetStore().DataBind();
                // Reload makes the client grid fetch again after the material selection changes in
                // sbxMaterialDirectChange.
                gpPriceQuerySelect.GetStore().Reload();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 初始化下拉框（计划清单）
        /// </summary>
        public void InitBatchCode()
        {
            DataSet dsBatchCode = new DataSet();
            // The DataSet created on the line above is replaced by the one returned from
            // GetBatchCode.
            dsBatchCode = bll.GetBatchCode();
            sbxBatchCode.GetStore().DataSource = dsBatchCode;
            sbxBatchCode.GetStore().DataBind();
            // The selected text comes from the batchCode query parameter, so the plan list matches
            // the one chosen on the calling page.
            sbxBatchCode.SelectedItem.Text = Request.QueryString["batchCode"].ToString();//根据传过来的简编号更改下拉框选中的值
        }

        /// <summary>
        /// 计划清单下拉框Change事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void sbxBatchCodeDirectChange(object sender, DirectEventArgs e)
        {
            {
                DataSet dsBatchCode = new DataSet();
                // Changing the plan list reloads its material needs into sbxMaterial. The material
                // text is then reset to "A", and the detail grid is refreshed for the new plan
                // list.
                dsBatchCode = bll.GetMaterialNeed(sbxBatchCode.SelectedItem.Text);
                sbxMaterial.GetStore().DataSource = dsBatchCode;
                sbxMaterial.GetStore().DataBind();
                sbxMaterial.SelectedItem.Text = "A";
                InitgpPriceQueryDetailRefresh();//刷新存放表体的表格
            }
        }

        /// <summary>
        /// 计划简编号Change带出专用，物料需求明细，事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void sbxMaterialDirectChange(object sender, DirectEventArgs e)
        {
            //通过简编号在sbxMaterial.SelectedItem.Value  和  计划清单号在sbxBatchCode.SelectedItem.Text  查询物料需求
            {
                DataSet dsBatchCode = new DataSet();
                // The material lookup uses the plan list's text together with the material box's
                // value, not its text.
                dsBatchCode = bll.GetMaterialNeedInfo(sbxBatchCode.SelectedItem.Text, sbxMaterial.SelectedItem.Value);
                // Only the first row fills the spec fields. When there are no rows, txtSpecId and
                // txtSpecName keep their previous values.
                if (dsBatchCode.Tables[0].Rows.Count > 0)//如果有数据，取出第0行数据
                {
                    txtSpecId.Text = dsBatchCode.Tables[0].Rows[0]["spec_id"].ToString();
                    txtSpecName.Text = dsBatchCode.Tables[0].Rows[0]["spec_name"].ToString();
                }
                InitgpPriceQuerySelectRefresh();//刷新
            }
        }

        /// <summary>
        /// 保存gpPriceQueryDetail表格
        /// </summary>
        /// <param name="Values"></param>
        [Ext.Net.DirectMethod]
        public void gpPriceQuerySave(string Values)
        {
            int num = 1;
            // Values is a JSON array of row objects with string values taken from the detail grid.
            // An empty array shows a prompt and saves nothing.
            Dictionary<string, string>[] rowsValues = JSON.Deserialize<Dictionary<string, string>[]>(Values);//gpPriceQueryDetail表格的数据
            if (rowsValues.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>请至少选择一条需要保存的数据！</font>");
            }
            else
            {
                string id = hidId.Text;//业务id
                bool resultUpd = false;//修改状态
                var priceQueryList1 = new List<PMS_INQUIRY_RECORD_DETAIL_1>();//保存修改的数据 
                foreach (var row in rowsValues)
                {
                    PMS_INQUIRY_RECORD_DETAIL_1 priceQueryModel1 = new PMS_INQUIRY_RECORD_DETAIL_1();
                    // A null or empty arrival day becomes 0; any other value goes through
                    // Decimal.Parse, so "7" becomes 7.
                    if (row["ARRIVAL_DAY"] == null || row["ARRIVAL_DAY"] == "")
                    {
                        priceQueryModel1.ARRIVAL_DAY = 0;
                    }
                    else
                    {
                        priceQueryModel1.ARRIVAL_DAY = Decimal.Parse(row["ARRIVAL_DAY"]);
                    }
                    priceQueryModel1.CREATE_DATE = DateTime.Now;
                    // Creation user and time are set on every row at each save, whether the row is
                    // new or already stored.
                    priceQueryModel1.CREATE_USER = new LoginUserInfo().UserID;
                    priceQueryModel1.INQUIRY_ID = id;
                    // A client P_ID is kept as it is; only a null value is replaced with a new
                    // GUID.
                    priceQueryModel1.P_ID = (row["P_ID"] == null) ? DotNetCode.CommonHelper.GetGuid : row["P_ID"];//如果没有旧值，创建guid
                    priceQueryModel1.MATERIAL_ID = row["MATERIAL_ID"];
                    priceQueryModel1.MATERIAL_NAME = row["MATERIAL_NAME"];
                    // Price follows the same rule as arrival day: null or empty gives 0, and
                    // "12.5" gives 12.5.
                    if (row["PRICE"] == null || row["PRICE"] == "")
                    {
                        priceQueryModel1.PRICE = 0;
                    }
                    else
                    {
                        priceQueryModel1.PRICE = Decimal.Parse(row["PRICE"]);
                    }
                    priceQueryModel1.REMARK = row["REMARK"];
                    priceQueryModel1.SEQ_NO = Decimal.Parse("" + num + "");
                    // SOURCE_ID records the plan list selected at the time of the save, not the
                    // one used when the row was loaded.
                    priceQueryModel1.SOURCE_ID = sbxBatchCode.SelectedItem.Text; ;//计划清单
                    priceQueryModel1.SPEC_DSCR = row["SPEC_DSCR"];
                    priceQueryModel1.SUPPLIER_ID = row["SUPPLIER_ID"];
                    priceQueryModel1.SUPPLIER_NAME = row["SUPPLIER_NAME"];
                    priceQueryModel1.TEXTURE_DSCR = row["TEXTURE_DSCR"];
                    priceQueryModel1.SUPPLIER_ID_SELECT = row["SUPPLIER_ID_SELECT"];//存在的供应商ID
                    priceQueryList1.Add(priceQueryModel1);
                }

                if (priceQueryList1.Count == 0)//判空
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>请输入价格！</font>");
                }
                else
                {
                    // The name is rejected when it is empty or holds the literal text "null".
                    // Otherwise it is trimmed before it is saved.
                    if (txtPriceQueryName.Text == "" || txtPriceQueryName.Text == "null")//判空
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>请输入询价名称！</font>");
                    }
                    else
                    {
                        try
                        {
                            // The save passes the plan list, inquiry key, trimmed name and mapped
                            // rows. A false result or an exception shows the same failure message.
                            resultUpd = bll.SavePriceQuery( sbxBatchCode.SelectedItem.Text, id,
            txtPriceQueryName.Text.Trim(),
            priceQueryList1);
                            if (resultUpd == true)
                            {
                                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>保存成功！</font>");
                                gpPriceQueryDetail.GetStore().Reload();//刷新页面
                                // A successful save unlocks editing and submitting. This is how a
                                // new inquiry, which initData left with submit disabled, becomes
                                // submittable.
                                btnAddSave.Disabled = false;
                                btnDelete.Disabled = false;
                                btnSubmit.Disabled = false;
                                btnAddPcureQuerySelect.Visible = true;
                            }
                            else
                            {
                                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
                            }
                        }
                        catch (Exception)
                        {
                            ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 供应商Select保存并关联
        /// </summary>
        /// <param name="Values"></param>
        [Ext.Net.DirectMethod]
        public void AddPcureQuerySelect(string Values)
        {
            // Values holds the rows chosen in the candidate grid. They are added to the inquiry as
            // new detail rows without price, supplier or arrival data.
            Dictionary<string, string>[] rowsValues = JSON.Deserialize<Dictionary<string, string>[]>(Values);//gpPriceQuerySelect表格的数据
            if (rowsValues.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlert("提示", "请至少选择一条需要保存的数据！");
            }
            else
            {
                bool resultUpd = false;//修改状态
                var priceQueryList1 = new List<PMS_INQUIRY_RECORD_DETAIL_1>();//保存修改的数据 
                for (int i = 0; i < rowsValues.Count(); i++)
                {
                    PMS_INQUIRY_RECORD_DETAIL_1 priceQueryModel1 = new PMS_INQUIRY_RECORD_DETAIL_1();
                    //新增
                    priceQueryModel1.INQUIRY_ID = hidId.Text;
                    // A new GUID is always generated here, so a P_ID sent by the client is never
                    // reused on this path.
                    priceQueryModel1.P_ID = DotNetCode.CommonHelper.GetGuid;
                    priceQueryModel1.MATERIAL_ID = rowsValues[i]["MATERIAL_ID"];
                    priceQueryModel1.MATERIAL_NAME = rowsValues[i]["MATERIAL_NAME"];
                    priceQueryModel1.REMARK = rowsValues[i]["REMARK"];
                    priceQueryModel1.SOURCE_ID = sbxBatchCode.SelectedItem.Text; ;//计划清单
                    priceQueryModel1.SPEC_DSCR = rowsValues[i]["SPEC_DSCR"];
                    priceQueryModel1.TEXTURE_DSCR = rowsValues[i]["TEXTURE_DSCR"];
                    priceQueryList1.Add(priceQueryModel1);
                }
                // Exceptions from the save are caught without a message, so a failure shows
                // nothing to the user.
                try
                {
                    string id = hidId.Text;//业务id 
                    // The user id is passed to the business call itself, unlike gpPriceQuerySave,
                    // which sets CREATE_USER on each model.
                    resultUpd = bll.SavePriceQuerySelect(id, txtPriceQueryName.Text.Trim(), new LoginUserInfo().UserID, priceQueryList1);
                    if (resultUpd == true)
                    {
                        ShowMsgHelper.ShowMessageBoxAlert("成功", "<font color='green'>保存成功！</font>");
                        gpPriceQueryDetail.GetStore().Reload();//刷新页面
                    }
                    else
                    {
                        ShowMsgHelper.ShowMessageBoxAlert("失败", "<font color='red'>保存失败！</font>");
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// 删除选中明细
        /// </summary>
        /// <param name="P_ID"></param>
        [Ext.Net.DirectMethod]
        public void DeletePriceQueryDetail(string P_ID)
        {
            try
            {
                bool resultUpd = false;//修改状态
                // The row is deleted by its P_ID within the current inquiry. Success only reloads
                // the grid, while a false result or an exception shows a failure message.
                resultUpd = bll.DeletePriceQueryDetail(P_ID, hidId.Text);
                if (resultUpd == true)
                {
                    gpPriceQueryDetail.GetStore().Reload();//刷新页面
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
        /// 启动流程、提交
        /// </summary>
        [Ext.Net.DirectMethod]
        public void Submit()
        {
            // The order matters. The workflow starts first, and PriceQuerySubmit runs only when it
            // reports Success, so a failed workflow start never marks the inquiry as submitted.
            try
            {
                bool result = false;
                //流程启动
                var procureResult = _bllProcurePriceProcess.StartProcureProcess(hidId.Text,
                    Convert.ToInt32(new LoginUserInfo().UserNum),
                    txtPriceQueryName.Text); //启动流程,业务Id,当前用户，工作流名称

                // Any status other than Success returns early with its own message, and the
                // buttons stay unlocked.
                if (procureResult.Status == PeltaroWf.Engine.Core.Result.WfExecutedStatus.Success)
                {
                    result = bll.PriceQuerySubmit(hidId.Text);//调用bll
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>提交失败，启动审批流程失败！</font>");
                    return;
                }

                if (result == true)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>提交成功，已启动审批流程！</font>");
                    // After a successful submit the buttons are locked, matching the state
                    // initData sets when isSubmit is not "0".
                    btnAddSave.Disabled = true;
                    btnDelete.Disabled = true;
                    btnSubmit.Disabled = true;
                    btnAddPcureQuerySelect.Visible = false;
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>提交失败！</font>");
                }
            }
            catch (Exception)
            {
                // This also covers a UserNum that Convert.ToInt32 cannot parse, and a failure in
                // either business call.
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>提交失败！</font>");
            }
        }
    }
}
