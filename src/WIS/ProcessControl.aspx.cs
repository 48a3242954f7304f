/*
 * Backs a page with a material list, a BOM-version grid, a process-bill grid and an attachment
 * grid, each filled through an Ext.Net store. On full page loads it binds the material list and
 * the department combo. Later store reads come back through the Init handlers, which use the
 * hidden materialid, bomverid and probillid fields to decide what to load. Direct methods save,
 * copy and delete process bills and BOM versions through the business classes. Deletions work from
 * the inside out: a process file's stored attachments go before the file record, and a bill's
 * files before the bill, while a BOM version is refused if it still has process bills or
 * components.
 */
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetUI;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.WIS
{
    public partial class ProcessControl : PageBase
    {
        bllMaterial _bllMaterial = new bllMaterial();
        /// <summary>
        /// Page-level process-control business object; several methods declare a local of the same
        /// name holding a bllProcessBill or bllProcessFile, and that local hides this field inside
        /// them.
        /// </summary>
        bllprocesscontrol _bllprocesscontrol = new bllprocesscontrol();
        bllOrganization _bllorganization = new bllOrganization();
        /// <summary>
        /// Single model instance that save_click reuses for every posted row; ASP.NET builds a new
        /// page object, and with it this instance, for each request.
        /// </summary>
        WIS_processbill _WIS_processbill = new WIS_processbill();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Ajax calls (store reads and direct methods) skip this full bind; the matching
            // handlers below fill their stores instead.
            if (!X.IsAjaxRequest)
            {
                BindData();
            }
        }

        private void BindData()
        {
            listplan.GetStore().DataSource = _bllprocesscontrol.Getwismaterial();
            listplan.GetStore().DataBind();
            // These departments feed the combo whose names save_click later resolves back to an
            // organization ID.
            System.Data.DataTable dt = _bllorganization.GetOrganizition_1();
            this.cbxdeptname.GetStore().DataSource = dt;
            this.cbxdeptname.GetStore().DataBind();
        }

        /// <summary>
        /// Read handler for the material list store; it rebinds both the list and the department
        /// combo.
        /// </summary>
        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Loads the BOM versions of the material whose ID the client put in the hidden materialid
        /// field.
        /// </summary>
        protected void InitStoreone(object sender, StoreReadDataEventArgs e)
        {
            DataTable dt = _bllMaterial.GetMaterialList(materialid.Text);
            materialplan.GetStore().DataSource = dt;
            materialplan.GetStore().DataBind();
        }

        [Ext.Net.DirectMethod]
        public void InitProduce(int bomverid)
        {
            ALSAREL.Core.Bussiness.bllProcessBill _bllprocesscontrol = new ALSAREL.Core.Bussiness.bllProcessBill();

            Store ProDocketStore = this.producePlan.GetStore();
            // A bomverid of 0 means no version is selected, so the store is bound to an empty
            // string instead of querying for version 0.
            if (bomverid != 0)
            {
                ProDocketStore.DataSource = _bllprocesscontrol.GetProcess(bomverid);
            }
            else {
                ProDocketStore.DataSource = "";
            }
            ProDocketStore.DataBind();
        }

        /// <summary>
        /// Store read handler that forwards to the direct method above. The other handlers can call
        /// it with nulls because it reads only the hidden bomverid field. An empty field leaves the
        /// store untouched, and non-numeric text makes int.Parse throw.
        /// </summary>
        protected void InitProduce(object sender, StoreReadDataEventArgs e)
        {
            if (bomverid.Text != "")
                InitProduce(int.Parse(bomverid.Text));
        }

        /// <summary>
        /// Lists the process files of the bill held in hidden probillid; the deletion methods also
        /// call it with null arguments to refresh the attachment grid.
        /// </summary>
        protected void InitAttach(object sender, StoreReadDataEventArgs e)
        {
            ALSAREL.Core.Bussiness.bllProcessFile _bllprocesscontrol = new ALSAREL.Core.Bussiness.bllProcessFile();
            Store ProDocketStore = this.AttachPanel.GetStore();
            if (probillid.Text!="")
            {
                ProDocketStore.DataSource = _bllprocesscontrol.getByProbillID(probillid.Text);
            }else
            {
                ProDocketStore.DataSource = "";
            }
            
            ProDocketStore.DataBind();
        }

        /// <summary>
        /// Batch-save handler for the process store. Each posted record is deleted on a Destroy
        /// action and updated on an Update action; any other action, such as create, changes
        /// nothing here.
        /// </summary>
        protected void SaveDeliveryList(object sender, BeforeStoreChangedEventArgs e)
        {
            // deserialize JSON data
            string jsonValues = e.DataHandler.JsonData;
            // get all of the model instances from the posted JSON
            ALSAREL.Core.Bussiness.bllProcessBill _bllprocesscontrol = new ALSAREL.Core.Bussiness.bllProcessBill();
            StoreDataHandler dataHandler1 = new StoreDataHandler(jsonValues);
            // The loop variable below has the same name as the page field, so the field is hidden
            // inside these loops.
            List<WIS_processbill> cols = dataHandler1.ObjectData<WIS_processbill>();
            foreach (var _WIS_processbill in cols)
            {
                switch (e.Action)
                {

                    case StoreAction.Destroy:
                        _bllprocesscontrol.DeleteCost(_WIS_processbill);
                        break;

                    case StoreAction.Update:
                        _bllprocesscontrol.UpdateCost(_WIS_processbill);
                        break;

                    default:
                        break;
                }
            }
            // return updated/added model instances for the store to update its internal ID's
            if (e.Action != StoreAction.Destroy)
            {
                foreach (var _WIS_processbill in cols)
                {
                    e.ResponseRecords.Add(_WIS_processbill);
                }
            }

            //刷新表格
            producePlan.GetStore().Reload();
            producePlan.GetSelectionModel().DeselectAll();
            // Cancel marks the change as handled here, so Ext.Net skips its own processing of it;
            // the reload above refreshes the grid instead.
            e.Cancel = true;
            ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "保存成功！");
        }

        /// <summary>
        /// Deletes process bills keyed by each row's process_id, then shows the message and reloads
        /// the process grid. An empty JSON array returns before any message.
        /// </summary>
        public void Delete(string Values)
        {
            //解析json
            ALSAREL.Core.Bussiness.bllProcessBill _bllCost = new ALSAREL.Core.Bussiness.bllProcessBill();
            Dictionary<string, string>[] dic = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (dic.Count() == 0)
            {
                return;
            }
            foreach (Dictionary<string, string> item in dic)
            {
                _bllCost.DeleteProcessBill(item["process_id"]);
            }
            ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "删除成功");
            producePlan.GetStore().Reload();
        }

        [Ext.Net.DirectMethod]
        public void DelMaterial(object sender, DirectEventArgs e)
        {
            ALSAREL.Core.Bussiness.bllProcessVersion _bllqadMapping = new ALSAREL.Core.Bussiness.bllProcessVersion();
            ALSAREL.Core.Bussiness.bllProcessBill _bllqadProvider = new ALSAREL.Core.Bussiness.bllProcessBill();
            //获取
            string Values = e.ExtraParams["Values"];
            //解析json
            Dictionary<string, string>[] dic = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(Values);
            // An empty selection returns with no message and no reload.
            if (dic.Count() == 0)
            {
                return;
            }
            try
            {
                // Rows are handled one at a time. A blocked row shows its message and returns, so
                // later rows are not tried, while rows deleted before it stay deleted.
                foreach (Dictionary<string, string> item in dic)
                {
                    //根据BOMVer查看是否有对应的工序
                    List<ALSAREL.Core.Model.WIS_processbill> listProbill = _bllqadProvider.GetProcessBillByProverID(int.Parse(item["bomver_id"]));
                    if (listProbill.Count > 0)
                    {
                        ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "此BOM和工艺版本关联工序，请先删除工序！");
                        return;
                    }
                    //根据BOMVer查看是否有对应的物料组成
                    ALSAREL.Core.Bussiness.bllBomVersin _bllbom = new ALSAREL.Core.Bussiness.bllBomVersin();
                    // Component rows are checked only after the process-bill check has passed;
                    // both must be empty before DeleteBomVersion runs.
                    DataTable dt = _bllbom.GetVWisBombill(int.Parse(item["bomver_id"]));
                    if (dt.Rows.Count > 0)
                    {
                        ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "此BOM和工艺版本关联物料组成，请先删除物料组成！");
                        return;
                    }
                    _bllbom.DeleteBomVersion(int.Parse(item["bomver_id"]));
                    // The success message and all three reloads are issued once per deleted row.
                    ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "删除成功");
                    materialplan.GetStore().Reload();
                    producePlan.GetStore().Reload();
                    AttachPanel.GetStore().Reload();
                }
            }
            catch (Exception ee)
            {
                // Any exception, including a bomver_id that int.Parse rejects, stops the loop,
                // shows the error text and reloads all three grids.
                X.Msg.Alert("提示", "删除出错！" + ee.Message).Show();
                materialplan.GetStore().Reload();
                producePlan.GetStore().Reload();
                AttachPanel.GetStore().Reload();
            }
        }
        /// <summary>
        /// Deletes each selected process bill together with its files and their attachments. Rows
        /// without probill_id are skipped. Rows that have one must also carry material_id, which is
        /// read before the try block.
        /// </summary>
        [Ext.Net.DirectMethod]
        public void deleteProcess_1(string Values)
        {
            String values = Values;
            if (String.IsNullOrEmpty(values))
                return;

            Dictionary<string, string>[] datas = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(values);
            //传入的选中行数为0
            if (datas.Count() == 0)
                return;

            foreach (Dictionary<string, string> _d in datas)
            {
                if (_d.ContainsKey("probill_id"))
                {
                    string probillID = _d["probill_id"].ToString();
                    string materialID = _d["material_id"].ToString();
                    bllProcessFile _bllprocfile = new bllProcessFile();
                    try
                    {
                        DataTable dt = _bllprocfile.getByProbillID(probillID);
                        if (dt.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                string profid = dt.Rows[i]["prof_id"].ToString();
                                // Attachment object ID built from the material, bill and file IDs.
                                // For material M1, bill 7 and file 3 it is M1_probill7_profid3;
                                // DeleteAttatch_Click builds the same form from the hidden fields.
                                string objectid = materialID + "_probill" + probillID + "_profid" + profid;
                                deleteattatch(int.Parse(profid), objectid);
                            }
                        }

                        bllProcessBill _bllprocbill = new bllProcessBill();
                        // The bill is deleted only after all of its files, so a failure on a file
                        // skips to the catch and leaves the bill in place.
                        _bllprocbill.DeleteProcessBill(probillID);

                        // Both refreshes read the hidden bomverid and probillid fields, not the
                        // deleted row.
                        InitProduce(null, null);
                        InitAttach(null, null);
                    }
                    catch (Exception ce)
                    {
                        // The error is reported for this row, and the loop then moves on to the
                        // next row.
                        X.Msg.Alert("提示", "删除出错！" + ce.Message).Show();
                        InitProduce(null, null);
                        InitAttach(null, null);
                    }
                }
            }

        }

        /// <summary>
        /// Performs the same file-then-bill deletion as deleteProcess_1, but for one bill given by
        /// its IDs.
        /// </summary>
        [Ext.Net.DirectMethod]
        public void deleteProcess(string materialID,string proverID, string probillID)
        {
            bllProcessFile _bllprocfile = new bllProcessFile();
            try
            {
                DataTable dt = _bllprocfile.getByProbillID(probillID);
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string profid = dt.Rows[i]["prof_id"].ToString();
                        string objectid = materialID + "_probill" + probillID + "_profid" + profid;
                        deleteattatch(int.Parse(profid),objectid);
                    }
                }

                bllProcessBill _bllprocbill = new bllProcessBill();
                _bllprocbill.DeleteProcessBill(probillID);
            }
            catch (Exception e)
            {
                // On error the message is shown and both the process and attachment grids are
                // reloaded.
                X.Msg.Alert("提示", "删除出错！" + e.Message).Show();
                InitProduce(null, null);
                InitAttach(null, null);
            }
        }

        [Ext.Net.DirectMethod]
        public void DeleteAttatch_Click(object sender, DirectEventArgs e)
        {
            // Combines the hidden materialid and probillid fields with the file ID sent by the
            // client, in the same form deleteProcess uses.
            string objectid = materialid.Text + "_probill" + probillid.Text + "_profid" + e.ExtraParams["profid"];
            try
            {
                // profid must parse as an integer; if it does not, the catch reports the error and
                // the attachment list is still refreshed.
                deleteattatch(int.Parse(e.ExtraParams["profid"]), objectid);
                 X.Msg.Alert("提示", "删除成功！").Show();
                InitAttach(null, null);
            }
            catch(Exception ee)
            {
                X.Msg.Alert("提示", "删除出错！" + ee.Message).Show();
                InitAttach(null, null);
            }
        }

        /// <summary>
        /// Removes every stored attachment filed under objectid, then the process-file record with
        /// ID profid. Because attachments are removed first, a failure while deleting them leaves
        /// the record in place.
        /// </summary>
        protected void deleteattatch(int profid,string objectid)
        {
            ALSAREL.Core.Bussiness.DMS.bllAttachment _bll = new ALSAREL.Core.Bussiness.DMS.bllAttachment();
            DataTable dt = _bll.GetTables(objectid, 20);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string fid = dt.Rows[i]["FILE_ID"].ToString();
                ALSAREL.Site.UserControls.FileHelper.DeleteAttachment(fid);
            }
            ALSAREL.Core.Bussiness.bllProcessFile _bllprocessfile = new ALSAREL.Core.Bussiness.bllProcessFile();
            ALSAREL.Core.Model.WIS_processfile _WIS_processfile = new ALSAREL.Core.Model.WIS_processfile();
            // The record GetOne returns replaces the fresh instance built above, and that record
            // is what Delete receives.
            _WIS_processfile = _bllprocessfile.GetOne(profid);
            _bllprocessfile.Delete(_WIS_processfile);
        }

       

        /// <summary>
        /// Inserts rows that have no "probill_id" and updates rows that have one. The page-level
        /// _WIS_processbill is reused for every row, so optional fields not in the current row,
        /// other than the description, keep the previous row's values.
        /// </summary>
        [Ext.Net.DirectMethod]
        public void save_click(string Values)
        {
            String values = Values;
            if (String.IsNullOrEmpty(values))
                return;

            Dictionary<string, string>[] datas = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(values);
            //传入的选中行数为0
            if (datas.Count() == 0)
                return;

            foreach (Dictionary<string, string> _d in datas)
            {
                string create_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                _WIS_processbill.bomver_id = int.Parse(_d["bomver_id"]);
                _WIS_processbill.material_id = _d["material_id"];
                _WIS_processbill.process_code = _d["process_code"];
                string deptName = _d["dept_name"];
                _WIS_processbill.dept_name = deptName;
                // The department name is resolved to its ORGANIZATION_ID. A name with no match
                // leaves Rows empty, so Rows[0] throws and ends the save, while rows before it are
                // already stored.
                DataTable dt = new bllOrganization().GetByName(deptName);
                _WIS_processbill.dept_id =dt.Rows[0]["ORGANIZATION_ID"].ToString();
                _WIS_processbill.process_name = _d["process_name"];
                if (_d.ContainsKey("process_dscr"))
                    _WIS_processbill.process_dscr = _d["process_dscr"];
                else
                    _WIS_processbill.process_dscr = null;
                _WIS_processbill.hour = _d["hour"];
                // standhour is stored in seconds: "1.5" with 分钟 (minutes) gives 1.5 × 60 = 90, "2"
                // with 小时 (hours) gives 7200, and 秒 (seconds) is copied as is. Any other unit
                // leaves standhour at whatever the shared instance already held.
                switch (_d["hourunit"])
                {
                    case "小时":
                        _WIS_processbill.standhour =double.Parse(_d["hour"]) * 3600;
                        break;
                    case "分钟":
                        _WIS_processbill.standhour = double.Parse(_d["hour"]) *  60;
                        break;
                    case "秒":
                        _WIS_processbill.standhour = double.Parse(_d["hour"]);
                        break;
                    default:
                        break;
                }
                _WIS_processbill.hourunit = _d["hourunit"];
                // Only the exact text 是 (yes) gives 1; anything else, including an empty value,
                // gives 0.
                _WIS_processbill.ischeck =_d["ischeck"]=="是"?1:0;
                _WIS_processbill.isprepare = _d["isprepare"] == "是" ? 1 : 0;
                // A row that carries probill_id updates that bill; a row without one is inserted
                // as a new bill.
                if (_d.ContainsKey("probill_id"))
                {
                    _WIS_processbill.probill_id = int.Parse(_d["probill_id"]);
                    _bllprocesscontrol.updateprocessbill(_WIS_processbill);
                }
                else
                    _bllprocesscontrol.saveprocessbill(_WIS_processbill);
            }
        }

        /// <summary>
        /// Makes sure a material has a BOM version. When selectmid returns no rows, version 1.0 is
        /// created as the default and stamped with the current user and time; materials that
        /// already have rows are left as they are.
        /// </summary>
        [Ext.Net.DirectMethod]
        public void GetBomMaterialInfo(string BomMaterialId)
        {
            // The user ID and the user name are read from two separate LoginUserInfo instances.
            string userid = new PageBase.LoginUserInfo().UserID;
            string username = new PageBase.LoginUserInfo().UserName;
            ALSAREL.Core.Bussiness.bllBomVersin _bllbomversin = new ALSAREL.Core.Bussiness.bllBomVersin();
            DataTable dtstand = _bllbomversin.selectmid(BomMaterialId);
            int row_num = dtstand.Rows.Count;
            if(row_num==0)
            {
                ALSAREL.Core.Model.WIS_bomversion _WIS_bomversion = new ALSAREL.Core.Model.WIS_bomversion();
                _WIS_bomversion.material_id = BomMaterialId;
                _WIS_bomversion.version = "1.0";
                _WIS_bomversion.isdefault = 1;
                _WIS_bomversion.create_userid = userid;
                _WIS_bomversion.create_username = username;
                _WIS_bomversion.create_time = DateTime.Now;
                _WIS_bomversion.update_time = DateTime.Now;
                _bllbomversin.save(_WIS_bomversion);
            }
        }

        /// <summary>
        /// Returns "ok" when GetProcessbymaterialid finds no process rows for the given ID, and
        /// "no" otherwise.
        /// </summary>
        [Ext.Net.DirectMethod]
        public string CheckProces(string newbomverId)
        {
            ALSAREL.Core.Bussiness.bllProcessBill _bllprobill = new ALSAREL.Core.Bussiness.bllProcessBill();
            DataTable dt;

            string res = "";
            dt = _bllprobill.GetProcessbymaterialid(newbomverId);
            if (dt.Rows.Count == 0)
            {
                res = "ok";               
            }
            else
            {
                res = "no";
            }

            return res;
        }

        /// <summary>
        /// Copies every process row of the old BOM version to the new one. Each copy gets the new
        /// version and material IDs and keeps the name, description, code, hours, unit, standard
        /// seconds, flags and department. Nothing is deleted first, so the copies add to any rows
        /// already under the new version.
        /// </summary>
        [Ext.Net.DirectMethod]
        public void CopyProduce(string oldbomverId, string oldmaterialId, string newmaterialId, string newbomverId)
        {
            ALSAREL.Core.Bussiness.bllProcessBill _bllprobill = new ALSAREL.Core.Bussiness.bllProcessBill();
            DataTable dt;
            dt = _bllprobill.GetProcessComplete(int.Parse(oldbomverId));
            bool sucess = false;

            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    ALSAREL.Core.Model.WIS_processbill processBill = new ALSAREL.Core.Model.WIS_processbill();
                    processBill.process_name = dt.Rows[i]["process_name"].ToString();
                    processBill.process_dscr = dt.Rows[i]["process_dscr"].ToString();
                    processBill.bomver_id = int.Parse(newbomverId);
                    processBill.material_id = newmaterialId;
                    // ischeck, isprepare and standhour are parsed from the row's text. A value
                    // that does not parse throws and stops the copy, keeping the rows already
                    // added.
                    processBill.ischeck=int.Parse(dt.Rows[i]["ischeck"].ToString());
                    processBill.hour=dt.Rows[i]["hour"].ToString();
                    processBill.hourunit=dt.Rows[i]["hourunit"].ToString();
                    processBill.isprepare = int.Parse(dt.Rows[i]["isprepare"].ToString());
                    processBill.process_code = dt.Rows[i]["process_code"].ToString();
                    processBill.standhour = double.Parse(dt.Rows[i]["standhour"].ToString());
                    processBill.dept_id = dt.Rows[i]["dept_id"].ToString();
                    processBill.dept_name = dt.Rows[i]["dept_name"].ToString();
                    sucess = _bllprobill.AddProcessBillnew(processBill);
                }
            }
        }
    }
}
