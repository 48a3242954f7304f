/*
 * Edits one dispatch record identified by the pgcode query value. The first load fills the form
 * through bindData. dept_load fills the department store, and Refresh fills the user store for the
 * chosen department name. Saving turns the chosen department and user names back into their IDs,
 * writes the record through the shared bllTaskDispatching instance, and on success reloads the
 * form from storage.
 */
using System;
using System.Data;
using System.Xml.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using ALSAREL.Component.Tools;
using ALSAREL.Core.Model;
namespace ALSAREL.Site.WIS
{
    public partial class WisTaskDispatchingEdit : PageBase
    {
        /// <summary>
        /// One business object per page instance, used by the load, save and user-list paths.
        /// </summary>
        bllTaskDispatching _bllTaskDispatching = new bllTaskDispatching(); 
       
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request keeps Ajax events from replacing edited values
            // with stored ones.
            if (!X.IsAjaxRequest)
            { 
                string pgcode = Request.QueryString["pgcode"].ToString();
                bindData(pgcode);
            }
        }

        protected void BtnEditNgReason_Click(object sender, DirectEventArgs e)
        { 
            string pg_code = Request.QueryString["pgcode"].ToString();
            WIS_pg model = new WIS_pg();
            model.pg_code = pg_code;
            // The quantity must parse as an integer and the hours as a double. The two yes/no
            // combos store 1 for "是" and 0 for anything else.
            model.pg_num = int.Parse(Request.Form["assignNum"]);
            model.process_code = Request.Form["processNum"];
            model.process_name = Request.Form["processname"] ;
            model.hour = double.Parse(Request.Form["laborHour"]);
            model.ischeck = Request.Form["isMustCheck"] == "是"?1:0;
            model.isprepare = Request.Form["ifPrepare"] == "是" ? 1 : 0;
            model.dept_name = dept.Text; 
            bllOrganization deptbll = new bllOrganization();
            DataTable deptt = deptbll.GetByName(dept.Text);
            // The first matching row supplies the ID; an unknown name yields zero rows and the
            // save is reported as failed.
            if (deptt.Rows.Count == 0)
            {
                X.Msg.Alert("提示", "保存失败！").Show();
                return;
            }
            model.dept_id = deptt.Rows[0]["ORGANIZATION_ID"].ToString();
            model.bg_username = user.Text; 
            // The chosen user name is looked up the same way; with no match, the save stops with
            // the failure alert.
            DataTable _userlist = _bllTaskDispatching.Getwisuserinfo(user.Text);
            if (_userlist.Rows.Count == 0)
            {
                X.Msg.Alert("提示", "保存失败！").Show();
                return;
            }
            model.bg_userid = _userlist.Rows[0]["user_id"].ToString();
            // The status combo's value is converted with System.Utility.ToInt, passing 0 as its
            // second argument.
            model.pgtype = System.Utility.ToInt(gdtype.Value, 0);


            if (_bllTaskDispatching.saveEditPg(model) > 0)
            {
                X.Msg.Alert("提示", "保存成功！").Show();
                // Rebinding after a successful save shows the values as stored.
                bindData(pg_code);
            }
            else
            {
                X.Msg.Alert("提示", "保存失败！").Show();
            }
        }
        //绑定参数
        protected void bindData(string pgcode)
        {
            WIS_pg model = new WIS_pg();
            model = _bllTaskDispatching.getByPgcode(pgcode);
            // An unknown code leaves every control as it was.
            if (model != null)
            {
                this.pgcode.Text = pgcode;
                this.processname.Text = model.process_name;
                this.assignNum.Text = model.pg_num.ToString();
                this.processNum.Text = model.process_code.ToString();
                this.laborHour.Text = model.hour.ToString();
                this.isMustCheck.Text = model.ischeck == 1 ? "是" : "否";
                this.ifPrepare.Text = model.isprepare == 1 ? "是" : "否";
                // Department and user are set only when stored, so empty values leave those combos
                // untouched.
                if (!string.IsNullOrEmpty(model.dept_name)) this.dept.Text = model.dept_name.ToString();
                if (!string.IsNullOrEmpty(model.bg_username)) this.user.Text = model.bg_username.ToString();
                switch (model.pgtype.ToString())
                {
                    case "0":
                        this.gdtype.Text = "待加工";
                        break;
                    case "1":
                        this.gdtype.Text = "加工中";
                        break;
                    case "2":
                        this.gdtype.Text = "暂停中";
                        break;
                    case "3":
                        this.gdtype.Text = "已完工";
                        break;
                }
                this.gdtype.Text = model.pgtype.ToString();
            }  
        }

        protected void dept_load(object sender, EventArgs e)
        {
            bllOrganization deptbll = new bllOrganization(); 
            DataTable dept = deptbll.GetOrganizition_1();
            this.deptinfo.DataSource = dept;
            this.deptinfo.DataBind();
        }

        protected void Refresh(object sender, EventArgs e)
        {
            // With no department chosen, the user store is not rebound and keeps its earlier list.
            if (!string.IsNullOrEmpty(this.dept.Text.ToString()))
            {
                DataTable user = _bllTaskDispatching.Getperson(this.dept.Text.ToString());
                this.userinfo.DataSource = user;
                this.userinfo.DataBind();
            }
        }
    }
}
