/*
 * Drives the page for creating or editing one spare-part purchase demand: a header form and an
 * editable grid of demand detail lines. On first load the page either fills the form from an
 * existing demand named in the query string or asks the business layer for a new demand ID. The
 * text in tfdDemandID then ties everything together: the header save, the detail store's reads and
 * each newly created detail line all use it. Detail lines start at status 0, and the deletion and
 * status checks below only accept lines still at 0.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace ALSAREL.Site.EAMS.SpareParts
{
    public partial class PurchaseApplicationEdit : PageBase
    {
        bllSparePart _bllSparePart = new bllSparePart();
        string currentUser = new LoginUserInfo().UserID;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only on the full page request; DirectEvent and DirectMethod callbacks skip this, so
            // form values the user has typed are not reset.
            if (!X.IsAjaxRequest)
            {
                // With DemandID present the page edits that demand; without it a fresh ID is
                // shown, and the first Save then takes the add branch.
                if (Request["DemandID"] != null)
                {
                    SetForm(Request["DemandID"]);
                }
                else
                {
                    tfdDemandID.Text = _bllSparePart.GetNewPurchaseDemandID();
                }
                InitDeviceClassification();
            }
        }
        /// <summary>
        /// 初始化设备编码下拉树
        /// </summary>
        private void InitDeviceClassification()
        {
            bllDeviceClassification _bllDeviceCla = new bllDeviceClassification();
            _bllDeviceCla.InitClassifiedDeviceTree(this.tpnlDeviceClassification.Root, currentUser);
        }

        /*DataBind*/

        protected void BindDetail(object sender, StoreReadDataEventArgs e)
        {
            // The detail store reads by whatever demand ID is currently in the form, so it returns
            // nothing until a saved ID is there.
            this.sreDetail.DataSource = _bllSparePart.GetPurchaseDemandDetails(tfdDemandID.Text);
            sreDetail.DataBind();
        }
        protected void BindSpareParts(object sender, StoreReadDataEventArgs e)
        {
            // When the hidden device ID is "100000" or empty the whole spare-part list is loaded;
            // otherwise only the parts linked to that device.
            this.gpnlSpareParts.GetStore().DataSource = (hdnDeviceID.Text.Equals("100000") || string.IsNullOrEmpty(hdnDeviceID.Text)) ? _bllSparePart.GetList() : _bllSparePart.GetListByDeviceID(hdnDeviceID.Text);
            gpnlSpareParts.GetStore().DataBind();
        }

        /*events*/

        protected void Save(object sender, DirectEventArgs e)
        {
            bool isSuccess = false;

            EAM_ATTACHMENT_PUR_DEMAND model = new EAM_ATTACHMENT_PUR_DEMAND();
            model.DEMAND_ID = tfdDemandID.Text;
            model.DEMAND_DSCR = tfdDemandDSCR.Text;
            // Convert.ToDateTime(object) turns a null field value into DateTime.MinValue rather
            // than throwing.
            model.EXPECT_DATE = Convert.ToDateTime(dfdExpectDate.Value);
            model.REMARK = tfdRemark.Text;
            model.CREATE_USER = currentUser;
            // These creation fields are set on both paths, so an update also overwrites them with
            // the current user and time.
            model.CREATE_DATE = DateTime.Now;

            //save for create,to add;else to update.
            if (_bllSparePart.GetPurchaseDemand(model.DEMAND_ID) == null)
            {
                isSuccess = _bllSparePart.AddPurchaseDemand(model);
            }
            else
            {
                isSuccess = _bllSparePart.UpdatePurchaseDemand(model);
            }

            //result
            if (isSuccess)
            {
                ShowMsgHelper.ShowMessageBoxAlert("成功", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }

        /// <summary>
        /// Gets one batch of changed records from the detail store, all with the same action, and
        /// writes each through the business layer.
        /// </summary>
        protected void SaveDetail(object sender, BeforeStoreChangedEventArgs e)
        {
            string jsonData = e.DataHandler.JsonData;
            StoreDataHandler dataHandler = new StoreDataHandler(jsonData);

            List<EAM_ATTACHMENT_PUR_DETAIL> items = dataHandler.ObjectData<EAM_ATTACHMENT_PUR_DETAIL>();
            foreach (EAM_ATTACHMENT_PUR_DETAIL item in items)
            {
                switch (e.Action)
                {
                    case StoreAction.Destroy:
                        _bllSparePart.DeletePurchaseDemandDetail(item);
                        break;
                    case StoreAction.Update:
                        item.CREATE_DATE = DateTime.Now;
                        item.CREATE_USER = currentUser;
                        _bllSparePart.UpdatePurchaseDemandDetail(item);
                        break;
                    case StoreAction.Create:
                        // A new line gets a fresh GUID, the current demand ID and status 0.
                        item.P_ID = CommonHelper.GetGuid;
                        item.DEMAND_ID = tfdDemandID.Text;
                        item.STATUS = 0;
                        item.CREATE_DATE = DateTime.Now;
                        item.CREATE_USER = currentUser;
                        _bllSparePart.AddPurchaseDemandDetail(item);
                        break;
                    default:
                        break;
                }
            }

            //Add items
            if (e.Action != StoreAction.Destroy)
            {
                foreach (EAM_ATTACHMENT_PUR_DETAIL parameters in items)
                {
                    e.ResponseRecords.Add(parameters);
                }
            }
            // Cancelling hands the reply to this handler, since every record has already been
            // saved above.
            e.Cancel = true;
        }

        private void SetForm(string demandID)
        {
            EAM_ATTACHMENT_PUR_DEMAND model = _bllSparePart.GetPurchaseDemand(demandID);
            if (model != null)
            {
                tfdDemandID.Text = model.DEMAND_ID;
                tfdDemandDSCR.Text = model.DEMAND_DSCR;
                tfdRemark.Text = model.REMARK;
                dfdExpectDate.Value = model.EXPECT_DATE;
            }
        }

        /*DirectMethods*/

        [DirectMethod]
        public void DeleteDetail(string pid)
        {
            // The line is read again from storage so the check uses its current status, not the
            // grid's copy.
            EAM_ATTACHMENT_PUR_DETAIL model = _bllSparePart.GetPurchaseDemandDetail(pid);
            if (model != null && model.STATUS == 0)
            {
                _bllSparePart.DeletePurchaseDemandDetail(new EAM_ATTACHMENT_PUR_DETAIL() { P_ID = pid });
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>备件已执行采购或已被删除，不能再删除！</font>");
            }
            // Reloads in either case so the grid shows what is stored.
            this.sreDetail.Reload();
        }

        /// <summary>
        /// Uses the same rule as DeleteDetail and returns "1" when the line exists with status 0,
        /// otherwise an empty string.
        /// </summary>
        [DirectMethod]
        public string ValidDetailStatus(string pid)
        {
            EAM_ATTACHMENT_PUR_DETAIL model = _bllSparePart.GetPurchaseDemandDetail(pid);
            if (model != null && model.STATUS == 0)
            {
                return "1";
            }
            else
            {
                return "";
            }
        }
    }
}
