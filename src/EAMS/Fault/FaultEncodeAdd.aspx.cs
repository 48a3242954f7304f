/*
 * Creates a fault code record under the sort given by the SORT_ID query parameter. Every load,
 * including postbacks, shows a read-only display ID and binds the fault level store from the
 * dictionary. The save handler checks the name and level, then copies the form into the page's
 * EAM_FAULT field and inserts it through bllFault. On success it closes the parent's top window.
 * The saved record's P_ID is a new value from CommonHelper.GetGuid, not the displayed text.
 */
using System;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Bussiness.WELVALIA;

namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultEncodeAddPage : System.Web.UI.Page
    {
        private bllFault _bllFault = new bllFault();
        private EAM_FAULT FaultyEncode = new EAM_FAULT();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The number is the sequence plus one, padded to five digits by "00000"; for example a
            // sequence of 41 gives "FE" + yyyyMM + "00042". There is no IsPostBack check, so the
            // text is rebuilt on every request.
            P_ID.Text = "FE" + DateTime.Now.ToString("yyyyMM") + (_bllFault.getEAM_FaultySEQ() + 1).ToString("00000");
            P_ID.ReadOnly = true;

            //绑定故障级别
            BindFaultLevel();
        }

        protected void btnEncodeAddSave_Click(object sender, EventArgs e)
        {
            // Only an exact empty string is rejected; text made only of spaces passes.
            if (FAULTY_NAME.Text == "")
            {
                X.Msg.Alert("提示", "故障代码不能为空!").Show();
            }
            else if(FAULTY_LEVEL.SelectedItem.Value==null)
            {
                X.Msg.Alert("提示", "故障级别不能为空!").Show();
            }
            else
            {
                // The page must be opened with SORT_ID in the query string; a missing value makes
                // ToString throw.
                FaultyEncode.SORT_ID = Request.QueryString["SORT_ID"].ToString();
                FaultyEncode.P_ID = CommonHelper.GetGuid;
                FaultyEncode.FAULTY_NAME = FAULTY_NAME.Text;
                FaultyEncode.FAULTY_DSCR = FAULTY_DSCR.Text;
                FaultyEncode.FAULTY_REASON = FAULTY_REASON.Text;
                FaultyEncode.FAULTY_HANDLE = FAULTY_HANDLE.Text;
                FaultyEncode.CREATE_USER = new PageBase.LoginUserInfo().UserName;
                FaultyEncode.CREATE_DATE = DateTime.Now;
                FaultyEncode.FAULTY_LEVEL = FAULTY_LEVEL.SelectedItem.Value;

                // An empty field becomes 0; otherwise the text is parsed, so "3" gives 3.
                FaultyEncode.SEQ = Decimal.Parse(SEQ.Text.ToString() == ""?"0":SEQ.Text.ToString());

                // Any result of 0 or more counts as success; only negative results show the
                // failure message.
                if (_bllFault.addEAM_FAULTY(FaultyEncode) > -1)
                {
                    X.Msg.Alert("提示", "保存成功!").Show(); ;
                    // The script is sent with the Ajax response and closes the window that hosts
                    // this page.
                    X.Js.AddScript("window.parent.window.App.topWindow.close();");
                }
                else
                {
                    X.Msg.Alert("提示", "保存失败!").Show();
                }
            }
        }



        /// <summary>
        /// 绑定故障级别
        /// </summary>
        protected void BindFaultLevel()
        {
            // Loads the FAULT_LEVEL entries of the EAM_FAULT dictionary into the level store.
            bllDictionary bllDictionary = new bllDictionary();
            sreFaultLevel.DataSource = bllDictionary.GetDictionary("EAM_FAULT", "FAULT_LEVEL");
            sreFaultLevel.DataBind();
        }



    }
}
