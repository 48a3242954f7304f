/*
 * Edits the ordered list of people notified for the alert given by the alertid query value. The
 * first load sets the alert name and stores in PersonNum how many rows the save loop should read.
 * BtnSave_Click reads numbered form fields such as inputName_1 and inputName_2 up to that count
 * and saves each as a WIS_alertflow. transferDtToJson gives the browser the existing rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness;
using Ext.Net;

namespace ALSAREL.Site.WIS
{
    public partial class SetAlertProcess : PageBase
    {
        /// <summary>
        /// Holds the existing row count as text, for use from the page markup.
        /// </summary>
        protected string ssid;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                this.alert_name.Value = Request.QueryString["alerttype"];
                bllAlertFlow bll = new bllAlertFlow();
                System.Data.DataTable dt = bll.getDataByAlertID(int.Parse(Request.QueryString["alertid"]));
                ssid = dt.Rows.Count.ToString();
               // Zero existing rows still gives 1, so a first save reads one row of fields.
               if (dt.Rows.Count == 0)
                    PersonNum.Text = (dt.Rows.Count + 1).ToString();
                else
                    PersonNum.Text = dt.Rows.Count.ToString();
            }
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            // PersonNum comes back from the browser, and a non-numeric value throws.
            int num=int.Parse(PersonNum.Text);

            bllAlertFlow bll = new bllAlertFlow();
            for (int i = 1; i <= num; i++)
            {
                string inputname = "inputName_"+i.ToString();
                string inputUsernum = "inputUserNum_" + i.ToString();
                string flowid = "flowID_"+i.ToString(); 

                // An empty name ends the loop, and later rows are ignored. A name field that is
                // missing entirely returns null, which is not "", so it does not stop the loop.
                if (Request[inputname] == "")  
                {
                    break;
                }

                ALSAREL.Core.Model.WIS_alertflow m = new ALSAREL.Core.Model.WIS_alertflow();

                string msg = "textMessage_"+i.ToString();
                string day = "inputDay_"+i.ToString();
                string hour = "inputHour_"+i.ToString();
                string minute = "inputMinute_"+i.ToString();

                // An empty flowID is stored as -1 instead of being parsed.
                if (Request.Form[flowid] == "")
                {
                    m.flow_id = -1;
                }
                else
                {
                    m.flow_id=int.Parse(Request.Form[flowid]);
                }

                m.flow_username = Request.Form[inputname];
                m.flow_userid = Request.Form[inputUsernum];
                m.flow_msg = Request.Form[msg];

                // flow_num is the row's position, so the order on the form sets the sequence.
                m.flow_num = i;
                m.alter_id = int.Parse(Request.QueryString["alertid"]);


                // Empty fields count as 0, and permission_time is in minutes: 1 day, 2 hours and
                // 30 minutes give 1440 + 120 + 30 = 1590. A non-numeric field shows the alert and
                // returns, and rows already saved in earlier iterations remain.
                try
                {
                    int d;
                    int m1;
                    int h;
                    if (Request.Form[day] == "")
                    {
                        d = 0;
                    }
                    else
                    {
                        d = int.Parse(Request.Form[day]);
                    }

                    if (Request.Form[minute] == "")
                    {
                        m1 = 0;
                    }
                    else
                    {
                        m1 = int.Parse(Request.Form[minute]);
                    }
                    if (Request.Form[hour] == "")
                    {
                        h = 0;
                    }
                    else
                    {
                        h = int.Parse(Request.Form[hour]);
                    }

                    m.permission_time = d * 24 * 60 + h * 60 + m1;
                }
                catch (Exception)
                {
                    X.Msg.Alert("提示", "请输入正确的时间数字").Show();
                    return;
                }
                PageBase.LoginUserInfo user = new PageBase.LoginUserInfo();
                m.create_username = user.UserName;
                m.create_userid = user.UserID;
                m.create_time = DateTime.Now;

                bll.save(m);
            }

            X.Msg.Alert("提示", "保存成功！").Show();
        }

        /// <summary>
        /// 获取当前接收人员
        /// </summary>
        /// <returns></returns>
        [DirectMethod]
        public string transferDtToJson()
        {
            // Values are escaped with JavaScriptStringEncode while column names are not. No rows
            // gives "[{}]", one empty object, rather than "[]".
            bllAlertFlow bll = new bllAlertFlow();
            System.Data.DataTable dt = bll.getDataByAlertID(int.Parse(Request.QueryString["alertid"]));
            if (dt.Rows.Count > 0)
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                builder.Append("[");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    builder.Append("{");
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        builder.Append("\"");
                        builder.Append(dt.Columns[j].ColumnName);
                        builder.Append("\":\"");
                        builder.Append(HttpUtility.JavaScriptStringEncode(dt.Rows[i][j].ToString()));
                        builder.Append("\"" + ",");
                    }
                    builder.Remove(builder.Length - 1, 1);
                    builder.Append("},");
                }
                builder.Remove(builder.Length - 1, 1);
                builder.Append("]");
                return builder.ToString();
            }
            return "[{}]";
        }
    }
}
