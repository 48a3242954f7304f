/*
 * Lists delivery instructions and, for one delivery, its cost rows, file transfer records,
 * cost-to-delivery links and attachments. The delivery number lives in the hdnDeliveryNo hidden
 * field. BindDeliveryInstruction fills it from a workflow process when ProcessInstanceID is in the
 * query string, and every other read and save handler keys its queries or new rows off that field.
 * Without ProcessInstanceID, the page lists instructions in a date range instead. ViewDelivery and
 * SaveCostList work as a pair through hdCostPID, which ViewDelivery must set before SaveCostList
 * can save links.
 */
namespace ALSAREL.Site.MKM.ProductSend
{
    using ALSAREL.Component.Tools.DotNetCode;
    using ALSAREL.Component.Tools.DotNetUI;
    using ALSAREL.Core.Bussiness.MKM;
    using ALSAREL.Core.Bussiness.WFS;
    using ALSAREL.Core.Model;
    using ALSAREL.Site.UserControls;
    using Ext.Net;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using Unit = System.Web.UI.WebControls.Unit;

    public class DeliveryRecordList : PageBase
    {
        private bllProductSendInstruction _bllProductSendInstruction = new bllProductSendInstruction();
        protected HtmlForm form1;
        protected GridPanel gpDeliveryList;
        protected GridPanel gpnlDeliveryInstruction;
        protected GridPanel gpnlDeliveryList;
        protected GridPanel gpnlDeliveryOrg;
        protected GridPanel gpnlFileList;
        protected GridView GridView1;
        protected GridView GridView2;
        protected GridView GridView3;
        protected GridView GridView4;
        protected GridView GridView5;
        protected Window DeliveryListWin;
        protected Panel panelFile;
        protected Button btnSaveFile;
        protected Hidden hdCostPID;
        protected DateField dfdEnd;
        protected DateField dfdStart;
        protected PagingToolbar PagingToolBar1;
        protected PagingToolbar PagingToolBar2;
        protected PagingToolbar PagingToolBar3;
        protected PagingToolbar PagingToolBar4;
        protected PagingToolbar PagingToolBar5;
        protected TabPanel TabPanel1;
        protected Panel pnlSouth;
        /// <summary>
        /// Resolved once when the page object is constructed, so each request stamps saved rows
        /// with the user logged in for that request.
        /// </summary>
        private string currentUser = new PageBase.LoginUserInfo().UserID;
        protected Hidden hdnDeliveryNo;
        protected UserControls.wucAttachmentUploaderExtend wucAttachmentUploaderExtend;

        private bllDeliveryProcess _bllDeliveryProcess = new bllDeliveryProcess();

        /// <summary>
        /// Runs both as the instruction store's read handler and directly from Page_Load with null
        /// arguments; neither argument is used, so both paths behave the same.
        /// </summary>
        protected void BindDeliveryInstruction(object sender, StoreReadDataEventArgs e)
        {
            string qryInstanceID = base.Request.QueryString["ProcessInstanceID"];
            if (qryInstanceID == null)
            {
                // Both dates are sent as yyyy-MM-dd strings, so only the day part of each date
                // field reaches the query.
                var dtInstruction = this._bllProductSendInstruction.GetTableForRecord(
                    Convert.ToDateTime(this.dfdStart.Value).ToString("yyyy-MM-dd"),
                    Convert.ToDateTime(this.dfdEnd.Value).ToString("yyyy-MM-dd")
                );
                this.gpnlDeliveryInstruction.GetStore().DataSource = dtInstruction;
                this.gpnlDeliveryInstruction.GetStore().DataBind();

                // Only on the first full page load does the attachment uploader follow the first
                // listed instruction's DELIVERY_NO. Later store reads leave it on the delivery it
                // already shows, and an empty result leaves it untouched.
                if (!IsPostBack)
                {
                    if (dtInstruction.Rows.Count > 0)
                    {
                        this.wucAttachmentUploaderExtend.ObjectID = dtInstruction.Rows[0]["DELIVERY_NO"].ToString();
                        this.wucAttachmentUploaderExtend.RefreshAttachments();
                    }
                }
            }
            else
            {
                //从流程中获取
                this.pnlSouth.Height = Unit.Pixel(400);
                // hdnDeliveryNo must be set before the store reloads below, because their read
                // handlers query by it.
                int processInstanceID = int.Parse(base.Request.QueryString["ProcessInstanceID"]);
                bllDeliveryProcess process = new bllDeliveryProcess();
                this.hdnDeliveryNo.Text = process.GetProcess(processInstanceID).RECORDGUID;
                this.gpnlDeliveryInstruction.GetStore().DataSource = this._bllProductSendInstruction.GetDeliveryList(this.hdnDeliveryNo.Text);
                this.gpnlDeliveryInstruction.GetStore().DataBind();

                // Reloading these stores makes their read handlers query again with the delivery
                // number just stored.
                this.gpnlDeliveryOrg.GetStore().Reload();
                this.gpnlDeliveryList.GetStore().Reload();

                this.gpnlFileList.GetStore().Reload();

                //是否隐藏时间查询
                this.dfdStart.Hidden = true;
                this.dfdEnd.Hidden = true;

                this.wucAttachmentUploaderExtend.ObjectID = this.hdnDeliveryNo.Text;
                this.wucAttachmentUploaderExtend.RefreshAttachments();
            }
        }

