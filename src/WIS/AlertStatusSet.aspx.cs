/*
 * Shows one alert step from its query string and records the state the handler picks. On save, the
 * current step gets a state, a dispose time and its elapsed minutes. If escalation is chosen, the
 * next handler's step is started first. When the save finishes, the parent's topWindow is closed.
 */
using System;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using Ext.Net;

namespace ALSAREL.Site.WIS
{
    public partial class AlertStatusSet : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // All four query keys must be present, because a missing key makes ToString throw.
            string flowMsg = Request.QueryString["flowMsg"].ToString();
            string alertType = Request.QueryString["alertType"].ToString();
            string startUsername = Request.QueryString["startUsername"].ToString();
            string startTime = Request.QueryString["startTime"].ToString();
            type.InnerText = alertType;
            person.InnerText = startUsername;
            time.InnerText = startTime;
            msg.InnerText = flowMsg;           
        }

        /// <summary>
        /// 保存节点状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void BtnSave_Click(object sender, EventArgs e)
        {
            WIS_alertop _alertop = new WIS_alertop();
            WIS_alertop _nextalertop = new WIS_alertop();
            bllAlertop _bllAlertop = new bllAlertop();
            _alertop.alertop_id = int.Parse(Request.QueryString["alertopid"].ToString());
            int alertid = int.Parse(Request.QueryString["alertid"].ToString());
            int flowNum = int.Parse(Request.QueryString["flowNum"].ToString());

            if (radio1.Checked) { _alertop.current_state = "正在解决中"; }
            if (radio2.Checked) { _alertop.current_state = "已解决"; }
            // Escalation needs a next handler. If getNextPerson returns null, a message is shown
            // and the method returns before the current step is saved, so that step keeps its old
            // state.
            if (radio3.Checked)
            {
                _alertop.current_state = "未解决，报后续处理人";
                _nextalertop = _bllAlertop.getNextPerson(alertid,flowNum);
                //1判断是否后续还有处理人
                if (_nextalertop != null)
                {
                    _nextalertop.current_state = "已启动";
                    _nextalertop.start_time = DateTime.Now;
                    // The next handler's step is saved as started before the current step is
                    // written below.
                    _bllAlertop.setStatus(_nextalertop);
                }
                else
                {
                    X.Msg.Alert("提示", "没有后续处理人！").Show();
                    return;
                }
            }
            _alertop.dispose_time = DateTime.Now;
            string startTime = Request.QueryString["startTime"].ToString();
            DateTime ss = Convert.ToDateTime(startTime);
            // Elapsed time in whole minutes from the startTime query value to now; a step started
            // 90.4 minutes ago gives 90. This is the dispos_num that AlertManager turns into days,
            // hours and minutes.
            _alertop.dispos_num = Math.Round((DateTime.Now - ss).TotalMinutes);//处理时间

            _bllAlertop.setStatus(_alertop);
            X.Js.AddScript("window.parent.window.App.topWindow.close();");
        }
    }
}
