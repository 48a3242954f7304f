/*
 * Lists contracts within a date range and deletes the selected ones together with their
 * attachments. On first load it resolves the edit page's sub-menu ID and sets the range to one
 * month back through today. Each store read passes DateTime bounds to GetTables. DeleteContract
 * walks the server-side selection, deletes each contract, then removes its files before reloading
 * the store.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Bussiness;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.MKM.FinanceManage
{
    public partial class ContractList : System.Web.UI.Page
    {
        bllContract _bllContract = new bllContract();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                if (Request["ID"] != null)
                {
                    bllMenu _bllMenu = new ALSAREL.Core.Bussiness.bllMenu();
                    DataTable dtable = _bllMenu.GetSubPageMenuID(Request["ID"].ToString(), "~/MKM/FinanceManage/ContractEdit.aspx");
                    hidSubPageID.Text = dtable.Rows.Count > 0 ? dtable.Rows[0][0].ToString() : "";
                }
                dfdStart.Value = DateTime.Today.AddMonths(-1);
                dfdEnd.Value = DateTime.Today;
            }
        }

        protected void BindData(object sender, StoreReadDataEventArgs e)
        {
            // The upper bound is the day after the chosen end date. For example, an end of the
            // 10th becomes the 11th at midnight, so records later on the 10th can be included.
            sreContract.DataSource = _bllContract.GetTables(Convert.ToDateTime(dfdStart.Value),
                                                               Convert.ToDateTime(dfdEnd.Value).AddDays(1.0));
            sreContract.DataBind();
        }

        [DirectMethod]
        public void DeleteContract()
        {

            RowSelectionModel sm = gpnlContract.SelectionModel.Primary as RowSelectionModel;

            foreach (SelectedRow row in sm.SelectedRows)
            {
                CTM_CONTRACT model=new CTM_CONTRACT();
                model.P_ID=row.RecordID;
                // Attachments are removed only when the contract delete returns true, so a failed
                // delete leaves its files in place.
                if (_bllContract.Delete(model))
                {
                    // Attachments are looked up by contract key and by the attachment type parsed
                    // from a hidden field. Each returned row's FILE_ID is then deleted.
                    DataTable dt = FileHelper.GetAttachments(row.RecordID, int.Parse(hdnAttachmentType.Text));
                    foreach (DataRow dr in dt.Rows)
                    {
                        FileHelper.DeleteAttachment(dr["FILE_ID"].ToString());
                    }
                }
            }
            // Reload fires BindData again with the current date range.
            this.sreContract.Reload();
        }
    }
}
