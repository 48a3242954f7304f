/*
 * Adds a fault sort under the parent whose id comes in the ID query parameter. The NAME parameter
 * is shown as the parent name on every load. Save requires a sort name. It builds an
 * EAM_FAULT_SORT with the user-entered SORT_ID and a sequence one past the current value, inserts
 * it, and closes the parent's top window on success.
 */
using System;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.EAMS;

namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultHazardClassAddPage : System.Web.UI.Page
    {
        private bllFault _bllFault = new bllFault();
        private EAM_FAULT_SORT FaultSort = new EAM_FAULT_SORT();

        protected void Page_Load(object sender, EventArgs e)
        {
            PARNET_NAME.Text = Request.QueryString["NAME"].ToString();
        }

        protected void btnHazardClassAddSave_Click(object sender, EventArgs e)
        {
            if (SORT_NAME.Text == "")
            {
                X.Msg.Alert("提示", "分类名称不能为空!").Show();
            }
            else
            {
                FaultSort.PARENT_ID = Request.QueryString["ID"].ToString();
                // The sort id is typed by the user, not generated.
                FaultSort.SORT_ID = SORT_ID.Text;
                FaultSort.SORT_NAME = SORT_NAME.Text;
                FaultSort.SORT_DSCR = SORT_DSCR.Text;
                FaultSort.CREATE_USER = new PageBase.LoginUserInfo().UserID;
                FaultSort.CREATE_DATE = DateTime.Now;
                // If getEAM_FaultSortSEQ returns 7, the new sort gets SEQ 8.
                FaultSort.SEQ = _bllFault.getEAM_FaultSortSEQ() + 1;

                // Here success needs a result above 0; the edit pages also accept 0.
                if (_bllFault.addEAM_FaultSort(FaultSort) > 0)
                {
                    X.Msg.Alert("提示", "保存成功！").Show(); ;
                    X.Js.AddScript("window.parent.window.App.topWindow.close();");
                }
                else
                {
                    X.Msg.Alert("提示", "保存失败！").Show();
                }
            }
        }
    }
}