        /// <summary>
        /// Loads the cost rows for the delivery in hdnDeliveryNo; SaveDeliveryList edits the same
        /// grid and reloads it afterwards.
        /// </summary>
        protected void BindDeliveryList(object sender, StoreReadDataEventArgs e)
        {
            this.gpnlDeliveryList.GetStore().DataSource = this._bllProductSendInstruction.GetCost(this.hdnDeliveryNo.Text);
            this.gpnlDeliveryList.GetStore().DataBind();
        }

        protected void BindFileList(object sender, StoreReadDataEventArgs e)
        {
            this.gpnlFileList.GetStore().DataSource = this._bllProductSendInstruction.GetFileListByDeliveryNo(this.hdnDeliveryNo.Text);
            this.gpnlFileList.GetStore().DataBind();
        }

        /// <summary>
        /// Besides loading the delivery rows, each read points the attachment uploader at
        /// hdnDeliveryNo, so the attachments stay in step with the delivery shown.
        /// </summary>
        protected void gpnlDeliveryOrgReadData(object sender, StoreReadDataEventArgs e)
        {
            this.gpnlDeliveryOrg.GetStore().DataSource = this._bllProductSendInstruction.GetDeliveryList(this.hdnDeliveryNo.Text);
            this.gpnlDeliveryOrg.GetStore().DataBind();

            this.wucAttachmentUploaderExtend.ObjectID = this.hdnDeliveryNo.Text;
            this.wucAttachmentUploaderExtend.RefreshAttachments();
        }

