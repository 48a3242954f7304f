/*
 * Loads one cost item into an edit form and writes the edited values back. On first load the P_ID
 * query value selects the record, and GetCostItems copies its columns into the text fields.
 * Save_Click later rebuilds the model from those same fields, with txtPID carrying the key that
 * identifies the record to update.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace ALSAREL.Site.PTM.CostItems
{
    public class EditCostItems : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager ResourceManager1;
        protected Ext.Net.Panel Panel1;
        protected Ext.Net.TextField txtPID;
        protected Ext.Net.TextField txtParentItem;
        protected Ext.Net.TextField txtItemName;
        protected Ext.Net.TextField txtItemID;
        protected Ext.Net.TextField txtSEQ;
        protected Ext.Net.Button Save;
        protected Ext.Net.Button Cancel;

        private Core.Bussiness.PTM.bllHandleCostItem _bllHandleCostItem = new Core.Bussiness.PTM.bllHandleCostItem();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The page requires a P_ID query parameter; without it the indexer returns null
                // and ToString throws.
                string PId = Request.QueryString["P_ID"].ToString();
                GetCostItems(PId);
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Save_Click(object sender, EventArgs e)
        {  
            ALSAREL.Core.Bussiness.PTM.bllHandleCostItem _bllHandleCostItem = new Core.Bussiness.PTM.bllHandleCostItem();
            ALSAREL.Core.Model.PTM_COST_ITEM costModel = new Core.Model.PTM_COST_ITEM();

            // The key comes from the text field filled at load time, so the update targets the
            // record that was loaded into the form.
            costModel.P_ID = txtPID.Text;
            costModel.PARENT_ITEM_ID = txtParentItem.Text;
            costModel.ITEM_ID = txtItemID.Text;
            costModel.ITEM_NAME = txtItemName.Text;
            costModel.SEQ_NO = Convert.ToInt32(txtSEQ.Text);

            // Any count above zero is reported as success; zero or below is reported as failure.
            if(_bllHandleCostItem.UpdateCostItem(costModel)>0)
            {
                Ext.Net.X.Msg.Alert("提示","修改成功！").Show();
            }
            else
            {
                Ext.Net.X.Msg.Alert("提示", "修改失败！").Show();
            }
        }

        public void GetCostItems(string PId)
        {
            DataTable dt = _bllHandleCostItem.GetEditCostItem(PId);

            // Each row overwrites the same fields, so the last row's values remain; with no rows
            // the fields are left as they were.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                
                txtPID.Text = dt.Rows[i]["P_ID"].ToString();
                txtParentItem.Text = dt.Rows[i]["PARENT_ITEM_ID"].ToString();
                txtItemID.Text = dt.Rows[i]["ITEM_ID"].ToString();
                txtItemName.Text = dt.Rows[i]["ITEM_NAME"].ToString();
                txtSEQ.Text = dt.Rows[i]["SEQ_NO"].ToString();  
            }
        }
    }
}
