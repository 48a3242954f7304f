/*
 * Manages the custom parameters defined for each device classification. The classification tree is
 * built on the first non-Ajax load. The parameter grid's store reads parameters for the
 * classification id in hdnDeviceClassification, and the unit select box's store reads the unit
 * list. Save_Click stores one parameter from the JSON in hdnJson.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using Ext.Net;

namespace ALSAREL.Site.EAMS.Archives
{
    public class DeviceCustomPara : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager MainResourceMgr;
        protected Ext.Net.Hidden hdnFlag;
        protected Ext.Net.Hidden hdnJson;
        protected Ext.Net.Hidden hdnDeviceClassification;
        protected Ext.Net.TreePanel tpnlDeviceClassification;
        protected ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected Ext.Net.GridPanel gpnlDevicePara;
        protected Ext.Net.Store sreDevicePara;
        protected Ext.Net.Model mdlDevicePara;
        protected Ext.Net.Window pnlDeviceParaDetail;
        protected Ext.Net.FormPanel fplDeviceParaDetail;
        protected Ext.Net.Hidden hdnParaId;
        protected Ext.Net.TextField tfdSortName;
        protected Ext.Net.Hidden hdnSortId;
        protected Ext.Net.SelectBox sbxUnit;
        protected Ext.Net.Store sreUnit;
        protected Ext.Net.Button btnSave;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                InitDeviceClassification();
            }
        }

        /// <summary>
        /// 初始化设备类别
        /// </summary>
        private void InitDeviceClassification()
        {
            bllDeviceClassification bll = new bllDeviceClassification();
            //初始化设备分类树
            bll.InitDeviceClassificationTree(tpnlDeviceClassification.Root);
        }

        protected void LoadUnit(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            bllDeviceClassification bll = new bllDeviceClassification();
            // The unit list is fetched and rebound on every read of the select box's store.
            List<WELVALIA_UNIT> list = bll.GetDeviceParaUnit();
            sbxUnit.GetStore().DataSource = list;
            sbxUnit.GetStore().DataBind();
        }

        protected void LoadDevicePara(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            bllDeviceClassification bll = new bllDeviceClassification();
            // This reads the classification id the client has put in hdnDeviceClassification; the
            // grid shows whatever rows GetDevicePara returns for it.
            DataTable dt = bll.GetDevicePara(hdnDeviceClassification.Text);
            gpnlDevicePara.GetStore().DataSource = dt;
            gpnlDevicePara.GetStore().DataBind();
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Save_Click(object sender, Ext.Net.DirectEventArgs e)
        {
            EAM_DEVICE_PARA model = Ext.Net.JSON.Deserialize<EAM_DEVICE_PARA>(hdnJson.Text);
            bllDeviceClassification bll = new bllDeviceClassification();

            // hdnFlag is passed through unchanged, together with the current user; only a -1
            // result counts as failure.
            if (bll.SaveDevicePara(model, hdnFlag.Text, new PageBase.LoginUserInfo().UserID) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                // Reloading the store raises its read event, so LoadDevicePara refetches the
                // parameters for the current classification and the saved row appears.
                gpnlDevicePara.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
    }
}
