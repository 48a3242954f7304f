/*
 * Lists alert types in a grid and deletes them through a direct method called from the client.
 * Page_Load rebinds the store on every request, Ajax calls included.
 */
using System;
using System.Data;
using Ext.Net;
using ALSAREL.Site.UserControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.WIS
{
    public partial class AlertSet : PageBase
    {
        bllAlert _bllAlert = new bllAlert();
        protected void Page_Load(object sender, EventArgs e)
        {
            InitStore(null, null);
        }

        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
            DataTable dt = _bllAlert.getData();
            Store.DataSource = dt;
            Store.DataBind();
        }
        [DirectMethod]
        public void DeleteAlert(string alertid)
        {
            // Flow rows for the alert are deleted before the alert itself. Both calls parse the
            // same alertid, so a non-numeric id throws before anything is deleted.
            bllAlertFlow _bllAlertFlow = new bllAlertFlow();//删除异常时也 需要删除流程表
            bllAlert _bllAlert = new bllAlert();
            _bllAlertFlow.delete(int.Parse(alertid));
            _bllAlert.delete(int.Parse(alertid));
        }
    }
}
