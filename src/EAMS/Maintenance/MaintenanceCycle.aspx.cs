/*
 * Lets users review and edit device maintenance cycles, filtered by a device classification tree
 * and a department tree. Both trees are built on the first full load. The grid's store reads the
 * cycles for the classification and department held in hidden fields, scoped to the current user,
 * and SaveMaintanenceCycle writes one edited row back.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class MaintenanceCycle : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                InitClassification();
                InitDepartment();
            }
        }


        private void InitDepartment()
        {
            bllDeviceClassification bll = new bllDeviceClassification();
            bll.InitDepartmentTree(this.tpnlInstitution.Root);
        }

        #region 初始化设备树
        private void InitClassification()
        {
            ALSAREL.Core.Bussiness.EAMS.bllDeviceClassification bll = new ALSAREL.Core.Bussiness.EAMS.bllDeviceClassification();
            bll.InitDeviceClassificationTree(this.tpnlClassification.Root);
        }
        #endregion
        protected void LoadDeviceMaintenanceInfo(object sender, StoreReadDataEventArgs e)
        {
            bllMaintenance bll = new bllMaintenance();
            var dt = bll.GetMaintenanceCycle(this.hdnClassification.Text, this.hdnDepartment.Text, new LoginUserInfo().UserID);
            Store store = this.gpnlDevice.GetStore();
            store.DataSource = dt;
            store.DataBind();
        }
        [DirectMethod]
        public bool SaveMaintanenceCycle(string PID, JsonObject values)
        {
            bllMaintenance bll = new bllMaintenance();
            EAM_MAINTENANCE_CYCLE model = Ext.Net.JSON.Deserialize<EAM_MAINTENANCE_CYCLE>(values.ToString());
            model.P_ID = PID;
            model.MODIFY_DATE = DateTime.Now;
            model.MODIFY_USER = new LoginUserInfo().UserID;
            int result = bll.SaveMaintanenceCycle(model);
            return (result==-1)?false:true;
        }

    }
}
