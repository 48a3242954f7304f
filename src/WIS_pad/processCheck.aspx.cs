/*
 * Checks reported work entries and rolls the results up into batch and plan completion. On first
 * load the page fills the report grid and the reason list. Loadwischeck and Load3 fill the detail
 * grids for a chosen report id. save_click stores one check entry from the form fields.
 * completeCheck totals the saved entries by type, creates a repair record when any need repair,
 * and marks the report complete. When this was the last process, it can then mark the batch and
 * the plan complete. Each outcome is reported back through an alert.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Ext.Net;
using System.Data;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WIS;
using ALSAREL.Component.Tools;
namespace ALSAREL.Site.WIS_pad
{

    public partial class processCheck : System.Web.UI.Page
    {
        private bllpgdbg _bllpgdbg = new bllpgdbg();
        private bllNgReason _bllNgReason = new bllNgReason();
        private bllWisProcessCheck _bllWisProcessCheck = new bllWisProcessCheck();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                BindData(null, null);
                bindNgReason();
            }
        }
        public void BindData(Object sender, StoreReadDataEventArgs e)
        {
            DataTable dt = _bllpgdbg.getBgList();
            Ext.Net.Store store = gpnl.GetStore();
            store.DataSource = dt;
            store.DataBind();
        }
        [Ext.Net.DirectMethod]
        public void Loadwischeck(string bgid)
        {
            // The id arrives as a string, and a non-numeric value throws.
            DataTable dt = _bllpgdbg.GetBgInfo(int.Parse(bgid));
            Ext.Net.Store store = gpnl2.GetStore();
            store.DataSource = dt;
            store.DataBind();
        }
        private void bindNgReason()
        {
            reason.GetStore().DataSource = _bllNgReason.GetAllNgReason();
            reason.GetStore().DataBind();
        }
        [Ext.Net.DirectMethod]
        public void Load3(string bgid)
        {
            DataTable dt = _bllWisProcessCheck.getListByBgid(int.Parse(bgid));
            gpnl3.GetStore().DataSource = dt;
            gpnl3.GetStore().DataBind();
        }
        [Ext.Net.DirectMethod]
        public int save_click(string value2)
        {
            Dictionary<string, string> json = JSON.Deserialize<Dictionary<string, string>>(value2);

            WIS_processCheck obj = new WIS_processCheck();
            obj.guid = Guid.NewGuid().ToString();
            obj.bg_id = int.Parse(json["bg_id"]);
            obj.bg_code = json["bg_code"].ToString();
            // The check type comes from the form control, not from the JSON argument.
            obj.ng_type = int.Parse(check_result.Value.ToString());
            // A reason is stored only for types 1 and 2. For any other type, ng_reason is not set
            // here.
            if (obj.ng_type == 2 || obj.ng_type == 1)
            {
                obj.ng_reason = reason.Text;
            }
            // A non-numeric quantity throws before anything is saved.
            obj.ng_num = int.Parse(num.Text);
            DotNetUser checkUser = DotNetUser.GetUser();
            obj.check_user_id = checkUser.UserID;
            obj.check_user_name = checkUser.UserName;
            obj.check_time = DateTime.Now;
            return _bllWisProcessCheck.save(obj);
        }
        [Ext.Net.DirectMethod]
        public void completeCheck(string value1, string value2)
        {
            int bg_num = 0;
            int good_num = 0;
            int repaire_num = 0;

            Dictionary<string, string> json = JSON.Deserialize<Dictionary<string, string>>(value1);
            Dictionary<string, string>[] jsarr = JSON.Deserialize<Dictionary<string, string>[]>(value2);
            // Quantities are summed by type: "1" counts as good, "2" as bad and "3" as repair, and
            // any other type is ignored. For example, entries (1,5), (3,2) and (3,1) give good 5,
            // repair 3 and bad 0.
            foreach (Dictionary<string, string> js in jsarr)
            {
                if (js["ng_type"] == "1")
                {
                    good_num += int.Parse(js["ng_num"]);
                }
                if (js["ng_type"] == "2")
                {
                    bg_num += int.Parse(js["ng_num"]);
                }
                if (js["ng_type"] == "3")
                {
                    repaire_num += int.Parse(js["ng_num"]);
                }
            }
            DotNetUser ngUser = DotNetUser.GetUser();
            string ngUserId = ngUser.UserID;
            string ngUserName = ngUser.UserName;
            // A repair record is created only when the repair quantity is positive, and it starts
            // with status 0.
            if (repaire_num > 0)//不良品送维修
            {
                IndexNums objIndex = new IndexNums();
                WIS_repaireRecord repaireRecord = new WIS_repaireRecord();
                repaireRecord.guid = Guid.NewGuid().ToString();
                repaireRecord.source_bg_id = int.Parse(json["bg_id"]);
                repaireRecord.source_batch_code = json["batch_code"];
                repaireRecord.source_pg_id = int.Parse(json["pg_id"]);
                repaireRecord.repaire_num = repaire_num;
                repaireRecord.status = 0;
                repaireRecord.repaire_code = objIndex.CreateIndexNum("FXD");
                repaireRecord.check_time = DateTime.Now;
                repaireRecord.check_user = ngUserId;
                repaireRecord.record_time = DateTime.Now;
                bllRepaireRecord objRepaire = new bllRepaireRecord();
                // If adding the record fails, the method returns before setComplete, so the report
                // stays open.
                if (objRepaire.Add(repaireRecord) <= 0)
                {
                    X.Msg.Alert("提示", "保存失败，请联系技术人员！").Show();
                    return;
                }
            }
            // Only a negative result is handled as a failure, so zero continues as success.
            int iRes = _bllWisProcessCheck.setComplete(int.Parse(json["bg_id"]), bg_num, good_num, repaire_num, ngUserId, ngUserName);
            if (iRes < 0)
            {
                X.Msg.Alert("提示", "报工记录状态设置失败！").Show();
                return;
            }
            else
            {
                // Batch completion is checked only when this report is for the batch's last
                // process.
                if (_bllpgdbg.isLastProcess(json["batch_code"].ToString(), json["process_code"].ToString()))
                {
                    if (_bllpgdbg.ifCompleteBatch(json["batch_code"].ToString()))
                    {
                        if (!(_bllpgdbg.setBatchComplete(json["batch_code"].ToString()) > 0))
                        {
                            X.Msg.Alert("提示", "工单状态完成设置失败！").Show();
                            return;
                        }
                        // The plan is set complete only if all three checks pass. They are
                        // evaluated left to right and stop at the first false.
                        if (_bllpgdbg.ifCompletePplan(json["pplan_id"].ToString()) && _bllpgdbg.ifFixComplete(json["pplan_id"].ToString()) && _bllpgdbg.ifFixAllPg(json["pplan_id"].ToString()))
                        {
                            if (!(_bllpgdbg.setPplanComplete(json["pplan_id"].ToString()) > 0))
                            {
                                X.Msg.Alert("提示", "设置计划单状态出错！").Show();
                                return;
                            }
                        }
                    }
                }
                // This success message also appears when the batch or plan was not yet complete.
                X.Msg.Alert("提示", "保存成功！").Show();
            }
        }
        [Ext.Net.DirectMethod]
        public void delete(string guid)
        {
            // Any positive count counts as success, and zero or less shows the failure alert.
            if (_bllWisProcessCheck.delete(guid) > 0)
            {
                X.Msg.Alert("提示", "删除成功！").Show();
            }
            else
            {
                X.Msg.Alert("提示", "删除失败！").Show();
            }
        }
    }
}