        /// <summary>
        /// Ajax requests skip this so the user's chosen dates are not reset. A full load sets the
        /// range from one month before today up to today and binds the instructions at once.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                this.dfdStart.Value = DateTime.Today.AddMonths(-1);
                this.dfdEnd.Value = DateTime.Today;
                this.BindDeliveryInstruction(null, null);
            }
        }

        /// <summary>
        /// Called from the client with a cost row's COST_PID. Fills the popup grid with all
        /// delivery rows for the current delivery, ticks the rows already linked to that cost, and
        /// remembers the cost in hdCostPID for SaveCostList.
        /// </summary>
        [DirectMethod]
        public void ViewDelivery(string COST_PID)
        {
            this.gpDeliveryList.GetStore().DataSource = _bllProductSendInstruction.GetDeliveryList(this.hdnDeliveryNo.Text);
            this.gpDeliveryList.GetStore().DataBind();

            if (!string.IsNullOrEmpty(COST_PID))
            {
                // Clearing first means rows picked for a previous cost do not stay selected; the
                // LIST_PID values serve as the grid record IDs to select.
                gpDeliveryList.GetSelectionModel().DeselectAll();
                var list = _bllProductSendInstruction.GetCostDeliveryRelation(COST_PID);
                gpDeliveryList.GetSelectionModel()
                    .Select(list.Select(x => x.LIST_PID).ToArray());
            }

            // An empty COST_PID stored here makes a later SaveCostList stop at its check.
            this.hdCostPID.Value = COST_PID;
            DeliveryListWin.Show();
        }

        [DirectMethod]
        public void SaveCostList(string Values)
        {
            // Shows a "please select a delivery record first" notice and saves nothing when no
            // cost was chosen through ViewDelivery.
            if (string.IsNullOrEmpty(hdCostPID.Value.ToString()))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请先选择发货记录！");
                return;
            }

            var relation = new List<MKM_DELIVERY_COST_LIST>();
            StoreDataHandler dataHandler = new StoreDataHandler(Values);
            List<MKM_DELIVERY_LIST> options = dataHandler.ObjectData<MKM_DELIVERY_LIST>();
            foreach (var model in options)
            {
                relation.Add(new MKM_DELIVERY_COST_LIST
                {
                    COST_PID = hdCostPID.Value.ToString(),
                    LIST_PID = model.P_ID
                });
            }

            int result = _bllProductSendInstruction.SetCostDeliveryRelation(relation);

            ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "保存成功！");
        }

        /// <summary>
        /// Handles the cost grid's batch sync, where every record in the JSON gets the single
        /// action in e.Action. Updates overwrite CREATE_DATE and CREATE_USER with the current time
        /// and user. Creates also take DELIVERY_NO from hdnDeliveryNo, so new costs attach to the
        /// delivery on screen.
        /// </summary>
        protected void SaveDeliveryList(object sender, BeforeStoreChangedEventArgs e)
        {
            string str = e.DataHandler.JsonData;

            StoreDataHandler dataHandler = new StoreDataHandler(str);
            List<MKM_DELIVERY_COST> options = dataHandler.ObjectData<MKM_DELIVERY_COST>();
            foreach (MKM_DELIVERY_COST model in options)
            {
                switch (e.Action)
                {
                    case StoreAction.Destroy:
                        this._bllProductSendInstruction.DeleteCost(model);
                        break;

                    case StoreAction.Update:
                        model.CREATE_DATE = DateTime.Now;
                        model.CREATE_USER = currentUser;
                        this._bllProductSendInstruction.UpdateCost(model);
                        break;

                    case StoreAction.Create:
                        model.CREATE_USER = currentUser;
                        model.CREATE_DATE = DateTime.Now;
                        model.DELIVERY_NO = this.hdnDeliveryNo.Text;
                        this._bllProductSendInstruction.AddCost(model);
                        break;
                }
            }
            if (e.Action != StoreAction.Destroy) //删除时候不能返回数据，不然前端会再次向数据库发送删除请求
            {
                options.ForEach(x => e.ResponseRecords.Add(x));
            }

            //刷新gird数据
            this.gpnlDeliveryList.GetStore().Reload();
            this.gpnlDeliveryList.GetSelectionModel().DeselectAll();
            // Cancel marks the change as handled here, so the store skips its own per-record
            // change handling after this method.
            e.Cancel = true;
            ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "保存成功！");
        }

        /// <summary>
        /// Follows the same flow as SaveDeliveryList, but for file transfer records. Created
        /// records also get a fresh P_ID from CommonHelper.GetGuid before they are added, and that
        /// key goes back to the client with the response records.
        /// </summary>
        protected void SaveFileList(object sender, BeforeStoreChangedEventArgs e)
        {
            string str = e.DataHandler.JsonData;

            StoreDataHandler dataHandler = new StoreDataHandler(str);
            List<MKM_FILE_TRANSFER_RECORD> options = dataHandler.ObjectData<MKM_FILE_TRANSFER_RECORD>();
            foreach (MKM_FILE_TRANSFER_RECORD model in options)
            {
                switch (e.Action)
                {
                    case StoreAction.Destroy:
                        this._bllProductSendInstruction.DeleteFileTransferRecord(model);
                        break;

                    case StoreAction.Update:
                        model.CREATE_DATE = DateTime.Now;
                        model.CREATE_USER = currentUser;
                        this._bllProductSendInstruction.UpdateFileTransferRecord(model);
                        break;

                    case StoreAction.Create:
                        model.P_ID = CommonHelper.GetGuid;
                        model.CREATE_USER = currentUser;
                        model.CREATE_DATE = DateTime.Now;
                        model.DELIVERY_NO = this.hdnDeliveryNo.Text;
                        this._bllProductSendInstruction.AddFileTransferRecord(model);
                        break;
                }
            }
            if (e.Action != StoreAction.Destroy) //删除时候不能返回数据，不然前端会再次向数据库发送删除请求
            {
                options.ForEach(x => e.ResponseRecords.Add(x));
            }

            //刷新gird数据
            this.gpnlFileList.GetStore().Reload();
            this.gpnlFileList.GetSelectionModel().DeselectAll();
            e.Cancel = true;
            ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "保存成功！");
        }
        protected void BindDeliveryCostList(object sender, StoreReadDataEventArgs e)
        {
        }
    }
}
