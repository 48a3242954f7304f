/*
 * Server side of an Ext.Net task-dispatching page. Two store-read handlers fill the task summary
 * grid and the task detail grid from bllTaskDispatching queries. Three static direct methods are
 * called from the client with a parameter dictionary. Each builds a GridPanel of process rows for
 * one plan and returns it as a serialized component config. GetTaskDetail and GetBomTaskDetail
 * first look for plan-specific version rows. When there are none, they read base rows, insert
 * copies as new version and bill records, and then show the rows they read before those inserts.
 * GetTaskDetailSubmit only reads.
 */
using System;
using System.Web.UI;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using ALSAREL.Site;
using System.Data;
using ALSAREL.Core.Bussiness;
using System.Collections.Generic;
using ALSAREL.Component.Tools;
using Ext.Net;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.WIS
{
    public partial class WisTasDispatchings : PageBase
    {
        /// <summary>
        /// Shared by the instance store handlers only; the static direct methods have no instance,
        /// so each creates its own bllTaskDispatching and bllBomVersin.
        /// </summary>
        bllTaskDispatching _bllTaskDispatching = new bllTaskDispatching();

   
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            { }

        }

        //初始化任务汇总
        protected void InitgpTaskSubmit(object sender, StoreReadDataEventArgs e)
        {

            // Resets the new-dispatch quantity box to 1 every time the summary store reloads, so a
            // value typed for an earlier row does not carry over.
            this.tfdSingleNumNew.Text = "1";
            // The whole result of GetTaskPgInfo is bound as is; the grid's own store model decides
            // which columns are used.
            DataTable dt = _bllTaskDispatching.GetTaskPgInfo();
            Store store = this.gpTaskSubmit.GetStore();
            store.DataSource = dt;
            store.DataBind();
        }

        //初始化任务单明细
        protected void InitTaskDetail(object sender, StoreReadDataEventArgs e)
        {
            // The filter is whatever the jhMaterialId hidden field holds at the time of the store
            // request; an empty value is passed straight to GetTaskDetail.
            DataTable dt = _bllTaskDispatching.GetTaskDetail(jhMaterialId.Text);
            Store store = this.gpnlTaskDetail.GetStore();
            store.DataSource = dt;
            store.DataBind();
        }

        #region 方法--生产计划任务
        //生产计划任务明细
        [DirectMethod()]
        public static string GetTaskDetail(Dictionary<string, string> parameters)
        {
            // A new instance is needed here because a static method cannot reach the page's
            // _bllTaskDispatching field.
            bllBomVersin _bllBomVersin = new bllBomVersin();
            bllTaskDispatching _bllTaskDispatching = new bllTaskDispatching();
            // The client must send the pplan_id key; if it is missing, the dictionary indexer
            // throws KeyNotFoundException.
            string pplan_id = parameters["pplan_id"];
            DataTable sctask_prorret = _bllTaskDispatching.GetPorTaskItemDetailInfo(pplan_id);
            DataTable sctask;
            //流程版本
            if (sctask_prorret.Rows.Count > 0)
            {
                // Rows were found, so they are shown directly and nothing is written to the
                // database on this path.
                sctask = sctask_prorret;

            }
            else
            {
                // This path runs only when GetPorTaskItemDetailInfo returned no rows.
                var sctask_Bomret = _bllTaskDispatching.GetTaskPPlanmaterialidInfo(pplan_id);

                // Needs at least one row; an empty result throws IndexOutOfRangeException before
                // anything is inserted.
                string itemmaterialid = sctask_Bomret.Rows[0]["jh_material_id"].ToString();

                //计划对应的任务工序信息 
                sctask = _bllTaskDispatching.GetTaskItemDetailInfo(pplan_id);

                //计划对应的任务工序版本信息
                DataTable sctasktb = _bllTaskDispatching.GetTaskItemDetailInfos(pplan_id);

                // Every row of GetTaskItemDetailInfos produces one process-version record and one
                // process-bill record, written one after the other.
                foreach (DataRow dr in sctasktb.Rows)
                {

                    // The id source is queried again on each pass. The new version id is one above
                    // the first-row value the query returns at that moment, so the insert order
                    // matters.
                    DataTable dtbos = _bllTaskDispatching.Getproproverid();
                    // If the PROPROVER_ID value is empty or DBNull, ToString gives an empty string
                    // and int.Parse throws FormatException.
                    int proprover_id = int.Parse(dtbos.Rows[0]["PROPROVER_ID"].ToString());
                    // The current login's UserID is used for both the creator and the updater
                    // fields; GetUserName must return at least one row or Rows[0] throws.
                    string userid = (new LoginUserInfo().UserID);
                    DataTable dtuser = _bllBomVersin.GetUserName(userid);
                    string username = dtuser.Rows[0]["USER_NAME"].ToString();
                    #region
                    WIS_proprocessversion wv = new WIS_proprocessversion();
                    // For example, if the query returns 41, this record gets 42, and the bill
                    // record below reuses 42 through wb.proprover_id.
                    wv.proprover_id = proprover_id + 1;
                    wv.pplan_id = int.Parse(dr["pplan_id"].ToString());
                    wv.pplan_code = dr["pplan_code"].ToString();
                    wv.prover_id = int.Parse(dr["prover_id"].ToString());
                    // Process versions carry no BOM version, and material_id is an empty string,
                    // which the bill record below copies.
                    wv.probomver_id = null;
                    wv.material_id = "";
                    wv.version = dr["version"].ToString();
                    // The isdefault value must parse as an integer, so a text or empty value
                    // aborts the loop at this row.
                    wv.isdefault = int.Parse(dr["isdefault"].ToString());
                    wv.create_userid = userid;
                    wv.create_username = username;
                    wv.create_time = System.DateTime.Now;
                    wv.update_userid = userid;
                    wv.update_username = username;
                    wv.update_time = System.DateTime.Now;
             
                    // Each insert happens on its own, so a failure on a later row leaves the
                    // earlier rows' records in place.
                    _bllTaskDispatching.Addproprocessversion(wv);
                    #endregion

                    // The bill id is fetched after the version insert and, like the version id, is
                    // the returned first-row value plus one.
                    DataTable dtbob = _bllTaskDispatching.Getproprobillid();
                    int proprobill_id = int.Parse(dtbob.Rows[0]["PROPROBILL_ID"].ToString());
                    #region
                    WIS_proprocessbill wb = new WIS_proprocessbill();
                    wb.proprobill_id = proprobill_id + 1;
                    // Links the bill to the version record just inserted in this same iteration.
                    wb.proprover_id = wv.proprover_id;
                    wb.material_id = wv.material_id;
                    wb.probill_id = int.Parse(dr["probill_id"].ToString());
                    wb.prover_id = int.Parse(dr["prover_id"].ToString());
                    wb.process_id = dr["process_id"].ToString();
                    wb.process_code = dr["process_code"].ToString();
                    wb.process_name = dr["process_name"].ToString();
                    wb.process_dscr = dr["process_dscr"].ToString();
                    wb.hour = dr["hour"].ToString();
                    wb.hourunit = dr["hourunit"].ToString();
                    // The ischeck and isprepare values must parse as integers; a non-numeric value
                    // throws FormatException.
                    wb.ischeck = int.Parse(dr["ischeck"].ToString());
                    wb.isprepare = int.Parse(dr["isprepare"].ToString());
                    _bllTaskDispatching.Addproprocessbill(wb);
                    #endregion


                }
            }



            //任务工序对应的工序明细
            List<object> itemsets = new List<object>();
            // The grid uses whichever table was chosen above. On the insert path these are the
            // rows read before the new records existed.
            foreach (DataRow dr in sctask.Rows)
            {
                // The anonymous object's property names must match the ModelField names below for
                // the values to reach the columns. Every row must have all five columns, or the
                // DataRow indexer throws ArgumentException.
                itemsets.Add(new { process_id = dr["process_id"].ToString(), process_code = dr["process_code"].ToString(), process_name = dr["process_name"].ToString(), MATERIAL_ID = dr["MATERIAL_ID"].ToString(), version = dr["version"].ToString() });
            }

            GridPanel Gp_prooprocret = new GridPanel();
            // ForceFit stretches the columns to the panel width, so the fixed widths of 150 act as
            // proportions, and EnableColumnHide stops users from toggling columns.
            Gp_prooprocret.ForceFit = true;
            Gp_prooprocret.EnableColumnHide = false;
            Gp_prooprocret.Height = 200;
            Gp_prooprocret.Store.Add(new Ext.Net.Store
            {
                DataSource = itemsets,
                Model = { 
                        new Model
                        { 
                            // process_id becomes each record's id in the client store.
                            IDProperty="process_id",
                            Fields=
                            {
                                new ModelField("process_id", ModelFieldType.String),
                                new ModelField("process_code", ModelFieldType.String),
                                new ModelField("process_name", ModelFieldType.String),
                                new ModelField("MATERIAL_ID", ModelFieldType.String),
                                new ModelField("version", ModelFieldType.String)

                            }
                        }
                    }
            });

            // Adds a 40-pixel running row-number column ahead of the data columns.
            Gp_prooprocret.ColumnModel.Columns.Add(new RowNumbererColumn { Width = 40 });
            // process_id stays in the record data but is hidden from view.
            Gp_prooprocret.ColumnModel.Columns.Add(

                 new Ext.Net.Column
                 {
                     Text = "process_id",
                     DataIndex = "process_id",
                     Width = 150,
                     Hidden = true
                 }

                 );

            Gp_prooprocret.ColumnModel.Columns.Add(

                 new Ext.Net.Column
                 {
                     Text = "工序编码",
                     DataIndex = "process_code",
                     Width = 150
                 }

                 );

            Gp_prooprocret.ColumnModel.Columns.Add(

                new Ext.Net.Column
                {
                    Text = "工序名称",
                    DataIndex = "process_name",
                    Width = 150
                }
                 );

            Gp_prooprocret.ColumnModel.Columns.Add(
                 new Ext.Net.Column
                {
                    Text = "产品编码",
                    DataIndex = "MATERIAL_ID",
                    Width = 150
                }
            );
            Gp_prooprocret.ColumnModel.Columns.Add(

                new Ext.Net.Column
                {
                    Text = "版本",
                    DataIndex = "version",
                    Width = 150
                }

            );       
            // ToConfig serializes the unrendered panel to a config string that the client-side
            // caller can render.
            return ComponentLoader.ToConfig(Gp_prooprocret);
        }
        #endregion

        #region 方法--bom任务
        //bom任务明细
        [DirectMethod()]
        public static string GetBomTaskDetail(Dictionary<string, string> parameters)
        {
            bllBomVersin _bllBomVersin = new bllBomVersin();
            bllTaskDispatching _bllTaskDispatching = new bllTaskDispatching();
            // Both bombill_id and pplan_id are required keys; a missing one throws
            // KeyNotFoundException.
            string bombill_id = parameters["bombill_id"];
            string pplan_id = parameters["pplan_id"];
            // Only the first row is used. parent_id and PPLAN_CODE from that row are the keys for
            // every later query, and an empty result throws at Rows[0].
            DataTable bltask_ret = _bllTaskDispatching.GetTaskBomBillIdInfo(bombill_id, pplan_id);
            string bom_parentid = bltask_ret.Rows[0]["parent_id"].ToString();
            string bom_planno = bltask_ret.Rows[0]["PPLAN_CODE"].ToString();
            DataTable bltask;

            //版本
            DataTable blsctask_retpro = _bllTaskDispatching.GetproBomTaskItemDetailInfo(bom_parentid, bom_planno);


            // Same choice as in GetTaskDetail: existing plan-specific rows are shown with no
            // writes; otherwise base rows are shown and versions and bills are copied.
            if (blsctask_retpro.Rows.Count > 0)
            {
                bltask = blsctask_retpro;

            }
            else
            {
                //计划对应的任务工序信息 
                DataTable blsctask_ret = _bllTaskDispatching.GetBomTaskItemDetailInfo(bom_parentid, bom_planno);
                // Taken before the inserts below, so the grid shows the rows as they were before
                // the version records were added.
                bltask = blsctask_ret;
                //添加版本
                DataTable dtbvbs = _bllTaskDispatching.GetproBomversionbillInfo(bom_parentid, bom_planno);
                // Each row of GetproBomversionbillInfo creates one BOM version record followed by
                // one BOM bill record.
                foreach (DataRow dr in dtbvbs.Rows)
                {

                    // Re-read on each pass; the new id is the returned first-row value plus one.
                    DataTable dtbos = _bllTaskDispatching.Getprobomversionid();
                    int probomver_id = int.Parse(dtbos.Rows[0]["probomver_id"].ToString());
                    string userid = (new LoginUserInfo().UserID);
                    DataTable dtuser = _bllBomVersin.GetUserName(userid);
                    string username = dtuser.Rows[0]["USER_NAME"].ToString();
                    #region
                    WIS_probomversion vv = new WIS_probomversion();
                    // The pg_ fields below copy the jh_ material fields of the same source row.
                    vv.probomver_id = probomver_id + 1;
                    vv.pplan_id = int.Parse(dr["pplan_Id"].ToString());
                    vv.pplan_code = dr["pplan_code"].ToString();
                    vv.pg_material_id = dr["jh_material_id"].ToString();
                    vv.pg_material_name = dr["jh_material_name"].ToString();
                    vv.pg_material_sort = dr["jh_material_sort"].ToString();
                    vv.pg_material_sortname = dr["jh_material_sortname"].ToString();
                    vv.pg_material_type = dr["jh_material_type"].ToString();
                    vv.pg_material_resource = dr["jh_material_resource"].ToString();
                    vv.pg_material_unit = dr["jh_material_unit"].ToString();
                    vv.pg_MATERIAL_DSCR = dr["jh_material_dscr"].ToString();
                    vv.pg_material_TEXTURE_DSCR = dr["material_texture_dscr"].ToString();
                    vv.pg_material_SPEC_DSCR = dr["material_spec_dscr"].ToString();
                    vv.bomber_id = int.Parse(dr["bomver_id"].ToString());
                    vv.version = dr["version"].ToString();
                    // The bomver_id and isdefault values must be integer text, or int.Parse
                    // throws.
                    vv.isdefault = int.Parse(dr["isdefault"].ToString());
                    vv.create_userid = userid;
                    vv.create_username = username;
                    vv.create_time = System.DateTime.Now;
                  
                    // Only creation fields are set on this record; the update fields are not
                    // assigned.
                    _bllTaskDispatching.Addprobomversion(vv);
                    #endregion

                    DataTable dtbob = _bllTaskDispatching.Getprobombillid();
                    int probombill_id = int.Parse(dtbob.Rows[0]["probombill_id"].ToString());
                    #region
                    WIS_probombill wb = new WIS_probombill();
                    // The bill id likewise comes from a fresh query plus one.
                    wb.probombill_id = probombill_id + 1;
                    wb.parent_id = dr["parent_id"].ToString();
                    wb.material_id = dr["material_id"].ToString();
                    // Recomputes the same value assigned to vv.probomver_id, so the bill points to
                    // the version inserted just above.
                    wb.probomver_id = probomver_id+1;
                    wb.bomver_id = int.Parse(dr["bomver_id"].ToString());
                    wb.bombill_id = int.Parse(dr["bombil_id"].ToString());
                    // single_num is parsed twice, once here and once inside the product below;
                    // both parses need integer text.
                    wb.single_num = int.Parse(dr["single_num"].ToString());
                    // level_num is the plan quantity times the single quantity. For example,
                    // pplan_num 5 and single_num 3 give 15. The product is plain int
                    // multiplication with no overflow check.
                    wb.level_num = int.Parse(dr["pplan_num"].ToString()) * int.Parse(dr["single_num"].ToString());
                    wb.material_name = dr["jh_material_name"].ToString();
                    wb.material_sort = dr["jh_material_sort"].ToString();
                    wb.material_sortname = dr["jh_material_sortname"].ToString();
                    wb.material_type = dr["jh_material_type"].ToString();
                    wb.material_resource = dr["jh_material_resource"].ToString();
                    wb.material_unit = dr["jh_material_unit"].ToString();
                    wb.MATERIAL_DSCR = dr["jh_material_dscr"].ToString();
                    wb.material_TEXTURE_DSCR = dr["material_texture_dscr"].ToString();
                    wb.material_SPEC_DSCR = dr["material_spec_dscr"].ToString();
                    // As with the process records, each insert stands alone, so an exception on a
                    // later row leaves the earlier rows' records written.
                    _bllTaskDispatching.Addprobombill(wb);
                    #endregion


                }
            }

            //任务工序对应的工序明细
            List<object> itemsets = new List<object>();
            // Whichever query supplied bltask, its rows must contain all thirteen columns read
            // below, or the DataRow indexer throws ArgumentException.
            foreach (DataRow dr in bltask.Rows)
            {
                // Every value is turned into a string, including the numeric quantity and hour
                // values. That matches the all-string model below, so the client does no numeric
                // formatting or sorting.
                itemsets.Add(new { process_id = dr["process_id"].ToString(), process_code = dr["process_code"].ToString(), process_name = dr["process_name"].ToString(), hour = dr["hour"].ToString(), hourunit = dr["hourunit"].ToString(), ischeck = dr["ischeck"].ToString(), isprepare = dr["isprepare"].ToString(), plan_num = dr["plan_num"].ToString(), allhour = dr["allhour"].ToString(), single_num_old = dr["single_num_old"].ToString(), single_num_new = dr["single_num_new"].ToString(), task_user = dr["task_user"].ToString(), task_eams = dr["task_eams"].ToString() });
            }

            // Same grid settings as GetTaskDetail, with dispatch columns added.
            GridPanel Gp_prooprocret = new GridPanel();
            Gp_prooprocret.ForceFit = true;
            Gp_prooprocret.EnableColumnHide = false;
            Gp_prooprocret.Height = 200;
            Gp_prooprocret.Store.Add(new Ext.Net.Store
            {
                DataSource = itemsets,
                Model = { 
                        new Model
                        { 
                            // process_id is used as the record id here as well.
                            IDProperty="process_id",
                            Fields=
                            {
                                new ModelField("process_id", ModelFieldType.String),
                                new ModelField("process_code", ModelFieldType.String),
                                new ModelField("process_name", ModelFieldType.String),
                                new ModelField("hour", ModelFieldType.String),
                                new ModelField("hourunit", ModelFieldType.String),
                                new ModelField("ischeck", ModelFieldType.String),
                                new ModelField("isprepare", ModelFieldType.String),
                                new ModelField("plan_num", ModelFieldType.String),
                                new ModelField("allhour", ModelFieldType.String),
                                new ModelField("single_num_old", ModelFieldType.String),
                                new ModelField("single_num_new", ModelFieldType.String),
                                new ModelField("task_user", ModelFieldType.String),
                                new ModelField("task_eams", ModelFieldType.String)
                            }
                        }
                    }
            });

            // Adds the row-number column first, so the data columns follow it.
            Gp_prooprocret.ColumnModel.Columns.Add(new RowNumbererColumn { Width = 40 });
            // Kept in the data for the client but not shown.
            Gp_prooprocret.ColumnModel.Columns.Add(

                 new Ext.Net.Column
                 {
                     Text = "process_id",
                     DataIndex = "process_id",
                     Width = 150,
                     Hidden = true
                 }

                 );

            Gp_prooprocret.ColumnModel.Columns.Add(

                 new Ext.Net.Column
                 {
                     Text = "工序编码",
                     DataIndex = "process_code",
                     Width = 150
                 }

                 );

            Gp_prooprocret.ColumnModel.Columns.Add(

                new Ext.Net.Column
                {
                    Text = "工序名称",
                    DataIndex = "process_name",
                    Width = 150
                }
                 );

            // The hour and hourunit columns come before the quantity columns, matching the field
            // order in the model.
            Gp_prooprocret.ColumnModel.Columns.Add(
                 new Ext.Net.Column
                 {
                     Text = "单位工时",
                     DataIndex = "hour",
                     Width = 150
                 }

             );
            Gp_prooprocret.ColumnModel.Columns.Add(
                 new Ext.Net.Column
                 {
                     Text = "工时单位",
                     DataIndex = "hourunit",
                     Width = 150
                 }

             );
            Gp_prooprocret.ColumnModel.Columns.Add(
                 new Ext.Net.Column
                {
                    Text = "是否必检",
                    DataIndex = "ischeck",
                    Width = 150
                }

            );
            Gp_prooprocret.ColumnModel.Columns.Add(
                 new Ext.Net.Column
                 {
                     Text = "准备工序",
                     DataIndex = "isprepare",
                     Width = 150
                 }

             );
            Gp_prooprocret.ColumnModel.Columns.Add(
                 new Ext.Net.Column
                 {
                     Text = "计划数量",
                     DataIndex = "plan_num",
                     Width = 150
                 }

             );
            // allhour is shown exactly as the query returns it and is not computed on this page.
            Gp_prooprocret.ColumnModel.Columns.Add(
                 new Ext.Net.Column
                 {
                     Text = "额定总工时",
                     DataIndex = "allhour",
                     Width = 150
                 }

             );
            // The already dispatched quantity and this dispatch's quantity sit side by side.
            Gp_prooprocret.ColumnModel.Columns.Add(
                 new Ext.Net.Column
                 {
                     Text = "已派工数量",
                     DataIndex = "single_num_old",
                     Width = 150
                 }

             );
            Gp_prooprocret.ColumnModel.Columns.Add(
                 new Ext.Net.Column
                 {
                     Text = "本次派工数量",
                     DataIndex = "single_num_new",
                     Width = 150
                 }

             );
            // The assigned staff and equipment values are read-only text in this grid.
            Gp_prooprocret.ColumnModel.Columns.Add(
                 new Ext.Net.Column
                 {
                     Text = "指派人员",
                     DataIndex = "task_user",
                     Width = 150
                 }

             );
            Gp_prooprocret.ColumnModel.Columns.Add(
                 new Ext.Net.Column
                 {
                     Text = "指派设备",
                     DataIndex = "task_eams",
                     Width = 150
                 }

             );
            // Returns the config string for the client to render.
            return ComponentLoader.ToConfig(Gp_prooprocret);
        }
        #endregion






        //生产计划任务明细
        [DirectMethod()]
        public static string GetTaskDetailSubmit(Dictionary<string, string> parameters)
        {

            // Needs its own instance because the method is static.
            bllTaskDispatching _bllTaskDispatching = new bllTaskDispatching();
            // The pplan_id key is required, as in GetTaskDetail.
            string pplan_id = parameters["pplan_id"];
            // The plan must have at least one material row, or Rows[0] throws
            // IndexOutOfRangeException.
            var sctask_Bomret = _bllTaskDispatching.GetTaskPPlanmaterialidInfo(pplan_id);

            string itemmaterialid = sctask_Bomret.Rows[0]["jh_material_id"].ToString();


            // Unlike GetTaskDetail, this method has no version check and no inserts; it always
            // reads the base process rows.
            List<object> itemsets = new List<object>();

            //计划对应的任务工序信息 
            DataTable sctask = _bllTaskDispatching.GetTaskItemDetailInfo(pplan_id);

            // Each row must carry the five columns read below.
            foreach (DataRow dr in sctask.Rows)
            {
                // The field names match the model fields below, exactly as in GetTaskDetail.
                itemsets.Add(new { process_id = dr["process_id"].ToString(), process_code = dr["process_code"].ToString(), process_name = dr["process_name"].ToString(), MATERIAL_ID = dr["MATERIAL_ID"].ToString(), version = dr["version"].ToString() });
            }

            // The grid settings are the same as GetTaskDetail's, so both methods give the client
            // the same column layout.
            GridPanel Gp_prooprocret = new GridPanel();
            Gp_prooprocret.ForceFit = true;
            Gp_prooprocret.EnableColumnHide = false;
            Gp_prooprocret.Height = 200;
            Gp_prooprocret.Store.Add(new Ext.Net.Store
            {
                DataSource = itemsets,
                Model = { 
                        new Model
                        { 
                            // process_id is the record id.
                            IDProperty="process_id",
                            Fields=
                            {
                                new ModelField("process_id", ModelFieldType.String),
                                new ModelField("process_code", ModelFieldType.String),
                                new ModelField("process_name", ModelFieldType.String),
                                new ModelField("MATERIAL_ID", ModelFieldType.String),
                                new ModelField("version", ModelFieldType.String)

                            }
                        }
                    }
            });

            // Adds the row-number column before the data columns.
            Gp_prooprocret.ColumnModel.Columns.Add(new RowNumbererColumn { Width = 40 });
            // Hidden, but still in the record data.
            Gp_prooprocret.ColumnModel.Columns.Add(

                 new Ext.Net.Column
                 {
                     Text = "process_id",
                     DataIndex = "process_id",
                     Width = 150,
                     Hidden = true
                 }

                 );

            Gp_prooprocret.ColumnModel.Columns.Add(

                 new Ext.Net.Column
                 {
                     Text = "工序编码",
                     DataIndex = "process_code",
                     Width = 150
                 }

                 );

            Gp_prooprocret.ColumnModel.Columns.Add(

                new Ext.Net.Column
                {
                    Text = "工序名称",
                    DataIndex = "process_name",
                    Width = 150
                }
                 );

            Gp_prooprocret.ColumnModel.Columns.Add(
                 new Ext.Net.Column
                 {
                     Text = "产品编码",
                     DataIndex = "MATERIAL_ID",
                     Width = 150
                 }
             );
            Gp_prooprocret.ColumnModel.Columns.Add(

                new Ext.Net.Column
                {
                    Text = "版本",
                    DataIndex = "version",
                    Width = 150
                }

            );
            // Returns the serialized grid config to the client.
            return ComponentLoader.ToConfig(Gp_prooprocret);
        }
    }
}
