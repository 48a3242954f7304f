/*
 * Runs the maintenance plan page. On a normal page request it fills the department tree. A store
 * read handler lists plans for the hdnDepartment value and the current user's ID, and
 * btnSave_Click turns the JSON in hdnJson into a plan, fills a blank department from the hidden
 * fields, saves it and reloads the grid. GetGrid is a static direct method that fetches the detail
 * rows for one ID and returns a whole grid configuration for the client to render. Each handler
 * creates its own business object, and the hidden fields carry the department and posted data
 * between client and server.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class MaintenancePlan : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Ajax requests skip this, so the tree nodes are built once, when the page is first
            // rendered, and not on each DirectEvent or store read.
            if (!X.IsAjaxRequest)
            {
                InitDepartment();
            }
        }

        private void InitDepartment()
        {
            ALSAREL.Core.Bussiness.EAMS.bllDeviceClassification blldv = new ALSAREL.Core.Bussiness.EAMS.bllDeviceClassification();
            // The tree panel's root node is passed in so the department nodes can be attached
            // under it.
            blldv.InitDepartmentTree(this.tpnlInstitution.Root);
        }

        protected void LoadMaintenancePlan(object sender, StoreReadDataEventArgs e)
        {
            bllMaintenance bllmain = new bllMaintenance();
            // The list is filtered by the hdnDepartment value posted with this read and by the
            // logged-in user's ID.
            var lst = bllmain.GetMaintenancePlan(hdnDepartment.Text, new PageBase.LoginUserInfo().UserID);
            this.gpnlMaintenancePlan.GetStore().DataSource = lst;
            // DataBind sends the new records back to the client-side store as the answer to this
            // read.
            this.gpnlMaintenancePlan.GetStore().DataBind();
        }

        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            // hdnJson must hold a JSON object matching EAM_MAINTENANCE_PLAN; properties absent
            // from it keep their defaults, and the department fallbacks below deal with that.
            EAM_MAINTENANCE_PLAN model = Ext.Net.JSON.Deserialize<EAM_MAINTENANCE_PLAN>(hdnJson.Text);
            // A missing, null or empty DEPT_ID in the posted JSON falls back to the department
            // picked in the tree.
            model.DEPT_ID = string.IsNullOrEmpty(model.DEPT_ID) ? hdnDepartment.Text.ToString() : model.DEPT_ID;
            // Same fallback for the name, checked on its own, so a plan posted with an ID but no
            // name gets its ID from the JSON and its name from hdnDepartmentName.
            model.DEPT_NAME = string.IsNullOrEmpty(model.DEPT_NAME) ? hdnDepartmentName.Text.ToString() : model.DEPT_NAME;
            bllMaintenance bllmain = new bllMaintenance();
            int result = bllmain.SaveMaintenancePlan(model, new PageBase.LoginUserInfo().UserID);
            // Only -1 counts as failure; any other return value, including 0, is reported as a
            // successful save.
            if (result != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                // Reload makes the grid's store request its data again, so the saved plan appears
                // without a full page refresh.
                this.gpnlMaintenancePlan.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }

        /// <summary>
        /// Static direct method callable from client script: the "id" entry of the parameter
        /// dictionary is passed to GetMaintenancePlanDetails (a missing key throws
        /// KeyNotFoundException), and the result is a grid configuration string rather than a
        /// rendered control.
        /// </summary>
        [Ext.Net.DirectMethod]
        public static string GetGrid(System.Collections.Generic.Dictionary<string, string> parameters)
        {
            string id = parameters["id"];
            System.Collections.Generic.List<EAM_MAINTENANCE_DETAIL> lst = new System.Collections.Generic.List<EAM_MAINTENANCE_DETAIL>();
            ALSAREL.Core.Bussiness.EAMS.bllMaintenance bllmain = new ALSAREL.Core.Bussiness.EAMS.bllMaintenance();
            lst = bllmain.GetMaintenancePlanDetails(id);
            // The grid is built entirely in code because a static method has no page instance or
            // markup controls to use. Its store is bound directly to the fetched list, so it needs
            // no read handler.
            Ext.Net.GridPanel grid = new Ext.Net.GridPanel()
            {
                Frame = true,
                MarginSpec = "5 5 5 5",
                ForceFit = true,
                AutoScroll = true,
                Height = Unit.Pixel(400),
                Store =
                {
                    new Ext.Net.Store()
                    {
                      Model =
                      {
                         new Ext.Net.Model
                         {
                             // P_ID is the record identifier in the client-side store.
                             IDProperty = "P_ID",
                             Fields=
                             {
                                new ModelField("P_ID", ModelFieldType.String),
                                new ModelField("DEVICE_NO", ModelFieldType.String),
                                new ModelField("DEVICE_NAME", ModelFieldType.String),
                                new ModelField("P_ID", ModelFieldType.String),
                                new ModelField("PLAN_START", ModelFieldType.Date),
                                new ModelField("PLAN_END", ModelFieldType.Date),
                                new ModelField("LAST_START", ModelFieldType.Date),
                                new ModelField("LAST_END", ModelFieldType.Date)
                             }
                         }
                      },
                      DataSource = lst
                    }
                },
                ColumnModel =
                {
                    Columns =
                    {
                        new Column{Text="设备编号", DataIndex="DEVICE_NO"},
                        new Column{Text="设备名", DataIndex="DEVICE_NAME"},
                        new DateColumn{Text="计划保养开始日期", DataIndex="PLAN_START",Format="yyyy-MM-dd"},
                        new DateColumn{Text="计划保养结束日期", DataIndex="PLAN_END",Format="yyyy-MM-dd"},
                        new DateColumn{Text="上次保养开始日期", DataIndex="LAST_START",Format="yyyy-MM-dd"},
                        new DateColumn{Text="上次保养结束日期", DataIndex="LAST_END",Format="yyyy-MM-dd"}
                    }
                }
            };

            // ToConfig serializes the component into a configuration string that the client can
            // turn into a live grid.
            return ComponentLoader.ToConfig(grid);
        }
    }
}
