/*
 * Lists repair records and releases a repair as new dispatch entries. On a first, non-Ajax load
 * the page fills two grids, one with unreleased repair records and one with released ones. The
 * client calls releaseTask with one repair record as JSON. It copies the source batch's dispatch
 * entries from the record's process code onward into a new batch, saves each copy under the
 * current user, and then updates that repair record's status with the new batch code and user.
 */
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Web;
using ALSAREL.Core.Bussiness.WIS;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Component.Tools;

namespace ALSAREL.Site.WIS_pad
{
    public partial class FixList : System.Web.UI.Page
    {
        private bllRepaireRecord _bllRepaireRecord = new bllRepaireRecord();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Ajax requests skip this initial binding.
            if (!X.IsAjaxRequest)
            {
                // Both binders ignore their arguments, so nulls are passed.
                BindData1(null, null);
                BindData2(null, null);
            }
        }

        protected void BindData1(Object sender, StoreReadDataEventArgs e)
        {
            dpg.DataSource = _bllRepaireRecord.getUnreleasedRecord(); ;
            dpg.DataBind();
        }

        protected void BindData2(Object sender, StoreReadDataEventArgs e)
        {
            ypg.DataSource = _bllRepaireRecord.getReleasedRecord();
            ypg.DataBind();
        }

        [Ext.Net.DirectMethod]
        public void releaseTask(string data)
        {
            bllTaskDispatching objTask = new bllTaskDispatching();
            Dictionary<string, string> dic = JSON.Deserialize<Dictionary<string, string>>(data);
            string processCode = dic["process_code"].ToString();
            string batchCode = dic["source_batch_code"].ToString();
            List<WIS_pg> lst = objTask.getBgListByBatchCode(batchCode);
            int i = 0;
            IndexNums objIndex = new IndexNums();
            // One new number is created before the loop, so every copy in this call shares it and
            // differs only by its suffix.
            string batchCodeNew = objIndex.CreateIndexNum("GDPC");
            string batchCodeNewStr = "";
            string pg_user_id_str = "";
            foreach (WIS_pg obj in lst)
            {
                // Process codes are compared as integers, and a non-numeric code throws. With
                // processCode "30" and entries 10, 20, 30 and 40, only 30 and 40 are copied.
                if (int.Parse(obj.process_code) >= int.Parse(processCode))
                {
                    // Only the first entry that is copied, in list order, gets this fixed
                    // last-process value.
                    if (i == 0)
                    {
                        obj.last_process_code = "无";
                    }
                    i++;
                    obj.pg_id = -1;
                    obj.pg_code = "";
                    // A code without an underscore becomes "<new>_1" at level 1. For "X_2" the
                    // suffix is incremented, giving "<new>_3" at level 3.
                    if (obj.batch_code.Split('_').Length == 1)
                    {
                        obj.batch_code = batchCodeNew + "_1";
                        obj.fix_level = 1;
                    }
                    else
                    {
                        int j = int.Parse(obj.batch_code.Split('_')[1]) + 1;
                        obj.batch_code = batchCodeNew + "_" + j.ToString();
                        obj.fix_level = j;
                    }
                    batchCodeNewStr = obj.batch_code;
                    obj.fix_source_bg_code = dic["bg_code"].ToString();
                    obj.fix_source_pg_code = dic["pg_code"].ToString();
                    obj.pg_typeid = 2;
                    obj.pgtype = 0;
                    // Every copy gets the same quantity from the record's repaire_num.
                    obj.pg_num = int.Parse(dic["repaire_num"].ToString());

                    DotNetUser pgUser = DotNetUser.GetUser();
                    obj.pg_user_id = pgUser.UserID;
                    obj.pg_user_num = pgUser.UserNum;
                    obj.pg_username = pgUser.UserName;
                    pg_user_id_str = obj.pg_user_id;
                    obj.pg_time = DateTime.Now;
                    objTask.Savepg(obj);
                }
            }
            // If no entry matched, empty strings are passed for the batch code and the user.
            _bllRepaireRecord.setStatus(dic["guid"].ToString(), batchCodeNewStr, pg_user_id_str);
        }

    }
}
