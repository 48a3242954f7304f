/*
 * Edits a fault sort whose SORT_ID comes in the ID query parameter. On the first request it loads
 * the matching sorts into the form and makes SORT_ID read-only. Save requires a name and updates
 * the sort's name and description by SORT_ID.
 */
using System;
using Ext.Net;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultHazardClassEditPage : System.Web.UI.Page
    {
        private bllFault _bllFault = new bllFault();
        private EAM_FAULT_SORT FaultSort = new EAM_FAULT_SORT();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                SORT_ID.Text = Request.QueryString["ID"].ToString();

                // The query value is shown first, so it stays in the field even if no sort
                // matches.
                loadFaultSort(SORT_ID.Text);
            }
        }
        private void loadFaultSort(string SORT_ID)
        {
            // When several sorts match, the last one's values remain in the form. When none match,
            // the fields stay unfilled and SORT_ID is left editable.
            foreach (EAM_FAULT_SORT SortID in _bllFault.getEAM_FaultSortBySortID(SORT_ID))
            {
                this.SORT_ID.Text = SortID.SORT_ID;
                this.SORT_ID.ReadOnly = true;
                SORT_NAME.Text = SortID.SORT_NAME;
                SORT_DSCR.Text = SortID.SORT_DSCR;
            }
        }

        protected void btnHazardClassEditSave_Click(object sender, EventArgs e)
        {
            if (SORT_NAME.Text == "")
            {
                X.Msg.Alert("提示", "分类名称不能为空！").Show();
            }
            else
            {
                // Only SORT_ID, name and description are set; PARENT_ID and SEQ are not set on the
                // object sent for update.
                FaultSort.SORT_ID = SORT_ID.Text;
                FaultSort.SORT_NAME = SORT_NAME.Text;
                FaultSort.SORT_DSCR = SORT_DSCR.Text;

                // Any result of 0 or more counts as success.
                if (_bllFault.updateEAM_FaultSort(FaultSort) > -1)
                {
                    X.Msg.Alert("提示", "保存成功！").Show();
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
