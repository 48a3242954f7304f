/*
 * Code-behind for a page that keeps one measurement entry per device, listed in a grid filtered by
 * a department tree. On the first full request Page_Load builds the tree, and sreMeasure_ReadData
 * then binds the entries for the selected node. Save_Click merges the client's JSON with the
 * department and device controls, then inserts or updates depending on whether P_ID is empty.
 * After either write it pushes INSPECTION_CYCLE to the device by its number. DeleteClick removes
 * the selected rows by P_ID, and every handler shares the one _bllInspect instance held by the
 * page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using ALSAREL.Core.Model.EAMS;
using Ext.Net;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class MeasureEquipment : System.Web.UI.Page
    {
        bllInspect _bllInspect = new bllInspect();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Ajax direct events skip this, so the tree is built only on the initial page load.
            if (!X.IsAjaxRequest)
            {
                InitDeptTree();
            }
        }

        protected void sreMeasure_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // Stays empty when no node is selected, and the empty id is passed to GetDeviceMeasure
            // as is.
            string strDeptId = "";
            if (tpnlDept.SelectedNodes != null)
            {
                if (tpnlDept.SelectedNodes.Count > 0)
                {
                    strDeptId = tpnlDept.SelectedNodes[0].Attributes["ORGANIZATION_ID"].ToString();
                }
            }
            List<EAM_DEVICE_MEASURE_CUSTOM> measureList = _bllInspect.GetDeviceMeasure(strDeptId);
            this.sreMeasure.DataSource = measureList;
            this.sreMeasure.DataBind();
        }

        protected void Save_Click(object sender, DirectEventArgs e)
        {
            // hdnJson carries the detail form serialized on the client; department and device are
            // then overwritten from their own controls.
            EAM_DEVICE_MEASURE m = JSON.Deserialize<EAM_DEVICE_MEASURE>(this.hdnJson.Text);
            m.INSPECT_DEPT_ID = this.sbxInspectDept.SelectedItem.Value;
            m.INSPECT_DEPT_NAME = this.sbxInspectDept.SelectedItem.Text;
            m.DEVICE_NO = this.wucChooseDevice.Value;
            m.DEVICE_NAME = this.wucChooseDevice.Text;


            // The device is resolved by number; if none is found the user is warned and nothing is
            // written.
            EAM_DEVICE_INFO device = _bllInspect.GetDeviceIdByNo(m.DEVICE_NO);
            if (device == null)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "请选择设备！");
                return;
            }

            // -1 is the failure marker tested after the insert or update.
            int rb = -1;

            // An empty P_ID marks a new entry, which gets a fresh GUID plus creation time and
            // user.
            if (string.IsNullOrEmpty(m.P_ID))
            {
                m.P_ID = CommonHelper.GetGuid;
                m.CREATE_DATE = DateTime.Now;
                m.CREATE_USER = new PageBase.LoginUserInfo().UserName;
                m.DEVICE_ID = device.P_ID;
                // Looked up by device number, so a device that already has an entry shows a notice
                // instead of being inserted twice.
                if (_bllInspect.GetDeviceMeasureById(m.DEVICE_NO) == null)
                {
                    rb = _bllInspect.AddDeviceMeasure(m);
                    // The cycle goes through its text form, so it must read as a whole number,
                    // e.g. 12 becomes "12" and then 12.
                    _bllInspect.UpdateDeviceSpecialInspectionCycleByDeviceNo(m.DEVICE_NO, int.Parse(m.INSPECTION_CYCLE.ToString()));
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>该设备已添加！</font>");
                    return;
                }
            }
            else
            {
                // DEVICE_ID is taken from the lookup again, so a changed device choice is stored
                // with its matching id.
                m.DEVICE_ID = device.P_ID;
                m.MODIFY_DATE = DateTime.Now;
                m.MODIFY_USER = new PageBase.LoginUserInfo().UserName;
                rb = _bllInspect.UpdateDeviceMeasure(m);
                _bllInspect.UpdateDeviceSpecialInspectionCycleByDeviceNo(m.DEVICE_NO, int.Parse(m.INSPECTION_CYCLE.ToString()));
            }

            // On success the grid's store is reloaded and the detail window is closed.
            if (rb != -1)
            {
                this.gpnlMeasure.GetStore().Reload();
                this.winDetail.Hide();
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
            }
        }

        [DirectMethod()]
        public void SetDevice(string deviceId)
        {
            // Lets client script set the device chooser from a device id.
            this.wucChooseDevice.SetDeviceById(deviceId);
        }

        /// <summary>
        /// 初始化部门树
        /// </summary>
        public void InitDeptTree()
        {
            bllOrganizaManage bll = new bllOrganizaManage();
            // sreMeasure_ReadData expects the selected node to carry an ORGANIZATION_ID attribute.
            bll.InitTree(this.tpnlDept.Root);
        }

        /// <summary>
        /// 移除
        /// </summary>
        /// <param name="json"></param>
        [DirectMethod()]
        public void DeleteClick(string json)
        {
            //将JSON反序列化为一个字典数组
            Dictionary<string, string>[] list = JSON.Deserialize<Dictionary<string, string>[]>(json);

            // With no rows selected the user is alerted and the delete is never called.
            if (list.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条需要保存的数据");

                return;
            }

            bool isSucc = false;

            List<string> PIDs = new List<string>();
            // Every row must hold a P_ID key; the dictionary indexer throws if one lacks it.
            foreach (var item in list)
            {
                //取出字典中key为P_ID的值
                string id = item["P_ID"];
                PIDs.Add(id);
            }

            // Any positive count means success; zero rows removed is reported as failure.
            if (_bllInspect.DeleteDeviceMeasure(PIDs) > 0)
            {
                isSucc = true;
            }

            if (isSucc)
            {
                //刷新GridPanel
                this.gpnlMeasure.GetStore().Reload();
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>删除成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>删除失败！</font>");
            }
        }

        protected void InitInspectDept(object sender, StoreReadDataEventArgs e)
        {
            // Fills the inspection department select box.
            List<EAM_INSPECT_DEPT> list = _bllInspect.GetInspectDept();
            Ext.Net.Store store = this.sbxInspectDept.GetStore();
            store.DataSource = list;
            store.DataBind();
        }

        protected void sreInspectType_ReadData(object sender, StoreReadDataEventArgs e)
        {
            bllDictionary _bllDic = new bllDictionary();
            // Inspection type options come from the dictionary lookup keyed by these two strings.
            this.sreInspectType.DataSource = _bllDic.GetDictionary("EAM_INSPECT", "INSPECT_TYPE");
            this.sreInspectType.DataBind();
        }
    }
}
