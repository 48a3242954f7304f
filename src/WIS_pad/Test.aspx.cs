/*
 * Shows a plan grid, a plan header grid and a detail grid, with the query variant picked by the
 * btnid query-string value ("1", "2" or "3"). It also opens the product document for a chosen
 * dispatch row. Because btnid is read in Page_Load before the Ajax check, every store read on the
 * page sees the same variant. The detail and header reads filter by the value held in the pplan
 * hidden field.
 */
using System;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WIS;
using System.Data;


namespace ALSAREL.Site.WIS_pad
{
    public partial class Test : PageBase
    {
        /// <summary>
        /// Set by Processfile just before the redirect; they only matter within that request.
        /// </summary>
        public string filepath;
        public string filename;
        protected string btnid;
        private DataTable dt;
        private DataTable lst;

        protected void Page_Load(object sender, EventArgs e)
        {
            btnid = Request.QueryString["btnid"];

            if (!X.IsAjaxRequest)
            {
                BindData();
            }
        }

        private void BindData()
        {
            bllcheck objbllcheck = new bllcheck();
            // Any other btnid, including none, leaves lst null, so the grid is bound to nothing.
            switch (btnid)
            {
                case "1": lst = objbllcheck.Getwispplan_1(); break;
                case "2": lst = objbllcheck.Getwispplan_2(); break;
                case "3": lst = objbllcheck.Getwispplan_3(); break;
            }
            Ext.Net.Store store = GridPanel1.GetStore();
            store.DataSource = lst;
            store.DataBind();
        }

        protected void Loadwischeck(object sender, StoreReadDataEventArgs e)
        {
            bllcheck objbllcheck = new bllcheck();
            switch (btnid)
            {
                case "1": dt = objbllcheck.Getwispg1(pplan.Text); break;
                case "2": dt = objbllcheck.Getwispg2(pplan.Text); break;
                case "3": dt = objbllcheck.Getwispg3(pplan.Text); break;
            }
            Ext.Net.Store store = tpnlDeviceCareClassify.GetStore();
            store.DataSource = dt;
            store.DataBind();
        }
        protected void initpplan(object sender, StoreReadDataEventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Loads the header of the plan whose id is held in pplan.
        /// </summary>
        protected void pplanload(object sender, StoreReadDataEventArgs e)
        {
            bllcheck objbllcheck = new bllcheck();
            DataTable dt = objbllcheck.Getwis_pplan(pplan.Text);
            Ext.Net.Store store = plantop.GetStore();
            store.DataSource = dt;
            store.DataBind();
        }

        protected void GetMaterialInfo(string pplanid)
        {
            bllcheck objbllcheck = new bllcheck();
            DataTable dt = objbllcheck.Getwis_pplan(pplanid);
            tpnlDeviceCareClassify.GetStore().Reload();
        }
        public void Processfile(object sender, DirectEventArgs e)
        {
            string pgid = e.ExtraParams["pgid"].ToString();
            string type = e.ExtraParams["type"].ToString();
            bllpgdbg objbllpgdbg = new bllpgdbg();
            DataTable dt = objbllpgdbg.Getwisprocess(pgid, type);
            if (dt.Rows.Count > 0)
            {
                // A prof_id of "0" is treated as having no document.
                if (dt.Rows[0]["pg_material_id"].ToString() != null && dt.Rows[0]["probill_id"].ToString() != null && dt.Rows[0]["prof_id"].ToString() != "0")
                {
                    // Builds the lookup key; for example, material M1, probill 7 and prof 3 give
                    // M1_probill7_profid3.
                    string path = dt.Rows[0]["pg_material_id"].ToString() + "_probill" + dt.Rows[0]["probill_id"].ToString() + "_profid" + dt.Rows[0]["prof_id"].ToString();
                    DataTable dt1 = objbllpgdbg.Getwisproductfile(path);
                    if (dt1.Rows.Count > 0)
                    {
                        filepath = dt1.Rows[0]["file_path"].ToString();
                        string fileid = dt1.Rows[0]["file_id"].ToString();
                        // The stored file is named by its id plus the original extension, so id 42
                        // with file_name a.pdf gives 42.pdf under DMSFileRoot/file_path.
                        string type1 = dt1.Rows[0]["file_name"].ToString();
                        type1 = System.IO.Path.GetExtension(type1);
                        filename = fileid + type1;
                        // Every branch that finds no row or no usable key shows the same not-found
                        // alert instead.
                        Response.Redirect("../DMSFileRoot/" + filepath + "/" + filename);
                    }
                    else
                        X.Msg.Alert("提示", "文档不存在").Show();
                }
                else
                    X.Msg.Alert("提示", "文档不存在").Show();
            }
            else
                X.Msg.Alert("提示", "文档不存在").Show();
        }
    }
}
