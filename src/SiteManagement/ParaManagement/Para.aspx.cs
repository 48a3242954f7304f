/*
 * Runs the system parameter page, which has three parts: configuration settings, a workflow
 * process list and a data dictionary. Visible config items from GetConfigData are split by type:
 * type "0" goes to storeFlow and the others go to storeParas, each with its current value read
 * from app settings. SaveKeyValue writes one key back to App_Code/Config.xml. Dictionary rows load
 * only when hdnTableId and hdnColId are both filled. Adds, edits and deletes work from hidden
 * fields that hold the selected table and column and the edited row as JSON.
 */
using ALSAREL.Component.Configuration;
using ALSAREL.Component.Tools;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetConfig;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Model;
using static ALSAREL.Core.Model.configData;
using PeltaroWf.Engine.Business.Entity;
using PeltaroWf.Engine.Business.Manager;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace ALSAREL.Site.SiteManagement.ParaManagement
{
    public partial class Para : PageBase
    {
        /// <summary>
        /// One business-layer instance per page, shared by the tree, grid, save and delete handlers
        /// within a request.
        /// </summary>
        private bllDictionary _bllDictionary = new bllDictionary();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                this.BindFlowList();
                // Both the process list and the dictionary tree are built only on the initial,
                // non-Ajax load; later refreshes come through the store read handlers.
                InitDictionaryTree();
            }
        }
        protected void storeParas_ReadData(object sender, StoreReadDataEventArgs e)
        {
            this.BindParaData();
        }
        protected void storeFlow_ReadData(object sender, StoreReadDataEventArgs e)
        {
            this.BindFlowData();
        }
        public void BindParaData()
        {
            List<DataItem> configData = ALSAREL.Core.Model.configData.GetConfigData();
            List<DataItem> items = new List<DataItem>();
            foreach (DataItem item in configData)
            {
                // Items with visible false are never shown; type "0" items are left for
                // BindFlowData, so each visible item ends up in exactly one of the two stores.
                if (item.visible)
                {
                    if (item.type == "0")
                        continue;

                    // The displayed value is the current app setting whose key is the item's id.
                    item.value = ConfigHelper.GetAppSettings(item.id);
                    items.Add(item);
                }
            }
            this.storeParas.DataSource = items;
            this.storeParas.DataBind();
            ProcessManager processManger = new ProcessManager();
            IList<ProcessEntity> list = processManger.GetAllProcess(null);
        }

        public void BindFlowData()
        {
            List<DataItem> configData = ALSAREL.Core.Model.configData.GetConfigData();
            List<DataItem> items = new List<DataItem>();
            foreach (DataItem item in configData)
            {
                if (item.visible)
                {
                    if (item.type == "0")
                    {
                        item.value = ConfigHelper.GetAppSettings(item.id);
                        items.Add(item);
                    }
                }
            }
            this.storeFlow.DataSource = items;
            this.storeFlow.DataBind();
        }

        [DirectMethod]
        public void SaveKeyValue(string key, string value)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            string url = "..\\..\\App_Code\\Config.xml";
            // Resolves the path from the current page, loads the whole file, changes the entry for
            // key under appSettings/add and saves the file over itself.
            doc.Load(Server.MapPath(url));
            ConfigHelper.SetValue(doc, "appSettings/add", key, value);
            doc.Save(Server.MapPath(url));
        }
        /// <summary>
        /// 将配置信息写入到 App_Code 下的 Config.xml 文档中。
        /// 此方法修改 key 已经存在的配置信息。
        /// </summary>
        /// <param name="key">自定义的 key 名。</param>
        /// <param name="value">自定义的配置信息。</param>
        private void AccessAppSettings(string key, string value)
        {
            string url = "..\\..\\App_Code\\Config.xml";
            Configuration configuration =
                ConfigurationManager.OpenExeConfiguration(Server.MapPath(url));    //打开配置文档
            configuration.AppSettings.Settings[key].Value = value;
            configuration.Save(ConfigurationSaveMode.Modified);           //保存更改
            ConfigurationManager.RefreshSection("appSettings");      //重新加载节
        }


        protected void sreFlowList_ReadData(object sender, StoreReadDataEventArgs e)
        {
            this.BindFlowList();
        }

        public void BindFlowList()
        {
            ProcessManager processManger = new ProcessManager();
            IList<ProcessEntity> list = processManger.GetAllProcess(null);
            this.sreFlowList.DataSource = list;
            this.sreFlowList.DataBind();
        }

        protected void storeDictionary_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // Without both a selected table ID and column ID the store is not bound, so no
            // dictionary rows are loaded.
            if (!string.IsNullOrEmpty(hdnTableId.Text) && !string.IsNullOrEmpty(hdnColId.Text))
            {
                var dt = _bllDictionary.GetDictionary(hdnTableId.Text, hdnColId.Text);
                storeDictionary.DataSource = dt;
                storeDictionary.DataBind();
            }
        }

        #region 初始化数据字典树
        /// <summary>
        /// 加载数据字典树
        /// </summary>
        private void InitDictionaryTree()
        {
            _bllDictionary.InitTree(this.tpnlDictionary.Root);
        }
        #endregion

        #region 保存详细内容
        /// <summary>
        /// 保存详细内容
        /// </summary>
        protected void SaveDictionary_Click(object sender, DirectEventArgs e)
        {
            // The edited row arrives as JSON in hdnJsonDetail; an empty P_ID marks a new row.
            WELVALIA_DICTIONARY DictionaryParam = JSON.Deserialize<WELVALIA_DICTIONARY>(hdnJsonDetail.Text);
            int result;
            if (string.IsNullOrEmpty(DictionaryParam.P_ID))
            {
                // A new row gets a GUID and takes its table and column IDs and names from the
                // hidden fields; an update keeps whatever the JSON carried.
                DictionaryParam.P_ID = CommonHelper.GetGuid;
                DictionaryParam.TABLE_ID = hdnTableId.Text;
                DictionaryParam.TABLE_NAME = hdnTableName.Text;
                DictionaryParam.COL_ID = hdnColId.Text;
                DictionaryParam.COL_NAME = hdnColName.Text;
                result = _bllDictionary.AddDictionary(DictionaryParam);
            }
            else
            {
                result = _bllDictionary.UpdateDictionary(DictionaryParam);
            }
            // Only -1 counts as failure; on success the grid is reloaded and the detail window is
            // hidden.
            if (result != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
                storeDictionary.Reload();
                winDetail.Hide();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
            }
        }
        #endregion

        #region 删除数据
        /// <summary>
        /// 删除数据
        /// </summary>
        [DirectMethod]
        public void DeleteDictionary(string json)
        {
            // json is an array of selected records; each must contain a P_ID key, or the
            // dictionary indexer throws KeyNotFoundException.
            Dictionary<string, string>[] selections = JSON.Deserialize<Dictionary<string, string>[]>(json);
            // An empty selection shows a prompt and returns before the business layer is called.
            if (selections.Count() == 0) { ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条数据"); return; }
            bool temp = false;
            List<string> idList = new List<string>();
            foreach (var item in selections)
            {
                var id = item["P_ID"];
                idList.Add(id);
            }
            // All selected IDs are deleted in one call; success means at least one row was
            // removed.
            temp = _bllDictionary.DeleteDictionary(idList) > 0;
            //保存数据库操作： 删除所选中的记录
            if (temp)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>删除成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>删除失败！</font>");
            }
        }
        #endregion
    }
}
