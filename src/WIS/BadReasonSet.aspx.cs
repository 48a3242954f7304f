/*
 * Lists all reason records from bllNgReason in the ngreason grid, and deletes one by id through a
 * method that client script can call. Page_Load fills the grid only on the first, non-Ajax
 * request. After that, InitStore refills it whenever the store asks to read data. A successful
 * delete writes an operation log and tells the client to refresh its tree.
 */
namespace ALSAREL.Site.WIS
{
    using ALSAREL.Core.Bussiness;
    using ALSAREL.Core.Model;
    using ALSAREL.Site.UserControls;
    using Ext.Net;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    public class BadReasonSet : PageBase
    {
        protected HtmlForm form1;
        protected ResourceManager MainResourceMgr;
        protected wucButtonTools buttonTools;
        protected GridPanel ngreason;
        protected Store Store;
        protected GridView GridView;

        private void BindData()
        {
            bllNgReason reason = new bllNgReason();
            this.ngreason.GetStore().DataSource = reason.GetAllNgReason();
            this.ngreason.GetStore().DataBind();
        }

        [DirectMethod]
        public void DeleteNgReason(string ng_id)
        {
            bllNgReason reason = new bllNgReason();
            // The log entry and the client refresh only happen when the delete reports at least
            // one affected row. A zero or negative result does nothing visible.
            if (reason.DeleteNgReasonByID(ng_id) > 0)
            {
                string modelid = "WIS";
                string modelname = "不良原因设置";
                int modeltype = 0x67;
                string optContent = "删除数据:" + ng_id;
                PageBase.WriteLog(modelid, modelname, modeltype, optContent);

                //执行删除树节点后刷新树的脚本
                X.Js.AddScript("refreshTree(App.treePanel);");
            }
        }

        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
            this.BindData();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                this.BindData();
            }
        }
    }
}
