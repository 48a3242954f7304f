/*
 * Server side of a device repair page. Two trees, departments and device classifications, filter a
 * grid of repair records. A detail window adds repair records, and a cost window attaches cost
 * lines to the repair whose id sits in hdnRepairId. The trees are built once, on the first full
 * request. Every later action arrives as an Ext.Net Ajax event or direct method, calls the shared
 * bllRepair, then shows a notice and reloads the affected grid stores so the client refetches
 * through the ReadData handlers.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;


namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class DeviceRepairRecord : PageBase
    {
        /// <summary>
        /// One business object per page instance serves every handler below, and it is rebuilt with
        /// the page on each request.
        /// </summary>
        private bllRepair _bllRepair = new bllRepair();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Direct events and store reads are Ajax requests, so the trees are built only on the
            // first full load and stay on the client afterwards.
            if (!X.IsAjaxRequest)
            {
                InitDept();
                InitDeviceType();
            }
        }

        protected void RowSelect(object sender, DirectEventArgs e)
        {
        }

        protected void Save_Click(object sender, DirectEventArgs e)
        {
            // hdnJson carries the detail form serialized on the client; the device and the audit
            // fields are then set here, replacing whatever the JSON held for them.
            var repair = JSON.Deserialize<EAM_REPAIR_RECORD>(hdnJson.Text);
            repair.DEVICE_ID = wucChooseDevice.Value;
            repair.DEVICE_NAME = wucChooseDevice.Text;
            repair.CREATE_DATE = DateTime.Now;
            repair.CREATE_USER = new LoginUserInfo().UserID;
            // A return of -1 is treated as failure; any other value, including 0, counts as saved,
            // closes the window and refetches the repair grid.
            if (_bllRepair.SaveDeviceRepair(repair) != -1)
            {
                winDetail.Hide();
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("成功", "<font color='green'>保存成功！</font>");
                gpnlDeviceRepair.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("失败", "<font color='red'>保存失败！</font>");
            }

        }

        protected void sreDeviceRepair_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // Empty strings mean no filter on that tree. Only the first selected node of each tree
            // is used, read from its SORT_ID or ORGANIZATION_ID attribute.
            string DataSort = "";
            if (tpnlDeviceType.SelectedNodes != null)
            {
                if (tpnlDeviceType.SelectedNodes.Count > 0)
                {
                    DataSort = tpnlDeviceType.SelectedNodes[0].Attributes["SORT_ID"].ToString();
                }
            }
            string organizationID = "";
            if (tpnlDept.SelectedNodes != null)
            {
                if (tpnlDept.SelectedNodes.Count > 0)
                {
                    organizationID = tpnlDept.SelectedNodes[0].Attributes["ORGANIZATION_ID"].ToString();
                }
            }
            this.sreDeviceRepair.DataSource = _bllRepair.GetDeviceRepair(DataSort, organizationID);
            sreDeviceRepair.DataBind();
        }

        protected void sreCost_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // Costs are loaded only for the repair whose id the client placed in hdnRepairId.
            if (hdnRepairId.Value != null)
            {
                this.sreCost.DataSource = _bllRepair.GetRepairCostById(hdnRepairId.Value.ToString());
                sreCost.DataBind();
            }
        }

        protected void btnSaveCost_Event(object sender, DirectEventArgs e)
        {
            if (!string.IsNullOrEmpty(hdnRepairId.Value.ToString()))
            {
                EAM_REPAIR_COST Cost = new EAM_REPAIR_COST();
                // Each save builds a new cost line with a fresh id, so repeated clicks add lines
                // rather than replace one.
                Cost.COST_ID = CommonHelper.GetGuid;
                Cost.COST_NAME = tfdCostName.Text;
                // A blank amount is stored as null rather than zero; any other text must parse as
                // a decimal.
                if (!string.IsNullOrEmpty(tfdCostNum.Text.ToString()))
                    Cost.COST_NUM = decimal.Parse(tfdCostNum.Text.ToString());
                else
                    Cost.COST_NUM = null;
                String REMARK = tfdCostRemark.Text;
                // A leading comma is dropped by taking the second comma-separated piece, so ",abc"
                // becomes "abc".
                if (REMARK.StartsWith(","))
                {
                    REMARK = REMARK.Split(',')[1];
                }
                Cost.REMARK = REMARK;
                Cost.REPAIR_ID = (hdnRepairId.Value.ToString());
                Cost.CREATE_DATE = DateTime.Now;
                Cost.CREATE_USER = new LoginUserInfo().UserName;
                // Both stores reload after a change, so the cost list and the repair grid are
                // refetched together.
                if (_bllRepair.InsertRepairCost(Cost) != -1)
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("成功", "<font color='green'>保存成功！</font>");
                    gpnlCost.GetStore().Reload();
                    gpnlDeviceRepair.GetStore().Reload();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("失败", "<font color='red'>保存失败！</font>");
                }

            }
        }

        [DirectMethod]
        public void DeleteCost(string costId)
        {
            if (_bllRepair.DeleteRepairCost(costId) != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("成功", "<font color='green'>删除成功！</font>");
                gpnlCost.GetStore().Reload();
                gpnlDeviceRepair.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("失败", "<font color='red'>删除失败！</font>");
            }
        }




        [DirectMethod]
        public void DeleteRepair(string json)
        {
            // json is an array of selected grid rows, each of which must carry a REPAIR_ID key; an
            // empty array only raises a prompt.
            Dictionary<string, string>[] data = JSON.Deserialize<Dictionary<string, string>[]>(json);
            if (data.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条需要保存的数据");
            }
            else
            {
                bool flag = false;
                foreach (Dictionary<string, string> item in data)
                {
                    string REPAIR_ID = item["REPAIR_ID"];
                    // A row counts as deleted when the call reports more than zero affected rows,
                    // a stricter test than the -1 check used for saves.
                    flag = _bllRepair.DeleteDeviceRepair(REPAIR_ID) > 0 ? true : false;
                }
                if (flag)
                {
                    gpnlDeviceRepair.GetStore().Reload();
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("成功", "<font color='green'>删除成功！</font>");
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("失败", "<font color='red'>删除失败！</font>");
                }
            }
        }

        [DirectMethod]
        public void EditDeviceRepair(string id)
        {
            // Loads the device with this id into the chooser, which Save_Click later reads for
            // DEVICE_ID and DEVICE_NAME.
            wucChooseDevice.SetDeviceById(id);
        }

        public void InitDept()
        {
            bllOrganizaManage _bll = new bllOrganizaManage();
            // Fills the department tree under its root; sreDeviceRepair_ReadData reads an
            // ORGANIZATION_ID attribute from these nodes.
            _bll.InitTree(tpnlDept.Root);
        }

        public void InitDeviceType()
        {
            bllDeviceClassification _bll = new bllDeviceClassification();
            // Fills the classification tree under its root; sreDeviceRepair_ReadData reads a
            // SORT_ID attribute from these nodes.
            _bll.InitDeviceClassificationTree(this.tpnlDeviceType.Root);
        }

    }


}
