/*
 * Drives the spare-part storage page. It shows purchase lists awaiting storage with their detail
 * lines, storage records in a date range, and spare parts filtered by the device tree.
 * hdnSelecedList holds the selected purchase number and feeds both the detail grid and the
 * purchase storage check. GetDetails builds a detail grid for one purchase number on the server
 * and returns it as component config. Two direct methods turn client JSON rows into storage
 * records, entered by hand or copied from purchase lines. The purchase path writes only after
 * CheckPurchaseListCanOperate passes.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using Unit = System.Web.UI.WebControls.Unit;

namespace ALSAREL.Site.EAMS.SpareParts
{
    public partial class SparePartsStorage : PageBase
    {
        #region Page事件

        private bllSparePart _bllSparePart = new bllSparePart();
        private string currentUser = new LoginUserInfo().UserID;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Ext.Net.X.IsAjaxRequest)
            {
                dfdStart.Value = System.DateTime.Today.AddMonths(-1);//默认加载一个月以内的入库记录
                dfdEnd.Value = System.DateTime.Today;

                InitDeviceClassification();  // 加载设备分类
            }
        }

        #endregion

        #region 加载数据


        // 初始化设备分类树  
        private void InitDeviceClassification()
        {
            var bll = new bllDeviceClassification();
            bll.InitClassifiedDeviceTree(tpnlDeviceClassification.Root, "admin");
        }

        //采购清单
        protected void BindPurchaseList(object sender, StoreReadDataEventArgs e)
        {
            gpnlPurchaseList.GetStore().DataSource = _bllSparePart.GetPurchaseListForStorage();
            gpnlPurchaseList.GetStore().DataBind();
        }

        //采购清单明细
        protected void BindPurchaseListDetail(object sender, StoreReadDataEventArgs e)
        {
            // Reads the purchase number kept in hdnSelecedList, so the grid shows lines of the
            // purchase list chosen last.
            gpnlPurchaseListDetail.GetStore().DataSource = _bllSparePart.GetPurchaseListDetailsByPurchaseNo(hdnSelecedList.Text);
            gpnlPurchaseListDetail.GetStore().DataBind();
        }

        /// <summary>  
        /// 加载入库记录  
        /// </summary>      
        protected void BindStorage(object sender, StoreReadDataEventArgs e)
        {
            // The range is sent as yyyy-MM-dd strings, dropping any time of day.
            gpnlStorageList.GetStore().DataSource = _bllSparePart.GetStorageRecordList(Convert.ToDateTime(dfdStart.Value).ToString("yyyy-MM-dd"), Convert.ToDateTime(dfdEnd.Value).ToString("yyyy-MM-dd"));
            gpnlStorageList.GetStore().DataBind();
        }

        /// <summary>  
        /// 加载备件清单  
        /// </summary>      
        protected void BindSpareParts(object sender, StoreReadDataEventArgs e)
        {
            gpnlSpareParts.GetStore().DataSource = !hdnDeviceID.Text.Equals("100000") && !String.IsNullOrEmpty(hdnDeviceID.Text) //100000是设备根节点ID
                ? _bllSparePart.GetListByDeviceID(hdnDeviceID.Text) : _bllSparePart.GetList();
            gpnlSpareParts.GetStore().DataBind();
        }


        #endregion

        #region 采购清单明细
        [DirectMethod]
        public string GetDetails(Dictionary<string, string> parameters)
        {
            // The purchaseNo key is required; if it is missing, the indexer throws before any grid
            // is built.
            var purchaseNo = parameters["purchaseNo"];
            // The purchase number becomes part of the component ID, e.g. "P01" gives "gpnl_P01",
            // so grids built for different purchases get distinct IDs.
            var gpnlId = "gpnl_" + purchaseNo;
            var ds = _bllSparePart.GetPurchaseListDetailsByPurchaseNo(purchaseNo);

            Ext.Net.GridPanel gpnl = new Ext.Net.GridPanel
            {
                ID = gpnlId,
                Height = 200
            };
            gpnl.EnableColumnHide = false;
            gpnl.Scroll = ScrollMode.Vertical;
            gpnl.Margin = 10;
            gpnl.ForceFit = true;
            Ext.Net.StoreCollection<Ext.Net.Store> store = gpnl.Store;
            Ext.Net.Store store1 = new Ext.Net.Store();
            Ext.Net.ModelCollection models1 = store1.Model;
            // Records are keyed by ATTACHMENT_ID and PURCHASE_NUM is typed as an integer.
            // ATTACHMENT_ID and PURCHASE_NO are carried in the model with no visible column.
            Ext.Net.Model model2 = new Ext.Net.Model() { IDProperty = "ATTACHMENT_ID" };
            model2.Fields.Add(new Ext.Net.ModelField("ATTACHMENT_ID"));
            model2.Fields.Add(new Ext.Net.ModelField("PURCHASE_NO"));
            model2.Fields.Add(new Ext.Net.ModelField("PURCHASE_NUM", ModelFieldType.Int));
            model2.Fields.Add(new Ext.Net.ModelField("ATTACHMENT_NO"));
            model2.Fields.Add(new Ext.Net.ModelField("ATTACHMENT_NAME"));
            model2.Fields.Add(new Ext.Net.ModelField("SPEC"));
            model2.Fields.Add(new Ext.Net.ModelField("ASSET_ID"));
            model2.Fields.Add(new Ext.Net.ModelField("TEXTURE"));
            models1.Add(model2);
            // The detail data set is bound to the new store, which is then attached to the grid's
            // store collection.
            store1.DataSource = ds;
            store.Add(store1);
            gpnl.ColumnModel.Columns.Add(new RowNumbererColumn { Width = 50 });
            gpnl.ColumnModel.Columns.Add(new Column() { Text = "备件编码", DataIndex = "ATTACHMENT_NO" });
            gpnl.ColumnModel.Columns.Add(new Column() { Text = "备件名称", DataIndex = "ATTACHMENT_NAME" });
            gpnl.ColumnModel.Columns.Add(new Column() { Text = "规格型号", DataIndex = "SPEC" });
            gpnl.ColumnModel.Columns.Add(new Column() { Text = "材质", DataIndex = "TEXTURE" });
            gpnl.ColumnModel.Columns.Add(new Column() { Text = "资产编码", DataIndex = "ASSET_ID" });
            gpnl.ColumnModel.Columns.Add(new Column() { Text = "数量", DataIndex = "PURCHASE_NUM" });
            // The grid is never added to the page's control tree; only its serialized
            // configuration goes back to the caller.
            return ComponentLoader.ToConfig(gpnl);
        }
        #endregion

        #region 备件入库

        [DirectMethod]
        public void ManuelStorage(string jsonData)
        {

            // Each JSON object is one part. Only ATTACHMENT_ID is required, and the optional keys
            // STORAGENUM, PURCHASE_PRICE and STORAG_REMARK are read exactly as spelled here.
            var jsonObjs = JSON.Deserialize<Dictionary<string, string>[]>(jsonData);
            List<EAM_ATTACHMENT_STORAGE> sList = new List<EAM_ATTACHMENT_STORAGE>() { };
            foreach (var jsonObj in jsonObjs)
            {
                // A missing quantity or price becomes 0 and a missing remark an empty string. The
                // storage date is the server time at save, not a value taken from the page.
                EAM_ATTACHMENT_STORAGE model = new EAM_ATTACHMENT_STORAGE
                {
                    P_ID = CommonHelper.GetGuid,
                    SOURCE_ID = "手动添加",
                    ATTACHMENT_ID = jsonObj["ATTACHMENT_ID"],
                    STORAGE_NUM = jsonObj.ContainsKey("STORAGENUM") ? Convert.ToDecimal(jsonObj["STORAGENUM"]) : 0,
                    STORAGE_DATE = System.DateTime.Now,
                    STORAGE_USER = currentUser,
                    PURCHASE_PRICE = jsonObj.ContainsKey("PURCHASE_PRICE") ? Convert.ToDecimal(jsonObj["PURCHASE_PRICE"]) : 0,
                    REMARK = jsonObj.ContainsKey("STORAG_REMARK") ? jsonObj["STORAG_REMARK"] : "",
                    CREATE_USER = currentUser,
                    CREATE_DATE = System.DateTime.Now
                };
                sList.Add(model);
            }

            // Storage reports only true or false, so unlike the outbound page there is no separate
            // stock message.
            if (_bllSparePart.Storage(sList))
            {
                ShowMsgHelper.ShowMessageBoxAlert("成功", "<font color='green'>入库成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>入库失败！</font>");
            }
        }
        
        //从采购清单入库
         [DirectMethod]
        public void PurchaseStorage(string jsonData)
        {
            var jsonObjs = JSON.Deserialize<Dictionary<string, string>[]>(jsonData);
            List<EAM_ATTACHMENT_STORAGE> sList = new List<EAM_ATTACHMENT_STORAGE>() { };
            foreach (var jsonObj in jsonObjs)
            {
                // SOURCE_ID takes the purchase number and the stored quantity is the purchased
                // quantity. PURCHASE_NO, ATTACHMENT_ID and PURCHASE_NUM must be present in every
                // row.
                EAM_ATTACHMENT_STORAGE model = new EAM_ATTACHMENT_STORAGE
                {
                    P_ID = CommonHelper.GetGuid,
                    SOURCE_ID = jsonObj["PURCHASE_NO"].ToString(),
                    ATTACHMENT_ID = jsonObj["ATTACHMENT_ID"].ToString(),
                    STORAGE_NUM = Convert.ToDecimal(jsonObj["PURCHASE_NUM"]),
                    STORAGE_DATE = System.DateTime.Now,
                    STORAGE_USER = currentUser
                };

                // Price and remark are assigned only when sent; otherwise they keep whatever the
                // model defaults to.
                if (jsonObj.ContainsKey("PURCHASE_PRICE"))
                {
                    model.PURCHASE_PRICE = Convert.ToDecimal(jsonObj["PURCHASE_PRICE"]);
                }
                if (jsonObj.ContainsKey("REMARK"))
                {
                    model.REMARK = jsonObj["REMARK"].ToString();
                }

                model.CREATE_USER = currentUser;
                model.CREATE_DATE = System.DateTime.Now;

                sList.Add(model);
            }

            // The check uses the purchase number in hdnSelecedList, not each row's PURCHASE_NO,
            // and runs before any write. If it fails, nothing is stored and the user is asked to
            // refresh.
            if (_bllSparePart.CheckPurchaseListCanOperate(hdnSelecedList.Text))
            {
                // The same hidden-field purchase number is passed with the records. On success,
                // the purchase list and storage record grids are both reloaded.
                if (_bllSparePart.PurchaseStorage(sList, hdnSelecedList.Text))
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>入库成功！</font>");
                    gpnlPurchaseList.GetStore().Reload();
                    gpnlStorageList.GetStore().Reload();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>入库失败！</font>");
                }
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>数据已经被修改，请刷新后重新操作！</font>");
            }
        }

        #endregion

    }
}
