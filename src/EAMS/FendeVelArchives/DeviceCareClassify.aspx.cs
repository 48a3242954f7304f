/*
 * Lists device care categories in an Ext.Net grid and deletes a batch of them on request from the
 * client. The grid store's read event runs LoadDeviceCareClassify, which fetches all categories
 * through bllDevice and binds the list to the store. Delete is a DirectMethod that receives the
 * selected rows as JSON and removes each one by its CARE_ID. It then shows a message and reloads
 * the same store, so the read handler runs again and the grid shows only the rows that remain. The
 * second partial class holds the control fields declared for the page markup.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceCareClassify : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
            }
        }
        /// <summary>
        /// Runs on every store load and on each Reload. The result of GetDeviceCareClassify is cast
        /// to List&lt;EAMS_DEVICE_CARE_TYPE&gt;, so any other return type throws
        /// InvalidCastException before the store is bound.
        /// </summary>
        protected void LoadDeviceCareClassify(object sender, StoreReadDataEventArgs e)//加载设备类别
        {
            bllDevice blldevice = new bllDevice();
            List<EAMS_DEVICE_CARE_TYPE> dtProLine = (List<EAMS_DEVICE_CARE_TYPE>)blldevice.GetDeviceCareClassify();
            Store tempproStore = this.tpnlDeviceCareClassify.GetStore();
            tempproStore.DataSource = dtProLine;
            tempproStore.DataBind();
        }
        /// <summary>
        /// Values is a JSON array with one object per selected row. For example,
        /// [{"CARE_ID":"A"},{"CARE_ID":"B"}] leads to two DeleteDeviceCareClassifys calls, first
        /// for "A" and then for "B".
        /// </summary>
        [DirectMethod]
        public void Delete(String Values)
        {

            bllDevice blldevice = new bllDevice();
            //批量删除
            Dictionary<string, string>[] list = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            // An empty selection returns before any deletion, message or reload, so the client
            // gets no visible response.
            if (list.Count() == 0)
                return;
            foreach (Dictionary<string, string> item in list)
            {
                // Each row object must carry a CARE_ID key. A row without it makes the dictionary
                // indexer throw KeyNotFoundException, which stops the loop, and the rows already
                // deleted stay deleted.
                blldevice.DeleteDeviceCareClassifys(item["CARE_ID"]);
            }
            //提示信息
            ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功");
            
            // Reload makes the store fire its read event again, which runs LoadDeviceCareClassify
            // and rebinds the grid.
            this.tpnlDeviceCareClassify.GetStore().Reload();
        }
        protected void btnAdd_Click(object sender, EventArgs e)
        {
         
        }

    
    }
    public partial class DeviceCareClassify
    {
        /// <summary>
        /// form2 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;

        /// <summary>
        /// MainResourceMgr 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::Ext.Net.ResourceManager MainResourceMgr;

        /// <summary>
        /// hdnJson 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::Ext.Net.Hidden hdnJson;

        /// <summary>
        /// hdnFlag 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::Ext.Net.Hidden hdnFlag;

        /// <summary>
        /// buttonTools 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;

        /// <summary>
        /// tpnlDeviceCareClassify 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::Ext.Net.GridPanel tpnlDeviceCareClassify;

        /// <summary>
        /// sreDeviceCareClassify 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::Ext.Net.Store sreDeviceCareClassify;
    }
}
