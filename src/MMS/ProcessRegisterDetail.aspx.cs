/*
 * Records progress entries against one manufacturing process step and lists them. The step id
 * arrives as the ID query value and is kept in the hdnId hidden field across Ext.Net ajax calls.
 * RegsiterProcess saves an entry. When the entry's status is Yes, it also marks the step done with
 * the worked time and rebuilds the quality inspection instruction for the step's order.
 * DeleteRegister removes an entry and reloads the grid.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;

namespace ALSAREL.Site.MMS
{
    public partial class ProcessRegisterDetail : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // ID must be present, and a missing value throws. Later ajax calls read hdnId
                // instead of the query string.
                hdnId.Text = Request.QueryString["ID"].ToString();
            }
        }

        /// <summary>
        /// Called by the store on load and on every Reload, always using the id held in hdnId.
        /// </summary>
        protected void sreProcess_ReadData(object sender, StoreReadDataEventArgs e)
        {
            bllManufacture _bllManufacture = new bllManufacture();
            System.Data.DataTable dtResult = _bllManufacture.GetProcessRegisterData(hdnId.Text);
            sreProcess.DataSource = dtResult;
            sreProcess.DataBind();
        }

        /// <summary>
        /// A step counts as complete whenever GetProcessRegisterComplete returns any record for it.
        /// </summary>
        public bool IsComplete(string id)
        {
            bllManufacture bll = new bllManufacture();
            var model = bll.GetProcessRegisterComplete(id);
            if (model != null)
                return true;
            else return false;
        }

        [DirectMethod]
        public bool RegsiterProcess()
        {
            // Status value that marks the step as finished.
            int DO = (int)YesOrNo.Yes;
            MMS_ORDER_PROCESS_REGISTER m = new MMS_ORDER_PROCESS_REGISTER();
            m.P_ID = CommonHelper.GetGuid;
            m.PROCESS_P_ID = hdnId.Text;
            m.REGISTER_CONTENT = tarContent.Text;
            m.REGISTER_DATE = DateTime.Now;
            m.REGISTER_USER = new LoginUserInfo().UserName;
            // The combo box value must parse as a decimal, so an empty selection throws.
            m.STATUS = decimal.Parse(cbxStatus.SelectedItem.Value.ToString());
            // Once a step is complete, no further entries are saved and the user gets a notice
            // instead.
            if (!IsComplete(m.PROCESS_P_ID))
            {
                bllManufacture _bllManufacture = new bllManufacture();
                bool optionResult = _bllManufacture.AddProcessRegisterData(m) > 0;
                if (optionResult && m.STATUS == DO)
                {
                    decimal time = 0;
                    // An empty time field records 0 hours, and the step gets status 1 in both
                    // cases.
                    if (tfdTime.Value != null)
                    {
                        time = decimal.Parse(tfdTime.Value.ToString());
                        _bllManufacture.UpdateProcessStatus(hdnId.Text, decimal.One, time);
                    }
                    else
                    {
                        time = 0;
                        _bllManufacture.UpdateProcessStatus(hdnId.Text, decimal.One, time);
                    }
                    // The step's order supplies the material to inspect, and its whole
                    // MATERIAL_NUM becomes the test quantity.
                    MMS_ORDER m_Order = _bllManufacture.GetTaskByProcessId(hdnId.Text);
                    QMS_INSTRUCTION m_QmsInstruction = new QMS_INSTRUCTION();
                    m_QmsInstruction.ITEM_ID = hdnId.Text;
                    m_QmsInstruction.MATERIAL_ID = m_Order.MATERIAL_ID;
                    m_QmsInstruction.MATERIAL_NAME = m_Order.MATERIAL_NAME;
                    m_QmsInstruction.MATERIAL_NUM = m_Order.MATERIAL_NUM;
                    m_QmsInstruction.ORDER_ID = m_Order.ORDER_ID;
                    m_QmsInstruction.ORDER_TYPE = 2;
                    m_QmsInstruction.P_ID = CommonHelper.GetGuid;
                    m_QmsInstruction.SEQ_NO = 1;
                    m_QmsInstruction.STATUS = 0;//未检验
                    m_QmsInstruction.TEST_NUM = m_Order.MATERIAL_NUM;
                    m_QmsInstruction.TEXTURE_DSCR = m_Order.TEXTURE_DSCR;
                    m_QmsInstruction.SPEC_DSCR = m_Order.SPEC_DSCR;
                    m_QmsInstruction.CREATE_DATE = DateTime.Now;
                    m_QmsInstruction.CREATE_USER = new LoginUserInfo().UserID;
                    // The delete runs with the same object before the add. The add's result is not
                    // checked, so only the register save decides the returned value.
                    _bllManufacture.DeleteQmsInstruction(m_QmsInstruction);
                    int optionInstruction = _bllManufacture.AddQmsInstruction(m_QmsInstruction);
                }
                return optionResult;
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>工序已完成，无法再登记！</font>");
                return false;
            }
        }

        /// <summary>
        /// 删除登记
        /// </summary>
        [DirectMethod]
        public void DeleteRegister(string id)
        {
            bllManufacture _bllManufacture = new bllManufacture();
            bool optionResult = _bllManufacture.DeleteProcessRegister(id) > 0;
            if (optionResult)
            {
                // Reload makes the store call sreProcess_ReadData again, so the grid no longer
                // shows the deleted row.
                gpnlProcess.GetStore().Reload();
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("成功", "<font color='green'>删除成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("失败", "<font color='red'>删除失败！</font>");
            }
        }
    }
}
