/*
 * Backs a material requisition page that works in two modes, chosen by the flag query value. With
 * flag 1 it prepares a new requisition: it generates a number and today's date and loads the order
 * grid and the pending-material grid. Any other flag value shows a stored requisition, read-only,
 * by its ll_id. Query values seed the hidden fields on the first, non-Ajax load. Save_Click later
 * reads those fields back, writes one header row through Save1 and one line row per grid record
 * through Save2, and links the lines to the header by a fresh GUID.
 */
using System;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WMS;
using System.Data;
using ALSAREL.Component.Tools.DotNetCode;
using Ext.Net;
using System.Web;
using System.Web.Security;
using System.Linq;
using Newtonsoft.Json.Linq;
using ALSAREL.Core.Model;

using System.Collections.Generic;
using Microsoft.SqlServer.Server;
using Newtonsoft.Json;
using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Web.UI;
using System.Security.Cryptography;

namespace ALSAREL.Site.WIS_WPC
{
    public partial class Wisllshenqing : PageBase
    {
        /// <summary>
        /// Written in Page_Load with the generated code, the pg_id value and the date; being
        /// static, each holds one value for the whole class rather than one per page instance.
        /// </summary>
        public static string lldcode;
        public static string pgdid;
        public static string lldate;
        private bllStorage _bllStorage = new bllStorage();
        private bllUserInfo _blluserinfo = new bllUserInfo();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                hdpgcode.Text = Request.QueryString["pgcode"];
                txtCode1.Text = hdpgcode.Text;
                tfdll_username.Text = Request.QueryString["username"];
                // The flag query value must be present and numeric, or this line throws. Any value
                // other than 1 selects the read-only mode.
                int flag = int.Parse(Request.QueryString["flag"].ToString());
                if (flag == 1)
                {
                    hdpg_id.Text = Request.QueryString["pg_id"];
                    pgdid = hdpg_id.Text;
                    tfdll_userid.Text = Request.QueryString["userid"];
                    string deptids = Request.QueryString["deptid"];
                    deptid.Text = deptids;
                    pplanid.Text = Request.QueryString["pplanid"];
                    dfStart.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
                    lldate = dfStart.Text;
                    // The number is SL, then the six-digit yyMMdd date, then the GetSysID value
                    // padded to at least three digits. An id of 7 becomes 007, while 1234 stays
                    // 1234 because PadLeft never truncates.
                    string count = _bllStorage.GetSysID("PRKDJID").PadLeft(3, '0');
                    string time = System.DateTime.Now.ToString("yyMMdd");
                    tfdll_code.Text = "SL" + time + count;
                    lldcode = tfdll_code.Text;
                    // New mode shows the ljnum column and the save and cancel buttons that the
                    // read-only mode hides.
                    ljnum.Hidden = false;
                    BtnSave.Hidden = false;
                    BtnCanel.Hidden = false;
                    InitgpPg1();
                    InitgpPgSubmit1();

                }
                else
                {
                    ljnum.Hidden = true;
                    BtnSave.Hidden = true;
                    BtnCanel.Hidden = true;
                    hdpg_id.Text = Request.QueryString["pg_id"];
                    InitgpPgSubmit2();
                }
            }
        }
        /// <summary>
        /// 单据信息查询
        /// </summary>
        protected void InitgpPg1()
        {

            // Holds the pgcode query value that Page_Load copied into hdpgcode, so this must run
            // after that copy.
            var pplanId = hdpgcode.Text;

            bllpgdbg bllpgdbgs = new bllpgdbg();
            //获取领料单数据
            System.Data.DataTable dt = bllpgdbgs.GetPgInfo(pplanId);
            Store store = gpPg.GetStore();
            store.DataSource = dt;
            store.DataBind();
        }
        /// <summary>
        /// 待领料信息查询
        /// </summary>
        protected void InitgpPgSubmit1()
        {
            // Keyed by the pg_id query value rather than the code; like InitgpPg1, it depends on
            // Page_Load having filled the hidden field first.
            var pplanId = hdpg_id.Text;

            bllpgdbg bllpgdbgs = new bllpgdbg();
            //获取领料单数据
            System.Data.DataTable dt = bllpgdbgs.GetPgSubmitInfo(pplanId);
            Store store = gpPg1.GetStore();
            store.DataSource = dt;
            store.DataBind();
        }
        /// <summary>
        /// 查询领料记录信息
        /// </summary>
        protected void InitgpPgSubmit2()
        {
            // In read-only mode ll_id comes straight from the query string and keys both lookups.
            var pplanId = Request.QueryString["ll_id"];

            bllpgdbg bllpgdbgs = new bllpgdbg();
            //获取领料单数据
            DataTable dt = bllpgdbgs.GetSlpgInfo_1(pplanId);
            // Row 0 must exist: an unknown ll_id gives an empty table and this indexer throws. The
            // stored date is reparsed and shown as yyyy-MM-dd.
            string datetime = dt.Rows[0]["ll_date"].ToString();
            datetime = Convert.ToDateTime(datetime).ToString("yyyy-MM-dd");
            dfStart.Text = datetime;
            tfdll_code.Text = dt.Rows[0]["ll_code"].ToString();

            Store store = gpPg.GetStore();
            store.DataSource = dt;
            store.DataBind();

            //获取领料单数据
            System.Data.DataTable dt1 = bllpgdbgs.GetPgSubmitInfo_2(pplanId);
            Store store1 = gpPg1.GetStore();
            store1.DataSource = dt1;
            store1.DataBind();
        }
        /// <summary>
        /// 保存领料记录
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        [DirectMethod]
        public void Save_Click(string value1, string value2)
        {
        

            bllpgdbg bllslpg = new bllpgdbg();

            WIS_ll wisll = new WIS_ll();
            WIS_llm wisllm = new WIS_llm();
            string value_2 = value1;
            string _value_2 = value2;
            // value1 is only checked for having rows; the line items come from value2.
            Dictionary<string, string>[] dict_2 = JSON.Deserialize<Dictionary<string, string>[]>(value_2);
            Dictionary<string, string>[] dict_3 = JSON.Deserialize<Dictionary<string, string>[]>(_value_2);
            // An empty array in either argument returns before anything is written, so a header is
            // never saved without lines.
            if (dict_3.Count() == 0)
            {
                return;
            }

            if (dict_2.Count() == 0)
            {
                
                return;
            }
            // Header fields are read from the page controls. dfStart must parse as a date, or
            // DateTime.Parse throws before Save1 runs.
            wisll.ll_id = Guid.NewGuid().ToString();
            wisll.pg_id = int.Parse(hdpg_id.Text);
            DateTime ss = DateTime.Parse(dfStart.Text);
            wisll.ll_date = ss;
            wisll.ll_deptid = deptid.Text;
            wisll.ll_userid = tfdll_userid.Text;
            wisll.ll_code = tfdll_code.Text;
            bllslpg.Save1(wisll);
            if (dict_3.Count() == 0)
            {
                return;
            }
           
            // One WIS_llm object is refilled and passed to Save2 on each pass. seq numbers the
            // lines from 1 in grid order, and ll_id ties each line to the header saved above.
            for (int i = 0; i < dict_3.Count(); i++)
            {
                wisllm.material_id = dict_3[i]["MATERIAL_ID"].ToString();
                wisllm.llm_id = Guid.NewGuid().ToString();
                wisllm.ll_id = wisll.ll_id.ToString();
                wisllm.sl_num = Convert.ToDouble(dict_3[i]["sl_num"].ToString());
                wisllm.ll_num = Convert.ToDouble(dict_3[i]["ll_num"].ToString());
                wisllm.seq = i+1;

                bllslpg.Save2(wisllm);
            }

        }
    }
    
}
