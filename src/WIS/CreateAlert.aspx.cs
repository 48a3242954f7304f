/*
 * Creates or renames an alert type. With flag=1, Page_Load loads the alert named by alertid and
 * puts its name in the text area. The confirm button saves the posted name and sets alert_id only
 * when alertid is non-empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;

namespace ALSAREL.Site.WIS
{
    public partial class CreateAlert : PageBase
    {
        WIS_alert _WIS_alert = new WIS_alert();
        bllAlert _bllAlert = new bllAlert();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both keys are required on every request. flag must parse as an integer, and alertid
            // must too when flag is 1.
            int flag = int.Parse(Request.QueryString["flag"].ToString());
            string alertid = Request.QueryString["alertid"].ToString();
            if (flag == 1) {
                bindData(int.Parse(alertid));
            }
        }
        public void bindData(int alertid) {
            _WIS_alert = _bllAlert.getOne(alertid);
            this.alert_name.Text = _WIS_alert.alert_type;
        }
        /// <summary>
        /// 保存异常名称
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void BtnConfirm_Click(object sender,EventArgs e) {
            // The raw posted field is read, not alert_name.Text, and an empty name stops the save.
            if (Request.Form["alert_name"] == "")
            {
                X.Msg.Alert("提示", "请填写异常名称！").Show();
            }
            else
            {
                if (Request.QueryString["alertid"].ToString() != "")
                {
                    _WIS_alert.alert_id = int.Parse(Request.QueryString["alertid"].ToString());
                }
                _WIS_alert.alert_type = Request.Form["alert_name"];
                // A result above zero counts as success. In both branches the text area is
                // refilled with the posted name so the typed text stays after the message.
                if (_bllAlert.save(_WIS_alert) > 0)
                {
                    X.Msg.Alert("提示", "保存成功！").Show();
                    alert_name.Text = Request.Form["alert_name"];
                }
                else {
                    X.Msg.Alert("提示", "保存失败！").Show();
                    alert_name.Text = Request.Form["alert_name"];
                }
            }
        }
    }
}
