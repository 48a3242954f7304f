/*
 * Backs a dialog that lists the material sorts not yet allotted to one position and saves the
 * user's selection as new allotments. The position ID arrives once in the ChosePostion query value
 * and is kept in a hidden field, so later Ajax reads and saves still know it after the initial
 * request.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.QMS;
using ALSAREL.Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Ext.Net;

namespace ALSAREL.Site.QMS
{
    public class AllotMaterialEdit : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager MainResourceMgr;
        protected Ext.Net.Hidden hidChosePostion;
        protected ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected Ext.Net.GridPanel gpnl;
        protected Ext.Net.Store Store;
        protected Ext.Net.GridView GridView;

        private bllQuality _bllQuality = new bllQuality();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                if (Request["ChosePostion"] != null)
                {
                    this.hidChosePostion.Text = Request["ChosePostion"].ToString();
                }
                // Runs only on the full request; Ajax reloads of the grid go through InitStore
                // instead.
                this.BindData();
            }
        }
        private void BindData()
        {
            Ext.Net.Store store = this.gpnl.GetStore();
            store.DataSource = this._bllQuality.GetMaterialSortByUnAllotPosition(this.hidChosePostion.Text);
            store.DataBind();
        }
        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
            this.BindData();
        }
        [DirectMethod]
        public void SavePostionMaterialSort(string json)
        {
            List<Dictionary<string, string>> lis = JSON.Deserialize<List<Dictionary<string, string>>>(json);
            if (lis.Count() == 0)
            {
                // Nothing is inserted when the selection is empty.
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条数据");
                return;
            }
            bool flag = false;
            // One model instance is reused: POSITION_ID is set once, while P_ID and MATERIAL_SORT
            // are overwritten for each row.
            WELVALIA_POSITION_MATERIAL_SORT model = new WELVALIA_POSITION_MATERIAL_SORT();
            model.POSITION_ID = this.hidChosePostion.Text;
            foreach (var item in lis)
            {
                model.P_ID = CommonHelper.GetGuid;
                string material_sort = item["MATERIAL_SORT"];
                model.MATERIAL_SORT = material_sort;
                // flag is overwritten on every pass, so the message below reflects only the last
                // insert; for three rows where the second fails and the third succeeds, it still
                // reports success.
                flag = this._bllQuality.AddPostionMaterialSort(model) > 0;
            }
            if (flag)
            {
                this.gpnl.GetStore().Reload();
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
            }
            else
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
        }
    }
}
