/*
 * Code-behind for a page that records a quality check against a work order given by the `pgdid`
 * query value. Page_Load reads the checking user from DotNetUser and the order's header row from
 * Getwispgd into page fields on every request. On the first, non-Ajax load it also fills the
 * reason drop-down. check_click then reads the posted defect rows and rejects the submission if
 * their total exceeds the checked count. Otherwise it saves one WIS_check, reads back its id,
 * saves one WIS_ngdate per defect row, and finally writes the good and defect totals back to the
 * check.
 */
using Ext.Net;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools;

namespace ALSAREL.Site.WIS_pad
{
    public partial class Wischecknum : Page
    {

        /// <summary>
        /// These fields are filled in Page_Load on every request, because check_click runs later in
        /// the same page instance and reads them.
        /// </summary>
        protected string pg_id;
        protected string check_num;
        protected string ng_num;
        protected string good_num;
        public string btid;
        protected string pplanid;
        protected string pgmaterial_id;
        protected string processname;
        protected string bguserid;
        protected string bg_usernum;
        protected string bgusername;
        protected string checkuserid;
        protected string check_usernum;
        protected string checkusername;
        protected string dept_id;
        protected string dept_name;
        private int _ngnum = 0;
        private int _goodnum = 0;
        protected string time1;

        bllcheck _bllcheck = new bllcheck();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The `btnid` value is turned into the check type in check_click as btid + 1.
            btid = Request.QueryString["btnid"];

            if (!X.IsAjaxRequest)
            {
                this.Data_Binding();
            }
            {
                DotNetUser checkUser = DotNetUser.GetUser();
                checkuserid = checkUser.UserID;
                check_usernum = checkUser.UserNum;
                checkusername = checkUser.UserName;
                pg_id = Request.QueryString["pgdid"];
                check_num = Request.QueryString["checknum"];
                if (!X.IsAjaxRequest)
                {
                    pgdid.Text = pg_id;
                    check1.Text = check_num;
                }
                bllcheck bllC = new bllcheck();
                // Only the first row is read; an order id with no rows makes Rows[0] throw.
                DataTable dt = bllC.Getwispgd(pg_id);

                bguserid = dt.Rows[0]["bg_userid"].ToString();
                bg_usernum = dt.Rows[0]["bg_user_num"].ToString();
                bgusername = dt.Rows[0]["bg_username"].ToString();
                dept_id = dt.Rows[0]["dept_id"].ToString();
                dept_name = dt.Rows[0]["dept_name"].ToString();
                pplanid = dt.Rows[0]["pplan_id"].ToString();
                pgmaterial_id = dt.Rows[0]["pg_material_id"].ToString();
                processname = dt.Rows[0]["process_name"].ToString();
            }
        }

        private DataTable getData()
        {
            bllAlertop _bllAlerp = new bllAlertop();
            DataTable aaa = _bllAlerp.getData();
            return aaa;
        }

        private void Data_Binding()
        {
            bllcheck _bllCheck = new bllcheck();
            DataTable reasondt = _bllCheck.GetAllngcode();
            int n = reasondt.Rows.Count;
            // The blank first entry with value "0" lets a row be posted with no reason picked.
            DropDownList.Items.Add(new System.Web.UI.WebControls.ListItem("", "0"));
            for (int i = 0; i < n; i++)
            {
                DropDownList.Items.Add(reasondt.Rows[i]["ngreason"].ToString());
                string aa = DropDownList.Text;
                if (aa == reasondt.Rows[i]["ngreason"].ToString())
                {
                }
            }
        }

