/*
 * Handles special inbound and outbound stock movements for a single material. The page lists
 * recorded movements for a date range and can look up the live stock for a material code on
 * request. A new movement is saved only after its quantity is checked, and an outbound quantity
 * may not exceed the stock shown on the form. An inbound save also creates an inventory row when
 * the material has none yet. ToExcel writes a grid's visible columns and a DataTable's rows to the
 * response as a tab-separated download named .xls.
 */
using ALSAREL.Component.Data;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WMS;
using ALSAREL.Core.Model;


using Ext.Net;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace ALSAREL.Site.WMS
{
    /// <summary>
    /// SpecialOperation 的摘要说明。
    /// </summary>
    public partial class SpecialOperation : PageBase
    {

        bllStorage _bllStorage = new bllStorage();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The defaults are set only on the first load, so postbacks keep the range the user
            // chose. The range runs from the first of the current month to today.
            if (!Page.IsPostBack)
            {
                this.dfStart.Text = DateTime.Now.ToString("yyyy-MM-01");
                this.dfEnd.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// 绑定特殊出入库记录
        /// </summary>
        ///
        protected void LoadSpecialOutofstorage(object sender, StoreReadDataEventArgs e)
        {
            // Any exception from parsing the dates or querying is caught and ignored, so the grid
            // keeps whatever data it already had.
            try
            {
                string startDate = DateTime.Parse(this.dfStart.Text).ToString("yyyy-MM-dd");
                // The end bound carries the time 23:59:59 of the chosen day, while the start bound
                // has no time part.
                string endDate = DateTime.Parse(this.dfEnd.Text).ToString("yyyy-MM-dd 23:59:59");

                bllStorage bllStorage = new bllStorage();
                DataTable dt = bllStorage.GetSpecialOutofstorage(startDate, endDate);

                Store store = this.gpnlSpecialOutofstorage.GetStore();
                store.DataSource = dt;
                store.DataBind();
            }
            catch { }
        }

        #region 原材料 输入编码  <根据编码加载 物料ID 及 实时库存数量>

        //点击 查询按钮
        [DirectMethod]
        public void btnSearch_Click(string materialid)
        {
            bllInventory bll = new bllInventory();
            // Column 0 of the first returned row is the current stock. With a null table or no
            // rows, txtStock keeps its previous value.
            DataTable dt = bll.GetMaterialInfoByMaterialID(materialid);

            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    this.txtStock.Text = dt.Rows[0][0].ToString();
                }
            }
        }

        #endregion

        /// <summary>
        /// 保存
        /// </summary>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            bllStorage bll = new bllStorage();
            // The material id comes from txtEquip; the material name is looked up from that id
            // rather than read from the form.
            string materialid = this.txtEquip.Text;                //材料ID  

            #region 得到材料名
            ALSAREL.Core.Bussiness.bllMaterial bllMater = new ALSAREL.Core.Bussiness.bllMaterial();
            ALSAREL.Core.Model.BOM_MATERIAL material = bllMater.GetMaterial(materialid);
            string material_name = material.MATERIAL_NAME;
            #endregion

            string reason = this.cboReason.SelectedItem.Value;
            string dealType = this.cbxType.SelectedItem.Value;
            string num = this.txtNum.Text;
            string remark = this.txtRemark.Text;
            string stock = this.txtStock.Text;

            #region 判断是否可以入库或入库数量是否正常
            // int.Parse throws on text that is not a whole number, so only whole quantities above
            // zero reach the stock check.
            if (int.Parse(num) <= 0)
            {
                Ext.Net.X.Msg.Alert("提示", "出入库数必须大于0！").Show();
                return;
            }
            if (dealType == "出库")
            {
                int stockNum;
                // A blank or non-numeric stock value becomes 0, so every outbound quantity is then
                // rejected. Example: num 5 with stock 3 is refused, while num 3 with stock 3
                // passes.
                int.TryParse(stock, out stockNum);
                if (int.Parse(num) > stockNum)
                {
                    Ext.Net.X.Msg.Alert("提示", "出库数不能大于在库数!").Show();
                    return;
                }
            }
            #endregion

            // The save runs only when hidPID is empty, that is, for a new record; when hidPID
            // holds a value, the handler ends without saving or showing a message.
            if (this.hidPID.Text == "")
            {
                if (bll.SaveSpecialOutofstorage(reason, materialid, material_name, dealType, num, remark, new PageBase.LoginUserInfo().UserID))
                {
                    // After an inbound save, the material is checked for an existing inventory
                    // row. If it has none, one is created with the inbound quantity as its
                    // starting amount.
                    if (dealType == "入库")
                    {
                        string sql = @"SELECT T.INVENTORY_NUM, T.MATERIAL_NAME, T.PRICE_NUM
                              FROM WMS_INVENTORY T
                             WHERE T.MATERIAL_ID = @MATERIAL_ID
                            ";
                        // The id is passed as a parameter, and a null id is sent as DBNull.
                        SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@MATERIAL_ID", (object)materialid ?? DBNull.Value) };
                        DataTable dt_test = DBSqlServerODPHelper.ExecuteDataTable(sql, parameters);
                        if (dt_test.Rows.Count == 0)
                        {
                            bll.AddINVENTORY(materialid, material_name, double.Parse(num), new PageBase.LoginUserInfo().UserID);
                        }
                    }
                    // The window closes and the grid reloads only on success, so after a failure
                    // the entered values stay in the form for another try.
                    this.WinDetail.Hide();
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存信息成功！</font>");
                    this.gpnlSpecialOutofstorage.GetStore().Reload();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存信息失败，请重试！</font>");
                }
            }
        }

        /// <summary>
        /// 修改 双击事件
        /// </summary>
        protected void GridDBClick(object sender, DirectEventArgs e)
        { }

        #region 导出 特殊出入库 记录

        protected void SaveToExcel(object sender, System.EventArgs e)
        {
          
        }

        /// <summary>
        /// Produces a tab-separated text table. The first line holds the titles of the grid's
        /// visible columns, and each later line holds one DataTable row, with the cells chosen by
        /// each visible column's DataIndex.
        /// </summary>
        public void ToExcel(GridPanel gp, string fileName, DataTable dt, System.Web.HttpResponse resp)
        {
            //针对中文乱码处理
            resp.Clear();
            resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
            // fileName is placed in the header as given, with .xls appended.
            resp.AppendHeader("Content-Disposition", "attachment;filename=" + fileName + ".xls");
            resp.ContentType = "application nd.ms-excel";
            string colHeaders = "";
            string ls_item = "";
            int i = 0;

            int CNumMax = gp.ColumnModel.Columns.Count;
            //取得数据表各列标题，各标题之间以\t分割，最后一个列标题后加回车符
            string fdName = "";//字段名
            // Example: columns Name (visible), Code (hidden) and Qty (visible, last) give the
            // header text Name\tQty\n and the field list name,qty once the trailing comma is cut.
            for (i = 0; i < CNumMax; i++)
            {
                if (i == CNumMax - 1)
                {
                    if (!gp.ColumnModel.Columns[i].Hidden)
                    {
                        colHeaders += gp.ColumnModel.Columns[i].Text;
                        fdName += gp.ColumnModel.Columns[i].DataIndex + ",";
                    }
                    colHeaders += "\n";
                }
                else
                {
                    if (!gp.ColumnModel.Columns[i].Hidden)
                    {
                        colHeaders = colHeaders + gp.ColumnModel.Columns[i].Text + "\t";
                        fdName += gp.ColumnModel.Columns[i].DataIndex + ",";
                    }
                }
            }

            resp.Write(colHeaders);
            // The trailing comma is cut here. If no column is visible, fdName stays empty and
            // splits into a single empty name, so each row becomes one blank cell.
            if (fdName != "")
                fdName = fdName.Substring(0, fdName.LastIndexOf(","));

            string[] fName = fdName.Split(new char[] { ',' });

            CNumMax = fName.Length;
            //向HTTP输出流中写入取得的数据信息

            //逐行处理数据   
            for (int rowNum = 0; rowNum < dt.Rows.Count; rowNum++)
            {
                i = 0;
                for (i = 0; i < CNumMax; i++)
                {
                    // A DataIndex with no matching DataTable column gives an empty cell instead of
                    // throwing.
                    string cell = dt.Columns.Contains(fName[i]) ? dt.Rows[rowNum][fName[i]].ToString() : "";
                    if (i == CNumMax - 1)
                    {
                        ls_item += EditString(cell) + "\n";
                    }
                    else
                    {
                        ls_item += EditString(cell) + "\t";
                    }
                }

                // Each row is written as soon as it is built, and ls_item is reset, so the whole
                // table is never held as one string.
                resp.Write(ls_item);
                ls_item = "";
            }

            Response.Flush();
            // Ending the response aborts the rest of the request, so code placed after a ToExcel
            // call does not run.
            resp.End();
        }

        //处理页内姓名
        private static string EditString(string text1)
        {
            // Tabs and line breaks are the cell and row separators in the output, so any inside a
            // value become spaces to keep columns aligned; quotes are dropped. Example: a value of
            // a, tab, b is written as a b.
            if (text1.IndexOf('\r') != -1)
                text1 = text1.Replace('\r', ' ');           // 把回车符换为空格
            if (text1.IndexOf('\n') != -1)
                text1 = text1.Replace('\n', ' ');           // 把换行符换为空格
            if (text1.IndexOf('\t') != -1)
                text1 = text1.Replace('\t', ' ');           // 把Tab换为空格

            if (text1.IndexOf("'") != -1)
                text1 = text1.Replace("'", "");              // 把单引号换为空
            if (text1.IndexOf("\"") != -1)
                text1 = text1.Replace("\"", "");              // 双引号换为空字符
            return text1;
        }

        #endregion
    }
}
