/*
 * Shows the lubrication records of a point chosen through a device classification tree and a
 * device's point grid, filtered by operate type and a date range. The first full load builds the
 * tree and sets the filters to the last month, ending today. Each store read then uses the current
 * hidden IDs and filter values, and Delete removes the selected records and refreshes both grids.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.EAMS;
using Ext.Net;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class LubricationRecords : PageBase
    {
        #region 全局变量
        string currentUser = new LoginUserInfo().UserID;
        #endregion

        #region 业务逻辑操作对象
        bllLubrication _bllLubrication = new bllLubrication();
        #endregion

        #region 窗体Load事件函数
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                InitDeviceClassification();
                this.dfdStart.Value = DateTime.Today.AddMonths(-1);
                this.dfdEnd.Value = DateTime.Today;
                // The operate type filter starts at 0, and the record query receives it as an int.
                this.cbxOperateType.Value = 0;
            }
        }
        #endregion

        #region 加载设备分类
        private void InitDeviceClassification()
        {
            bllDeviceClassification cls = new bllDeviceClassification();
            cls.InitClassifiedDeviceTree(this.tpnlDeviceClassification.Root, currentUser);
        }
        #endregion
        protected void LoadLubricationRecord(object sender, StoreReadDataEventArgs e)
        {
            // One day is added to the end date, so the bound passed is midnight after the chosen
            // end day and records made during that day can fall within the range; the start date
            // is passed unchanged.
            var list = _bllLubrication.GetLubricationRecordsByPointID(this.hdnSelectedPointID.Text,Convert.ToInt32(this.cbxOperateType.Value),Convert.ToDateTime(this.dfdStart.Value),Convert.ToDateTime(this.dfdEnd.Value).AddDays(1));
            Store store = this.gpnlRecord.GetStore();
            store.DataSource = list;
            store.DataBind();
        }
        protected void LoadLubricationPoint(object sender, StoreReadDataEventArgs e)
        {
            Store store = this.gpnLubricationPoint.GetStore();
            // The current user is passed along with the device ID to the point query that includes
            // alerts.
            store.DataSource = _bllLubrication.GetLubricationPointsWithAlertByDeviceID(this.hdnDeviceID.Text, currentUser);
            store.DataBind();
        }

        #region 润滑记录操作
        #region DirectMethod ：删除润滑记录
        /// <summary>
        /// Deletes the selected records one call at a time, then reloads the record store and the
        /// point store so that both grids reflect the deletion before the selection is cleared.
        /// </summary>
        [DirectMethod]
        public void Delete()
        {
            RowSelectionModel sm = this.gpnlRecord.SelectionModel.Primary as RowSelectionModel;
            foreach (SelectedRow row in sm.SelectedRows)
            {
                _bllLubrication.DeleteLubricationRecord(new ALSAREL.Core.Model.EAM_LUBRICATION_RECORD() { P_ID = row.RecordID });
            }
            this.sreRecord.Reload();
            this.sreLubricationPoint.Reload();
            sm.DeselectAll();
        }
        #endregion

        #endregion
    }
}
