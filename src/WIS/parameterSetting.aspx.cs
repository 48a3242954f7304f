/*
 * Edits the check items of one process step: the rows shown in Store1 for the probill id given in
 * the query string. Page_Load runs on every request, including DirectEvents, so the probill id,
 * process code and name fields are always set before any handler uses them. It also rebinds the
 * grid, the check-type combo and the unit combo each time. save_click turns the grid rows sent by
 * the client into WIS_checkprocess models and saves them one by one. Delete removes a single row
 * by ckp_id, then reloads the store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Ext.Net;
using ALSAREL.Core.Bussiness.WIS;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.WIS
{
    public partial class ParameterSetting : PageBase
    {
        #region 私有字段
        private ALSAREL.Core.Bussiness.bllMaterial _bllMaterial = new ALSAREL.Core.Bussiness.bllMaterial();
        private ALSAREL.Core.Bussiness.WIS.bllcheckprocess _bllcheckprocess = new ALSAREL.Core.Bussiness.WIS.bllcheckprocess();
        private ALSAREL.Core.Bussiness.WIS.bllchecktype _bllchecktype = new ALSAREL.Core.Bussiness.WIS.bllchecktype();
        /// <summary>
        /// Filled from the query string at the start of every request, because page instances do
        /// not last between requests.
        /// </summary>
        private string probill_id;
        private string process_code;
        private string process_name;
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {

            probill_id = Request.QueryString["_probillid"];
            process_code = Request.QueryString["process_code"];
            process_name = Request.QueryString["process_name"];

            // The labels show the step code and name exactly as they arrive in the query string.
            this.label1.Text = "当前工序号："+process_code;
            this.label2.Text ="工序名称："+ process_name;
            // Keeps the probill id on the client so that new grid rows can carry it back in their
            // probill_id value.
            this.probillid.Text = probill_id;
            this.BindSelect();

        }
        public void BindSelect()
        {
            this.InitStore(probill_id);
            List<WIS_checktype> list = _bllchecktype.GetAllCheckType();
            cbxname.GetStore().DataSource = list;
            cbxname.GetStore().DataBind();

            List<WELVALIA_UNIT> list_1 = _bllMaterial.GetUnit();
            foreach (var item in list_1)
            {
                item.UNIT_NAME = item.UNIT_NAME;
            }
            cbxMaterialUnit.GetStore().DataSource = list_1;
            cbxMaterialUnit.GetStore().DataBind();
            
        }
        /// <summary>
        /// The store read overload queries with its own local bllcheckprocess, using the probill_id
        /// field set in Page_Load.
        /// </summary>
        public void InitStore(object sender, StoreReadDataEventArgs e)
        {
            bllcheckprocess _bllcheckprocess = new bllcheckprocess();
            DataTable dt = _bllcheckprocess.FindByProbill_id(probill_id);
            this.Store1.DataSource = dt;
            this.Store1.DataBind();
        }
        public void InitStore(string probill_id)
        {
            DataTable dt = _bllcheckprocess.FindByProbill_id(probill_id);
            this.Store1.DataSource = dt;
            this.Store1.DataBind();
        }


        [DirectMethod]
        public void Delete(string ckp_id)
        {
            // Deletes by the given ckp_id, then shows a notice and asks the grid's store to reload
            // so the row disappears.
            _bllcheckprocess.Delete(ckp_id);
            X.Msg.Alert("提示", "删除成功！").Show();
            this.Store1.Reload();
        }

        public void save_click(object sender, DirectEventArgs e)
        {
            // Values is a JSON array of objects, one per grid row, with string keys and values.
            string vs = e.ExtraParams["Values"];
            Dictionary<string, string>[] parents = JSON.Deserialize<Dictionary<string, string>[]>(vs);
            // An empty array saves nothing but still shows the success notice and reloads.
            if (parents.Count() != 0)
            {
                foreach (Dictionary<string, string> parent in parents)
                {
                    WIS_checkprocess model = new WIS_checkprocess();
                   
                    // Rows without a ckp_id get a new GUID as their id.
                    if (parent.ContainsKey("ckp_id"))
                    {
                        model.ckp_id = parent["ckp_id"];
                    }
                    else 
                    {
                        model.ckp_id = Guid.NewGuid().ToString();
                    }
                    // Every row must carry probill_id. A missing key throws KeyNotFoundException,
                    // and rows saved before it stay saved.
                    model.probill_id = Convert.ToInt32(parent["probill_id"]);
                    if (parent.ContainsKey("typename"))
                    {
                        model.typename = parent["typename"];
                        // The typecode is looked up from the chosen type name, so the name must
                        // match a known check type.
                        model.typecode = _bllchecktype.GetCheckTypeByName(parent["typename"]).typecode;
                    }
                    if (parent.ContainsKey("unit"))
                    {
                        model.unit = parent["unit"];
                    }
                    if (parent.ContainsKey("big"))
                    {
                        model.big = Convert.ToDouble(parent["big"]);
                    }
                    if (parent.ContainsKey("small"))
                    {
                        model.small = Convert.ToDouble(parent["small"]);
                    }
                    if (parent.ContainsKey("note"))
                    {
                        model.note = parent["note"];
                    }
                    if (parent.ContainsKey("stdvalue"))
                    {
                        model.stdvalue = Convert.ToDouble(parent["stdvalue"]);
                    }
                    _bllcheckprocess.Save(model);
                }

            }
            // This runs after all rows are saved, then the store asks the server for fresh rows.
            X.Msg.Alert("提示", "保存成功！").Show();
            this.Store1.Reload();
        }
        public void Button_Save_Click(object sender, DirectEventArgs e)
        {
        }
    }
}
