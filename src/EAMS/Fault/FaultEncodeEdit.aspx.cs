/*
 * Edits an existing fault code whose P_ID arrives in the query string. On the first request it
 * reads the record, fills the form and binds the fault level store. On save it rebuilds an
 * EAM_FAULT from the editable fields and P_ID and updates it through bllFault. SORT_ID and the
 * create fields are not set on the object sent for update.
 */
using System;
using Ext.Net;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.WELVALIA;

namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultEncodeEditPage : System.Web.UI.Page
    {
        private bllFault _bllFault = new bllFault();
        private EAM_FAULT FaultyNcodeEdit = new EAM_FAULT();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling only on the first request keeps the values the user typed from being
            // overwritten by stored ones on the save postback.
            if (!IsPostBack)
            {
                P_ID.Text = Request.QueryString["P_ID"].ToString();

                loadFaulty(P_ID.Text);

                //绑定故障级别
                BindFaultLevel();
          }
        }
        private void loadFaulty(string pid)
        {
            // The record is used without a check, so the P_ID must match a stored fault.
            EAM_FAULT m = _bllFault.getEAM_FaultyByPID(pid);

            P_ID.Text = m.P_ID;
            P_ID.ReadOnly = true;
            FAULTY_NAME.Text = m.FAULTY_NAME;
            // The level value is set before BindFaultLevel fills the level store.
            FAULTY_LEVEL.SelectedItem.Value = m.FAULTY_LEVEL;
            FAULTY_DSCR.Text = m.FAULTY_DSCR;
            FAULTY_HANDLE.Text = m.FAULTY_HANDLE;
            FAULTY_REASON.Text = m.FAULTY_REASON;
            SEQ.Text = m.SEQ.ToString();
        }

        protected void btnEncodeEditSave_Click(object sender, EventArgs e)
        {
            // The read-only P_ID field identifies which record the update targets.
            FaultyNcodeEdit.P_ID = P_ID.Text;
            FaultyNcodeEdit.FAULTY_NAME = FAULTY_NAME.Text;
            FaultyNcodeEdit.FAULTY_LEVEL = FAULTY_LEVEL.SelectedItem.Value;
            FaultyNcodeEdit.FAULTY_DSCR = FAULTY_DSCR.Text;
            FaultyNcodeEdit.FAULTY_HANDLE = FAULTY_HANDLE.Text;
            FaultyNcodeEdit.FAULTY_REASON = FAULTY_REASON.Text;

            // An empty SEQ field is saved as 0; otherwise the text is parsed as a decimal.
            FaultyNcodeEdit.SEQ = Decimal.Parse(SEQ.Text.ToString() == "" ? "0" : SEQ.Text.ToString());


            // As on the add page, any result of 0 or more counts as success.
            if (_bllFault.updateEAM_Faulty(FaultyNcodeEdit) > -1)
            {
                X.Msg.Alert("提示", "保存成功!").Show(); ;
                X.Js.AddScript("window.parent.window.App.topWindow.close();");
            }
            else
            {
                X.Msg.Alert("提示", "保存失败!").Show();
            }
          
        }


        /// <summary>
        /// 绑定故障级别
        /// </summary>
        protected void BindFaultLevel()
        {
            bllDictionary bllDictionary = new bllDictionary();
            sreFaultLevel.DataSource = bllDictionary.GetDictionary("EAM_FAULT", "FAULT_LEVEL");
            sreFaultLevel.DataBind();
        }
      }
    }
