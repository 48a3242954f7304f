/*
 * Edits one fault record identified by the P_ID query value, for the device named by DeviceID.
 * Both values are copied into hidden fields on every request. On the first non-Ajax request
 * loadFaultyDangerByID fills the form, while the sort, fault-number and device combo stores bind
 * themselves through their Load and ReadData handlers. A status combo controls whether the
 * handling fields are visible, and btnEditDangerSave_Click reads the form back into a record and
 * saves it through bllFault.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetUI;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultLatentEditPage : System.Web.UI.Page
    {
        private ALSAREL.Core.Bussiness.EAMS.bllFault _bllFault = new Core.Bussiness.EAMS.bllFault();
        private ALSAREL.Core.Bussiness.EAMS.bllDevice _bllDevice = new Core.Bussiness.EAMS.bllDevice();
        /// <summary>
        /// Filled only by the save handler; each request gets a new page instance, so nothing
        /// carries over between requests.
        /// </summary>
        EAM_FAULT_RECORD FaultyRecord = new EAM_FAULT_RECORD();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both query values must be present on every request, Ajax calls included; a missing
            // DeviceID or P_ID makes ToString throw.
            hdnDeviceID.Text = Request.QueryString["DeviceID"].ToString();   //设备主键
            P_ID.Text = Request.QueryString["P_ID"].ToString();  //隐患记录P_ID
            if (!X.IsAjaxRequest)
            {
                loadFaultyDangerByID(P_ID.Text);
            }
            // With status "0" selected, the end date and handling fields are hidden on each
            // request; only the select handler below shows them again.
            if (cbxState.SelectedItem.Value == "0")
            {
                dateEND_DATE.Hidden = true;
                txtREASON.Hidden = true;
                txtFAULTY_HANDLE.Hidden = true;
                txtLESSON.Hidden = true;
                txtACTION.Hidden = true;
                txtHANDLE_USER.Hidden = true;
                dateHANDLE_DATE.Hidden = true;
            }

        }

        //状态改变时加载相应的
        protected void cbxState_DirectSelect(object sender, DirectEventArgs e)
        {
            // Only value "1" reveals the fields; any other selection leaves their visibility
            // unchanged.
            if (cbxState.SelectedItem.Value == "1")
            {
                dateEND_DATE.Hidden = false;
                txtREASON.Hidden = false;
                txtFAULTY_HANDLE.Hidden = false;
                txtLESSON.Hidden = false;
                txtACTION.Hidden = false;
                txtHANDLE_USER.Hidden = false;
                dateHANDLE_DATE.Hidden = false;
            }
        }

        //通过ID加载
        private void loadFaultyDangerByID(string p_id)
        {
            EAM_FAULT_RECORD dtFaultyRecord = _bllFault.getEAM_FaultyRecordByPID(p_id);
            txtP_ID.Text = dtFaultyRecord.P_ID;//主键
            cbxSORT_ID.SelectedItem.Value = dtFaultyRecord.SORT_ID;//分类编号
            //设备
            Ext.Net.ListItem itemDevice = new Ext.Net.ListItem();
            itemDevice.Text = dtFaultyRecord.DEVICE_NAME;
            itemDevice.Value = dtFaultyRecord.DEVICE_ID;
            cbxDEVICE.Items.Add(itemDevice);
            cbxFAULTY_ID.Text = dtFaultyRecord.FAULTY_ID;//故障编号
            // Dates are shown through DateTime.ToString, so the text follows the server culture,
            // and the same text is parsed back with Convert.ToDateTime on save.
            dateSTART_DATE.Text = dtFaultyRecord.START_DATE.ToString();//开始时间
            dateEND_DATE.Text = dtFaultyRecord.END_DATE.ToString();
            txtFAULTY_HANDLE.Text = dtFaultyRecord.FAULTY_HANDLE;//故障处理
            txtHANDLE_USER.Text = dtFaultyRecord.HANDLE_USER;//处理人
            dateHANDLE_DATE.Text = dtFaultyRecord.HANDLE_DATE.ToString();//处理时间
            txtCREATE_USER.Text = dtFaultyRecord.CREATE_USER;//登记人
            txtCREATE_DATE.Text = dtFaultyRecord.CREATE_DATE.ToString();//登记时间
            txtREMARK.Text = dtFaultyRecord.REMARK;//备注
        }

        //加载隐患类型
        private void LoadDangerCBXSort()
        {
            storeSort.DataSource = _bllFault.getEAM_FaultSort();
            storeSort.DataBind();
        }

        //加载故障编号
        private void loadDangetFaultyID()
        {
            storeFaulty.DataSource = _bllFault.getEAM_Faulty();
            storeFaulty.DataBind();
        }

        /// <summary>
        /// Each store binds both when it loads with the page and when the client asks it to read
        /// again, so both handlers call the same loader.
        /// </summary>
        protected void storeSort_Load(object sender, EventArgs e)
        {
            LoadDangerCBXSort();
        }

        protected void storeSort_ReadData(object sender, StoreReadDataEventArgs e)
        {
            LoadDangerCBXSort();
        }

        protected void storeFaulty_Load(object sender, EventArgs e)
        {
            loadDangetFaultyID();
        }

        protected void storeFaulty_ReadData(object sender, StoreReadDataEventArgs e)
        {
            loadDangetFaultyID();
        }

        protected void StoreDEVICE_ReadData(object sender, StoreReadDataEventArgs e)
        {
            List<EAM_DEVICE_INFO> model = new List<EAM_DEVICE_INFO>();
            // The device store holds only the single device named by hdnDeviceID, wrapped in a
            // one-element list for binding.
            model.Add(_bllDevice.GetDeviceInfoByPID(hdnDeviceID.Text));
            this.StoreDEVICE.DataSource = model;
            this.StoreDEVICE.DataBind();
        }

        protected void StoreDEVICE_Load(object sender, EventArgs e)
        {
            List<EAM_DEVICE_INFO> model = new List<EAM_DEVICE_INFO>();
            model.Add(_bllDevice.GetDeviceInfoByPID(hdnDeviceID.Text));
            this.StoreDEVICE.DataSource = model;
            this.StoreDEVICE.DataBind();
        }

        protected void btnEditDangerSave_Click(object sender, EventArgs e)
        {
            FaultyRecord.P_ID = P_ID.Text;
            FaultyRecord.SORT_ID = cbxSORT_ID.SelectedItem.Value;
            FaultyRecord.DEVICE_ID = cbxDEVICE.SelectedItem.Value;
            FaultyRecord.DEVICE_NAME = cbxDEVICE.SelectedItem.Text;
            FaultyRecord.FAULTY_ID = cbxFAULTY_ID.Text;
            FaultyRecord.START_DATE = Convert.ToDateTime(dateSTART_DATE.Text);
            // Empty end and handling dates are left unset rather than parsed, because
            // Convert.ToDateTime throws on an empty string.
            if (!string.IsNullOrEmpty(dateEND_DATE.Text))
            {
                FaultyRecord.END_DATE = Convert.ToDateTime(dateEND_DATE.Text);
            }
            FaultyRecord.FAULTY_HANDLE = txtFAULTY_HANDLE.Text;
            FaultyRecord.HANDLE_USER = txtHANDLE_USER.Text;
            if (!string.IsNullOrEmpty(dateHANDLE_DATE.Text))
            {
                FaultyRecord.HANDLE_DATE = Convert.ToDateTime(dateHANDLE_DATE.Text);
            }
            FaultyRecord.REMARK = txtREMARK.Text;
            // The status value is parsed as a decimal, so the combo must have a numeric selection
            // here.
            FaultyRecord.STATUS = decimal.Parse(cbxState.SelectedItem.Value);
            // updateEAM_FaultyRecord returns an affected count; only a count above zero is
            // reported as saved.
            if (_bllFault.updateEAM_FaultyRecord(FaultyRecord) > 0)
            {
                X.Msg.Alert("提示", "保存成功！").Show();
            }
            else
            {
                X.Msg.Alert("提示", "保存失败！").Show();
            }
        }
    }
}
