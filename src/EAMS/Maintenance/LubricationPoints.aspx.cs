/*
 * Lists the lubrication points of a device chosen from a classification tree. The tree is built
 * for the current user on the first full load. The grid's store reads the points of whichever
 * device ID the hidden field holds, and Delete removes the selected rows and reloads that store.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Bussiness.WELVALIA;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class LubricationPoints : PageBase
    {
        #region 全局变量
        /// <summary>
        /// Read when the page object is created, so it is evaluated once per request.
        /// </summary>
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
        /// <summary>
        /// Store read handler that queries with hdnDeviceID at the moment of each read, so the grid
        /// follows whichever device the field currently holds.
        /// </summary>
        protected void LoadLubricationPoint(object sender, StoreReadDataEventArgs e)
        {
            Store store = this.gpnLubricationPoint.GetStore();
            store.DataSource = _bllLubrication.GetLubricationPointsByDeviceID(this.hdnDeviceID.Text);
            store.DataBind();
        }

        #region 设备台帐操作

        #region DirectMethod ：删除
        /// <summary>
        /// Deletes each selected point with one bll call per row, passing a model with only P_ID
        /// filled in from the row's record ID. The store is reloaded before the selection is
        /// cleared.
        /// </summary>
        [DirectMethod]
        public void Delete()
        {
            RowSelectionModel sm = this.gpnLubricationPoint.SelectionModel.Primary as RowSelectionModel;
            foreach (SelectedRow row in sm.SelectedRows)
            {
                _bllLubrication.DeleteLubricationPoint(new ALSAREL.Core.Model.EAM_LUBRICATION_POINT() { P_ID = row.RecordID });
            }
            this.sreLubricationPoint.Reload();
            sm.DeselectAll();
        }
        #endregion
        #region DirectMethod ：筛选重要等级
        [DirectMethod]
        public string MajorItems(Dictionary<string, string> parameters)
        {
            Thread.Sleep(1500);

            bllDictionary cls = new bllDictionary();

            List<CheckMenuItem> items = new List<CheckMenuItem>();

            return ComponentLoader.ToConfig(items);
        }
        #endregion
        #endregion
    }
}
