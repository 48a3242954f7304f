/*
 * Shows every check type in gpnl. The first load and every store read call BindData for a fresh
 * list from GetAllCheckType.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Bussiness.WIS;

namespace ALSAREL.Site.WIS
{
    public partial class QualityInspectionSetting : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
               
                BindData();

            }
        }
        private void BindData()
        {
            bllchecktype _bllchecktype = new bllchecktype();
            Store gpnllist = this.gpnl.GetStore();
            gpnllist.DataSource = _bllchecktype.GetAllCheckType();
            gpnllist.DataBind();
        }
        //定义初始化表格数据源事件 
        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
            BindData();
        }

        //删除检验信息
        [DirectMethod]
        public void DeleteCheckType(string checktype_id)
        {
            // After deleting, Reload asks the grid to fetch its data again, so the removed row
            // disappears without a full page load.
            bllchecktype _bllchecktype = new bllchecktype();
            _bllchecktype.DeleteCheckTypeByID(checktype_id);
            gpnl.Reload();
        }
    }
}
