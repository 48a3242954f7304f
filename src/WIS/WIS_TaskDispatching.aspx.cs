/*
 * Code-behind for an Ext.NET task dispatching page. Two store read handlers fill the task grid and
 * its detail grid. Three static direct methods, called from client script with a parameter
 * dictionary, each return a nested grid configuration for a chosen plan. GetTaskDetail and
 * GetBomTaskDetail first look for rows already copied into the process-version or BOM-version
 * tables. When none exist, they read the source rows, copy them in with new ids formed as a
 * fetched id plus one, and display the source rows, while GetTaskDetailSubmit only reads and never
 * copies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using System.Data.SqlClient;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.WIS
{
    /// <summary>
    /// 任务派工单
    /// </summary>
    public partial class WisTaskDispatching : PageBase
    {
        public int num;
        /// <summary>
        /// Nothing happens on first load; the grids get their data through the store read handlers
        /// below.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
            }
        }
        /// <summary>
        /// One business-layer instance per page instance, shared by the two store read handlers;
        /// the static direct methods cannot reach it, so they create their own.
        /// </summary>
        bllTaskDispatching _bllTaskDispatching = new bllTaskDispatching();
        /// <summary>
        /// Read handler for the gpTask store: each time the client asks the store to read, it loads
        /// plan rows and binds them as the store's data.
        /// </summary>
        protected void InitgpTask(object sender, StoreReadDataEventArgs e)
        {
            // Condition fragment passed to the query, limiting rows under alias a to typeid 2 and
            // pgtypeid 0.
            string strWherepplan = " and a.typeid = 2 and a.pgtypeid = 0";

            DataTable TaskPPlan = _bllTaskDispatching.GetTaskPPlanInfo(strWherepplan);


            // The DataTable is bound directly to the grid's store, so only columns whose names
            // match the store's fields show up in the grid.
            Store store = gpTask.GetStore();
            store.DataSource = TaskPPlan;
            store.DataBind();
        }

        /// <summary>
        /// Read handler for the detail grid: it loads detail rows keyed by the current value of the
        /// hidden field jhMaterialId, which arrives with the request, and rebinds the
        /// gpnlTaskDetail store.
        /// </summary>
        protected void InitTaskDetail(object sender, StoreReadDataEventArgs e)
        {

            DataTable TaskDetail = _bllTaskDispatching.GetTaskDetail(jhMaterialId.Text);


            Store store = gpnlTaskDetail.GetStore();
            store.DataSource = TaskDetail;
            store.DataBind();
        }





        /// <summary>
        /// Direct method called from client script with a dictionary holding pplan_id; being
        /// static, it cannot see page controls and builds its own business objects. It returns the
        /// plan's process rows as a grid configuration string. When no copied rows exist for the
        /// plan yet, it first copies the process rows into the process-version and process-bill
        /// tables.
        /// </summary>
        [DirectMethod]
        public static string GetTaskDetail(Dictionary<string, string> parameters)
        {
            bllBomVersin _bllBomVersin = new bllBomVersin();
            bllTaskDispatching _bllTaskDispatching = new bllTaskDispatching();
            // Reading a missing key from the dictionary throws KeyNotFoundException, so the client
            // must always send pplan_id.
            string pPlanId = parameters["pplan_id"];
            DataTable TaskDetailInfo = _bllTaskDispatching.GetPorTaskItemDetailInfo(pPlanId);
            DataTable dt;

            // Rows already present for the plan are shown as they are; an empty result sends
            // control to the else branch, which reads the source rows and copies them.
            if (TaskDetailInfo.Rows.Count>0)
            {
                dt = TaskDetailInfo;

            }
            else
            {
            // Expects at least one plan row; Rows[0] on an empty table throws
            // IndexOutOfRangeException before anything is copied.
            DataTable TaskPPlan = _bllTaskDispatching.GetTaskPPlanmaterialidInfo(pPlanId);
            string materialId = TaskPPlan.Rows[0]["jh_material_id"].ToString();
            // The grid is filled from this read, which runs before the copy loop, so this call
            // shows the source rows rather than the copies it is about to make.
            dt = _bllTaskDispatching.GetTaskItemDetailInfo(pPlanId);

            // Each row of this table becomes one process-version row and one process-bill row.
            DataTable dtp = _bllTaskDispatching.GetTaskItemDetailInfos(pPlanId);
            //遍历工序表插入关联表
            foreach (DataRow proverItem in dtp.Rows)
            {
                            //工序版本表编号id
                DataTable provrid = _bllTaskDispatching.Getproproverid();
                       // The new version id is this fetched value plus one, so 41 becomes 42; it
                       // is fetched again on every pass, after the previous row's inserts, so each
                       // row builds on the value current at that point.
                       int proprover_id = int.Parse(provrid.Rows[0]["PROPROVER_ID"].ToString());
                            //工序版本表新成员

                string userId = new LoginUserInfo().UserID;

                                // The user's name fills the create and update fields; a user id
                                // with no matching row leaves the table empty and Rows[0] throws.
                                DataTable dtUSERS = _bllBomVersin.GetUserName(userId);
                                string userName = dtUSERS.Rows[0]["USER_NAME"].ToString();
                                WIS_proprocessversion proprocessversion = new WIS_proprocessversion();

                                proprocessversion.proprover_id =  proprover_id+1;
                                proprocessversion.pplan_id = int.Parse(proverItem["pplan_id"].ToString());
                proprocessversion.pplan_code = proverItem["pplan_code"].ToString();
                proprocessversion.prover_id = int.Parse(proverItem["prover_id"].ToString());
                proprocessversion.probomver_id = null;
                proprocessversion.material_id = "";
                                proprocessversion.version = proverItem["version"].ToString();
                // int.Parse needs integer text; a DBNull column turns into an empty string through
                // ToString and throws FormatException.
                proprocessversion.isdefault = int.Parse(proverItem["isdefault"].ToString());
                proprocessversion.create_userid = userId;
                                proprocessversion.create_username = userName;
                                proprocessversion.create_time = DateTime.Now;
                                proprocessversion.update_userid = userId;
                                proprocessversion.update_username = userName;
                                proprocessversion.update_time = DateTime.Now;
                // The version row is added before the bill row because the bill row takes its
                // proprover_id from this object.
                _bllTaskDispatching.Addproprocessversion(proprocessversion);
                //工序版本子表版本id
                DataTable bill = _bllTaskDispatching.Getproprobillid();
                // Same plus-one scheme as the version id, using the process-bill id fetched after
                // the version insert.
                int proprobill_id = int.Parse(bill.Rows[0]["PROPROBILL_ID"].ToString());
                //工序版本子表新成员
                WIS_proprocessbill proprocessbill = new WIS_proprocessbill();
                            proprocessbill.proprobill_id = proprobill_id+1;
                // Links the bill row to the version row just added; material_id carries over the
                // empty string set on the version.
                proprocessbill.proprover_id = proprocessversion.proprover_id;
                            proprocessbill.material_id = proprocessversion.material_id;
                proprocessbill.probill_id = int.Parse(proverItem["probill_id"].ToString());
                proprocessbill.prover_id = int.Parse(proverItem["prover_id"].ToString());
                proprocessbill.process_id = proverItem["process_id"].ToString();
                proprocessbill.process_code = proverItem["process_code"].ToString();
                proprocessbill.process_name = proverItem["process_name"].ToString();
                proprocessbill.process_dscr = proverItem["process_dscr"].ToString();
                proprocessbill.hour = proverItem["hour"].ToString();
                proprocessbill.hourunit = proverItem["hourunit"].ToString();
                proprocessbill.ischeck = int.Parse(proverItem["ischeck"].ToString());
                proprocessbill.isprepare = int.Parse(proverItem["isprepare"].ToString());
                            _bllTaskDispatching.Addproprocessbill(proprocessbill);

                        }
            }

            // Each row becomes an anonymous object holding only the five fields the grid model
            // declares; a column missing from dt makes the DataRow indexer throw
            // ArgumentException.
            List<object> arrRecords = new List<object>();

            foreach (DataRow item in dt.Rows)
            {
                arrRecords.Add(new
                {
                    process_id = item["process_id"].ToString(),
                    process_code = item["process_code"].ToString(),
                    process_name = item["process_name"].ToString(),
                    MATERIAL_ID = item["MATERIAL_ID"].ToString(),
                    version = item["version"].ToString()
                });


            }

            // The grid is built in code and serialized rather than added to the page; ForceFit
            // spreads the columns across the grid width, so the Width values act as relative
            // sizes.
            GridPanel gp = new GridPanel
            {
                ForceFit = true,
                EnableColumnHide = false,
                Height = 200,
                Store =
                {

                    new Store {
                        Model = 
                            {  
	                            new Model
	                            {
	                                // process_id serves as the record id inside the client-side
	                                // store.
	                                IDProperty = "process_id",
	                                Fields = 
	                                {
	                                    new ModelField("process_id", ModelFieldType.String),

                                        new ModelField("process_code", ModelFieldType.String),
                                        new ModelField("process_name", ModelFieldType.String),
	                                    new ModelField("MATERIAL_ID", ModelFieldType.String),
                                        new ModelField("version", ModelFieldType.String)
	                                }
	                            }
                            },
                        DataSource = arrRecords
                    }
                    
                }

            };

            gp.ColumnModel.Columns.Add(new RowNumbererColumn { Width = 40 });
            // process_id stays in each record but is not displayed, and with EnableColumnHide
            // false users cannot toggle it or any other column.
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "process_id", DataIndex = "process_id", Width = 150, Hidden = true });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "工序编码", DataIndex = "process_code", Width =150 });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "工序名称", DataIndex = "process_name", Width = 150 });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "产品编码", DataIndex = "MATERIAL_ID", Width = 150 });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "版本", DataIndex = "version", Width = 150 });
           
            

            // ToConfig turns the grid into a configuration string that client script renders.
            return gp.ToConfig();
        }




        /// <summary>
        /// Direct method for the BOM view of a plan, taking bombill_id and pplan_id. It resolves
        /// the parent material and plan code from the BOM bill. It shows existing BOM-version rows
        /// for that pair if there are any; otherwise it copies the BOM version bill rows into the
        /// BOM-version and BOM-bill tables and shows the source rows. The returned grid lists
        /// processes with hours, quantities and assignees.
        /// </summary>
        [DirectMethod]
        public static string GetBomTaskDetail(Dictionary<string, string> parameters)
        {
            bllBomVersin _bllBomVersin = new bllBomVersin();
            bllTaskDispatching _bllTaskDispatching = new bllTaskDispatching();
            string bombillid = parameters["bombill_id"];
            string pPlanId = parameters["pplan_id"];

            // Both parameters must be present; the first row supplies parent_id, used from here on
            // as the material key, and PPLAN_CODE, so an empty result throws at Rows[0].
            DataTable TaskBommbillId = _bllTaskDispatching.GetTaskBomBillIdInfo(bombillid, pPlanId);
            string materialId = TaskBommbillId.Rows[0]["parent_id"].ToString();
            string pplancode = TaskBommbillId.Rows[0]["PPLAN_CODE"].ToString();



            DataTable dt;
            DataTable dproBomp = _bllTaskDispatching.GetproBomTaskItemDetailInfo(materialId, pplancode);

            // This lookup goes by material and plan code rather than plan id; a non-empty result
            // means those rows are shown directly.
            if (dproBomp.Rows.Count > 0)
            {
                dt = dproBomp;

            }
            else
            {

                // Read before the copy loop, so this call's grid shows the source rows.
                DataTable TaskDetailInfo = _bllTaskDispatching.GetBomTaskItemDetailInfo(materialId, pplancode);
                dt = TaskDetailInfo;



                // Each source row yields one BOM-version row and one BOM-bill row, both with ids
                // built by the fetch-plus-one scheme.
                DataTable dtb = _bllTaskDispatching.GetproBomversionbillInfo(materialId, pplancode);
                //遍历表插入关联表
                foreach (DataRow billverItem in dtb.Rows)
                {
                    //BOM版本编号id
                    DataTable probomver = _bllTaskDispatching.Getprobomversionid();
                    // A fetched 7 gives the version row id 8, and the bill row below reuses
                    // probomver_id + 1 to point back at it.
                    int probomver_id = int.Parse(probomver.Rows[0]["probomver_id"].ToString());
                    //BOM版本表新成员

                    string userId = new LoginUserInfo().UserID;

                    DataTable dtUSERS = _bllBomVersin.GetUserName(userId);
                    string userName = dtUSERS.Rows[0]["USER_NAME"].ToString();

                    WIS_probomversion probomversion = new WIS_probomversion();
                    probomversion.probomver_id = probomver_id + 1;
                    // Source columns with the jh_ prefix fill the pg_ fields of the version row
                    // here and the plain material fields of the bill row below.
                    probomversion.pplan_id = int.Parse(billverItem["pplan_Id"].ToString());
                    probomversion.pplan_code = billverItem["pplan_code"].ToString();
                    probomversion.pg_material_id = billverItem["jh_material_id"].ToString();
                    probomversion.pg_material_name = billverItem["jh_material_name"].ToString();
                    probomversion.pg_material_sort = billverItem["jh_material_sort"].ToString();
                    probomversion.pg_material_sortname = billverItem["jh_material_sortname"].ToString();
                    probomversion.pg_material_type = billverItem["jh_material_type"].ToString();
                    probomversion.pg_material_resource = billverItem["jh_material_resource"].ToString();
                    probomversion.pg_material_unit = billverItem["jh_material_unit"].ToString();
                    probomversion.pg_MATERIAL_DSCR = billverItem["jh_material_dscr"].ToString();
                    probomversion.pg_material_TEXTURE_DSCR = billverItem["material_texture_dscr"].ToString();
                    probomversion.pg_material_SPEC_DSCR = billverItem["material_spec_dscr"].ToString();
                    // bomver_id and isdefault must be integer text; empty or null values throw
                    // FormatException.
                    probomversion.bomber_id = int.Parse(billverItem["bomver_id"].ToString());
                    probomversion.version = billverItem["version"].ToString();
                    probomversion.isdefault = int.Parse(billverItem["isdefault"].ToString());
                    probomversion.create_userid = userId; ;
                    probomversion.create_username = userName;
                    probomversion.create_time = DateTime.Now;
                    // The version row is added first, then the bill row that repeats the same
                    // plus-one value as its probomver_id.
                    _bllTaskDispatching.Addprobomversion(probomversion);
                    //BOM版本子表版本id
                    DataTable probombill = _bllTaskDispatching.Getprobombillid();
                    // Fetched after the version insert; the new bill id is this value plus one.
                    int probombill_id = int.Parse(probombill.Rows[0]["probombill_id"].ToString());
                    //BOM版本子表新成员
                    WIS_probombill probombill1 = new WIS_probombill();
                    probombill1.probombill_id = probombill_id + 1;
                    probombill1.parent_id = billverItem["parent_id"].ToString();
                    probombill1.material_id =billverItem["material_id"].ToString();
                    probombill1.probomver_id = probomver_id + 1;
                    probombill1.bomver_id = int.Parse(billverItem["bomver_id"].ToString());
                    probombill1.bombill_id = int.Parse(billverItem["bombil_id"].ToString());
                    probombill1.single_num = int.Parse(billverItem["single_num"].ToString());
                    // level_num is the plan quantity times the per-unit quantity, both parsed as
                    // integers; pplan_num 5 and single_num 3 give 15.
                    probombill1.level_num = int.Parse(billverItem["pplan_num"].ToString())*int.Parse(billverItem["single_num"].ToString());
                    probombill1.material_name = billverItem["jh_material_name"].ToString();
                    probombill1.material_sort = billverItem["jh_material_sort"].ToString();
                    probombill1.material_sortname = billverItem["jh_material_sortname"].ToString();
                    probombill1.material_type = billverItem["jh_material_type"].ToString();
                    probombill1.material_resource = billverItem["jh_material_resource"].ToString();
                    probombill1.material_unit = billverItem["jh_material_unit"].ToString();
                    probombill1.MATERIAL_DSCR = billverItem["jh_material_dscr"].ToString();
                    probombill1.material_TEXTURE_DSCR = billverItem["material_texture_dscr"].ToString();
                    probombill1.material_SPEC_DSCR = billverItem["material_spec_dscr"].ToString();
                   
                    _bllTaskDispatching.Addprobombill(probombill1);
                }
            }
            // Every value, flags and numbers included, is turned into a string to match the model,
            // whose fields are all strings; each listed column must exist in dt.
            List<object> arrRecords = new List<object>();

            foreach (DataRow item in dt.Rows)
            {
                arrRecords.Add(new
                {
                    process_id = item["process_id"].ToString(),
                    process_code = item["process_code"].ToString(),
                    process_name = item["process_name"].ToString(),
                    hour = item["hour"].ToString(),
                    hourunit = item["hourunit"].ToString(),
                    ischeck = item["ischeck"].ToString(),
                    isprepare = item["isprepare"].ToString(),
                    plan_num = item["plan_num"].ToString(),

                    allhour = item["allhour"].ToString(),
                    single_num_old = item["single_num_old"].ToString(),
                    single_num_new = item["single_num_new"].ToString(),
                    task_user = item["task_user"].ToString(),
                    task_eams = item["task_eams"].ToString()
                });


            }

            // Same grid pattern as the process view, but with thirteen string fields covering
            // hours, check and preparation flags, quantities and assignments.
            GridPanel gp = new GridPanel
            {
                ForceFit = true,
                EnableColumnHide = false,
                Height = 200,
                Store =
                {

                    new Store {
                        Model = 
                            {  
	                            new Model
	                            {
	                                IDProperty = "process_id",
	                                Fields = 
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
                                        new ModelField("single_num_new", ModelFieldType.String) ,
                                        new ModelField("task_user", ModelFieldType.String),
                                        new ModelField("task_eams", ModelFieldType.String)
	                                }
	                            }
                            },
                        DataSource = arrRecords
                    }
                    
                }

            };

            // The order of these adds sets the display order; the hidden process_id column keeps
            // the id in each row without showing it.
            gp.ColumnModel.Columns.Add(new RowNumbererColumn { Width = 40 });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "process_id", DataIndex = "process_id", Width = 150, Hidden = true });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "工序编码", DataIndex = "process_code", Width = 150 });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "工序名称", DataIndex = "process_name", Width = 150 });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "单位工时", DataIndex = "hour", Width = 150 });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "工时单位", DataIndex = "hourunit", Width = 150 });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "是否必检", DataIndex = "ischeck", Width = 150 });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "准备工序", DataIndex = "isprepare", Width = 150 });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "计划数量", DataIndex = "plan_num", Width = 150 });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "额定总工时", DataIndex = "allhour", Width = 150 });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "已派工数量", DataIndex = "single_num_old", Width = 150 });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "本次派工数量", DataIndex = "single_num_new", Width = 150 });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "指派人员", DataIndex = "task_user", Width = 150 });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "指派设备", DataIndex = "task_eams", Width = 150 });




            // Returned as a configuration string for client script to render.
            return gp.ToConfig();
        }








        /// <summary>
        /// Read-only variant: the same five-column grid as GetTaskDetail, always filled from
        /// GetTaskItemDetailInfo for pplan_id, with no lookup of copied rows and no inserts.
        /// </summary>
        [DirectMethod]
        public static string GetTaskDetailSubmit(Dictionary<string, string> parameters)
        {

            bllTaskDispatching _bllTaskDispatching = new bllTaskDispatching();


            string pPlanId = parameters["pplan_id"];

            // Requires a plan row for pplan_id; an empty result throws at Rows[0] before the grid
            // is built.
            DataTable TaskPPlan = _bllTaskDispatching.GetTaskPPlanmaterialidInfo(pPlanId);
            string materialId = TaskPPlan.Rows[0]["jh_material_id"].ToString();
            List<object> arrRecords = new List<object>();

            DataTable TaskDetailInfo = _bllTaskDispatching.GetTaskItemDetailInfo(pPlanId);

            // An empty detail table still produces a valid grid with no rows.
            foreach (DataRow item in TaskDetailInfo.Rows)
            {


                arrRecords.Add(new
                {
                    process_id = item["process_id"].ToString(),
                    process_code = item["process_code"].ToString(),
                    process_name = item["process_name"].ToString(),
                    MATERIAL_ID = item["MATERIAL_ID"].ToString(),
                    version = item["version"].ToString()
                });


            }


            // Same model and columns as GetTaskDetail, so client script can render either result
            // the same way.
            GridPanel gp = new GridPanel
            {
                ForceFit = true,
                EnableColumnHide = false,
                Height = 200,
                Store =
                {

                    new Store {
                        Model = 
                            {  
	                            new Model
	                            {
	                                IDProperty = "process_id",
	                                Fields = 
	                                {
	                                    new ModelField("process_id", ModelFieldType.String),

                                        new ModelField("process_code", ModelFieldType.String),
                                        new ModelField("process_name", ModelFieldType.String),
	                                    new ModelField("MATERIAL_ID", ModelFieldType.String),
                                        new ModelField("version", ModelFieldType.String)
	                                }
	                            }
                            },
                        DataSource = arrRecords
                    }

                }

            };

            gp.ColumnModel.Columns.Add(new RowNumbererColumn { Width = 40 });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "process_id", DataIndex = "process_id", Width = 150, Hidden = true });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "工序编码", DataIndex = "process_code", Width = 150 });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "工序名称", DataIndex = "process_name", Width = 150 });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "产品编码", DataIndex = "MATERIAL_ID", Width = 150 });
            gp.ColumnModel.Columns.Add(new Ext.Net.Column { Text = "版本", DataIndex = "version", Width = 150 });



            // Returned as a configuration string for client script to render.
            return gp.ToConfig();
        }


    }
}
