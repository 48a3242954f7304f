/*
 * Lists cost items in a grid and lets the user add or delete them through Ext.Net calls. The
 * grid's store pulls its rows on each read through LoadCostItem, which binds whatever GetCostItem
 * returns. DelCostItem and Save_Click call the same business object and show the outcome in an
 * alert box. Deletion reloads the store afterwards so the grid reflects the change, while adding
 * only reports the result.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;

namespace ALSAREL.Site.PTM.CostItems
{
    public class CostItemsManage : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager ResourceManager1;
        protected Ext.Net.Viewport Viewport1;
        protected ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected Ext.Net.GridPanel GridPanel1;
        protected Ext.Net.Store storeLoadCostItme;
        protected Ext.Net.Window Window1;
        protected Ext.Net.TextField txtItemId;
        protected Ext.Net.TextField txtParentItemId;
        protected Ext.Net.TextField txtItemName;
        protected Ext.Net.TextField txtSeq;
        protected Ext.Net.Button Save;
        protected Ext.Net.Button Cancel;

        /// <summary>
        /// One business-object instance per page object serves the read, delete and save paths.
        /// </summary>
        private Core.Bussiness.PTM.bllHandleCostItem _bllHandleCostItem = new Core.Bussiness.PTM.bllHandleCostItem();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            { 
                
            }
        }

        protected void storeLoadCostItme_ReadData(object sender, StoreReadDataEventArgs e)
        {
            this.LoadCostItem();
        }

        private void LoadCostItem()
        {
            Ext.Net.Store gStore = this.GridPanel1.GetStore();
            gStore.DataSource = _bllHandleCostItem.GetCostItem();
            gStore.DataBind();
        }

        [Ext.Net.DirectMethod]
        public void DelCostItem(string Item)
        {
            // Every double-quote character is stripped from the argument before the delete, so
            // "\"A01\"" reaches DelCostItem as A01; any count above zero is reported as success.
            if(_bllHandleCostItem.DelCostItem(Item.Replace("\"",""))>0)
            {
              X.Msg.Alert("提示", "删除成功").Show();
            }
            else
            {
                X.Msg.Alert("提示", "删除失败").Show();
            }
            // Reloading fires storeLoadCostItme_ReadData, which rebinds the grid whether or not
            // the delete succeeded.
            storeLoadCostItme.Reload();
        }
        [Ext.Net.DirectMethod]
        public void AddWindow()
        {
            this.Window1.Show();
        }

        //保存
        protected void Save_Click(object sender, EventArgs e)
        {
            ALSAREL.Core.Model.PTM_COST_ITEM CostItem = new Core.Model.PTM_COST_ITEM();

            // Each save gets a fresh key from GetGuid, so saving the same form twice adds two
            // records.
            CostItem.P_ID = ALSAREL.Component.Tools.DotNetCode.CommonHelper.GetGuid;
            CostItem.PARENT_ITEM_ID = txtParentItemId.Text;
            CostItem.ITEM_ID=txtItemId.Text;
            CostItem.ITEM_NAME = txtItemName.Text;
            int seqNo;
            // Text that is not a whole number, such as "1.5" or an empty field, stops the save
            // here with an alert, and nothing is written.
            if (!int.TryParse(txtSeq.Text, out seqNo))
            {
                Ext.Net.X.MessageBox.Alert("提示", "序号格式不正确！").Show();
                return;
            }
            CostItem.SEQ_NO = seqNo;

            // Only a return of -100 is treated as failure; any other value, including zero, is
            // reported as a successful add.
            if (_bllHandleCostItem.SaveCostItem(CostItem) != -100)
            {
                Ext.Net.X.MessageBox.Alert("提示", "添加成功！").Show();
            }
            else
            {
                Ext.Net.X.MessageBox.Alert("提示", "添加失败！").Show();
            } 
        }  
    }
}