        protected void check_click(object sender, DirectEventArgs e)
        {

            string value = check1.Text;
            WIS_ngdate md = new WIS_ngdate();
            // Repeated form fields with one name come back as a single comma-joined string, so
            // each array holds one entry per defect row on the page.
            string abc = Request.Form["DropDownList"];
            string[] values = abc.Split(',');


            string abcd = Request.Form["DropDownList1"];
            string[] valuess = abcd.Split(',');
            string aaa = Request.Form["num"];
            string[] valuesss = aaa.Split(',');
            int dd;
            int bb = values.Length;
            int cc = valuess.Length;
            int ff = valuesss.Length;
            // dd is the smallest of the three counts, so only complete rows are used; e.g. 3
            // reasons, 2 types and 3 counts give dd = 2.
            if (bb < cc)
                dd = bb;
            else
                dd = cc;
            if (ff < dd)
                dd = ff;
            for (int i = 0; i < dd; i++)
            {


                // A type label outside these four cases leaves ng_typeid and ngtype as set by the
                // previous row.
                switch (valuess[i])
                {
                    case "":
                        md.ng_typeid = 0;
                        md.ngtype = "";
                        break;
                    case "可返工":
                        md.ng_typeid = 1;
                        md.ngtype = "可返工";
                        break;
                    case "工废":
                        md.ng_typeid = 2;
                        md.ngtype = "工废";
                        break;
                    case "料废":
                        md.ng_typeid = 3;
                        md.ngtype = "料废";
                        break;
                }
                md.ng_reason = values[i];

                // A blank count is saved as 0 and adds nothing to the defect total.
                if (valuesss[i] == "")
                {
                    md.ng_num = 0;

                }
                else
                {
                    md.ng_num = int.Parse(valuesss[i]);
                    _ngnum = _ngnum + Utility.ToInt(md.ng_num, 0);

                }
            }
            // This check runs before anything is saved, so a rejected submission writes no rows.
            if (_ngnum > int.Parse(value))
            {
                ResourceManager.AddScript("Ext.Msg.alert('提示', '不良数不能超过质检数！');");
                return;
            }
            #region  

            WIS_check md2 = new WIS_check();
            // e.g. btnid "0" gives typeid 1.
            md2.typeid = int.Parse(btid) + 1;
            md2.pplan_id = int.Parse(pplanid);
            md2.pg_id = int.Parse(pg_id);

            md2.check_num = int.Parse(value);

            md2.check_username = checkusername;
            md2.check_user_id = checkuserid;
            // The time is cut to whole seconds and kept as a string because the same string is
            // used below to find the saved check row again.
            time1 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            md2.check_time = Convert.ToDateTime(time1);
            md2.pg_material_id = pgmaterial_id;
            md2.process_name = processname;

            md2.dept_id = dept_id;
            md2.dept_name = dept_name;

            _bllcheck.Savecheck(md2);
            // The new check row is looked up by order id plus that timestamp, and the first match
            // supplies check_id and check_code.
            DataTable dtray = _bllcheck.Getwischeckid(pg_id, time1);
            md.check_id = int.Parse(dtray.Rows[0]["check_id"].ToString());
            md.check_code = dtray.Rows[0]["check_code"].ToString();


            // The reporting user's details are reloaded by user name from Getwischeckid's sibling
            // lookup, not taken from the order row.
            DataTable dg = _bllcheck.Getwisuserinfo(bgusername);
            md.bg_userid = dg.Rows[0]["user_id"].ToString();
            md.bg_user_num = dg.Rows[0]["user_num"].ToString();
            md.bg_username = dg.Rows[0]["user_name"].ToString();
            md.check_time = Convert.ToDateTime(time1);
            md.check_username = checkusername;
            md.check_userid = checkuserid;
            md.check_user_num = check_usernum;




            #endregion 
            md.pplan_id = int.Parse(pplanid);
            md.pg_id = int.Parse(pg_id);
            md.pg_material_id = pgmaterial_id;
            md.process_name = processname;
            md.dept_id = dept_id;
            md.dept_name = dept_name;


            // The same row mapping as the first loop is repeated, but now each row is saved; one
            // md object is reused, so fields not reset here carry over between rows.
            for (int i = 0; i < dd; i++)
            {


                switch (valuess[i])
                {
                    case "":
                        md.ng_typeid = 0;
                        md.ngtype = "";
                        break;
                    case "可返工":
                        md.ng_typeid = 1;
                        md.ngtype = "可返工";
                        break;
                    case "工废":
                        md.ng_typeid = 2;
                        md.ngtype = "工废";
                        break;
                    case "料废":
                        md.ng_typeid = 3;
                        md.ngtype = "料废";
                        break;
                }
                md.ng_reason = values[i];

                if (valuesss[i] == "")
                {
                    md.ng_num = 0;

                }
                else
                {
                    md.ng_num = int.Parse(valuesss[i]);

                }


                _bllcheck.Savengdate(md);
            }


            // Good count is checked minus defects; e.g. 10 checked and 3 defects give 7.
            _goodnum = int.Parse(value) - _ngnum;
            _bllcheck.updatecheck(Utility.ToInt(md.check_id, 0), _goodnum, _ngnum);
            // Add_wispg runs only when at least one defect was recorded.
            if (_ngnum > 0)
                _bllcheck.Add_wispg(pg_id, time1);
            // Disabling the button keeps the same form from being submitted again from this page.
            btnsave.Disabled = true;
        }
    }
}
