/*
 * Inspection-entry page for one dispatch record. On first load it takes pgdid from the query
 * string, fills text boxes with the part and process details, and binds the inspection items of
 * that record's probill to dedetailStore. Save receives the edited grid rows as JSON and rejects
 * the whole batch if any row lacks a test value. It then grades each value against its small and
 * big limits and passes one INSERT statement per row to bllWIScheckdetail.Insert. txtpgdid carries
 * the dispatch id from the load into Save.
 */
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness;
using System.Data;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.WIS;
using NewLife.Log;

namespace ALSAREL.Site.WIS_pad
{
    public partial class WIScheckdetail : System.Web.UI.Page
    {
        bllcheck _bllcheck = new bllcheck();
        bllWIScheckdetail _bllWIScheckdetail = new bllWIScheckdetail();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                string pgdid = Request.QueryString["pgdid"];
                string defectivename = Request.QueryString["defectivename"];
                string defectivetype = Request.QueryString["defectivetype"];
                string defectivenum = Request.QueryString["defectivenum"];
                string defectiveuser = Request.QueryString["defectiveuser"];
                // Nothing is bound when pgdid is missing. A non-numeric pgdid makes
                // Convert.ToInt32 throw.
                if (!string.IsNullOrEmpty(pgdid))
                {
                    DataTable dt = _bllcheck.Getwispginfo(Convert.ToInt32(pgdid));
                    if (dt.Rows.Count > 0)
                    {
                        txtpartno.Text = dt.Rows[0]["pg_material_id"].ToString();
                        txtpartname.Text = dt.Rows[0]["pg_material_name"].ToString();
                        txtprocessno.Text = dt.Rows[0]["process_code"].ToString();
                        txtprocessname.Text = dt.Rows[0]["process_name"].ToString();
                        txtprobill_id.Text = dt.Rows[0]["probill_id"].ToString();
                        txtpgdid.Text = pgdid;
                        // The inspection items come from the probill id of the dispatch row, not
                        // from the query string.
                        DataTable dt1 = _bllcheck.Getwisprobill(Convert.ToInt32(dt.Rows[0]["probill_id"].ToString()));
                        InitdedetailStore(dt1);
                    }
                }
            }

        }


        protected void InitdedetailStore(DataTable dt)
        {
            DataTable staffs = dt;
            dedetailStore.DataSource = staffs;
            dedetailStore.DataBind();
        }

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal in Save. Null
        /// stays null, which concatenates as an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        [DirectMethod]
        public void Save(object sender, DirectEventArgs e)
        {
            string checkdetail_id = "";  //主键
            int ngdate_id = 0;   //不良单ID
            int pg_id = 0;  //派工单ID
            string ckp_id = "";   //质检项目Id
            int probill_id = 0;   //工序作业指导书表Id
            string typecode = "";    //检验项目编码
            string typename = "";    //检验项目名称
            string unit = "";    //单位
            decimal stdvalue = 0.0M;    //标准值
            decimal big = 0.0M;    //大值
            decimal small = 0.0M;  //小值
            string note = "";    //备注
            decimal checkvalue = 0.0M;    //检验值
            string memo = "";    //合格不合格描述
            int seq = 0;    //序号
            int ck_type = 0;   //检验结果0不合格1合格


            // Values is a JSON array of row objects, and each object needs every key read below or
            // the indexer throws.
            string strdata = e.ExtraParams["Values"];

            Dictionary<string, string>[] activeitems = JSON.Deserialize<Dictionary<string, string>[]>(strdata);
            
            // An empty batch does nothing: no message, no insert, and the window stays open.
            if (activeitems.Count() == 0)
            {
            }
            else
            {

                // This validation pass runs before any SQL is built, so a single blank result
                // means none of the rows are saved.
                foreach (Dictionary<string, string> item in activeitems)
                {
                    string pg_qty = item["result"].ToString();

                    if (string.IsNullOrEmpty(pg_qty))
                    {
                        X.Msg.Alert("提示", "请输入测试值！").Show();
                        return;
                    }

                }

                List<string> sqllist = new List<string>();

                foreach (Dictionary<string, string> item in activeitems)
                {
                    // Each row gets a fresh GUID key. ngdate_id is always 0 here, and pg_id comes
                    // from the text box filled in Page_Load.
                    checkdetail_id = System.Guid.NewGuid().ToString();  //主键
                    ngdate_id = 0;
                    pg_id = Convert.ToInt32(txtpgdid.Text.ToString());

                    ckp_id = item["ckp_id"];   //质检项目Id

                    probill_id = Convert.ToInt32(item["probill_id"]);   //工序作业指导书表Id
                    typecode = item["typecode"];    //检验项目编码
                    typename = item["typename"];    //检验项目名称
                    unit = item["unit"];    //单位

                    stdvalue = Convert.ToDecimal(item["stdvalue"]);    //标准值
                    big = Convert.ToDecimal(item["big"]);    //大值

                    small = Convert.ToDecimal(item["small"]);  //小值


                    note = item["note"];    //备注
                    checkvalue = Convert.ToDecimal(item["result"]);    //检验值
                    memo = item["resultnote"];    //合格不合格描述
                    seq = Convert.ToInt32(item["xh"]);    //序号



                    // A row passes (1) only when small <= value <= big, inclusive at both ends.
                    // For example, with limits 9.8 and 10.2, a value of 10.2 passes and 10.25
                    // fails.
                    if (checkvalue < small || checkvalue > big)
                    {
                        ck_type = 0;
                    }
                    else
                    {
                        ck_type = 1;
                    }
                    // Text columns go through SqlText and are quoted. Numeric columns are written
                    // bare using ToString.
                    string sql = "INSERT INTO dbo.WIS_checkdetail(checkdetail_id,ngdate_id,pg_id,ckp_id,probill_id,typecode,typename,unit,stdvalue,big,small,note,checkvalue,memo,seq,ck_type) VALUES\r\n                            ('" + checkdetail_id + "'," + ngdate_id.ToString() + "," + pg_id.ToString() + ",'" + SqlText(ckp_id) + "'," + probill_id.ToString() + ",'" + SqlText(typecode) + "','" + SqlText(typename) + "','" + SqlText(unit) + "'," + stdvalue.ToString() + "," + big.ToString() + "," + small.ToString() + ",'" + SqlText(note) + "'," + checkvalue.ToString() + ",'" + SqlText(memo) + "'," + seq.ToString() + " ," + ck_type.ToString() + ")";
                    XTrace.WriteLine(sql);
                    sqllist.Add(sql);

                }
                // All statements are handed over in one call, and the result only decides which
                // message is shown.
                if (_bllWIScheckdetail.Insert(sqllist))
                {
                    X.Msg.Alert("提示", "保存成功！").Show();
                }
                else
                {
                    X.Msg.Alert("提示", "保存失败！").Show();

                }
                // The close script is registered whether or not the insert succeeded.
                ClientScript.RegisterStartupScript(this.Page.GetType(), "", "<script language=javascript>window.close();</script>");
            }



        }
    }




}
