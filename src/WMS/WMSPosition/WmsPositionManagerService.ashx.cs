/*
 * Handles storage-position requests, dispatching on the action parameter to build a warehouse
 * tree, list one warehouse's positions, load, add, update or delete a position, or list
 * measurement units for a drop-down. Each operation reads request values from fields set in
 * ProcessRequest and leaves its reply text in result, which ProcessRequest writes back; a missing
 * or unknown action yields an empty body. Add and edit stamp the audit user from the first
 * '|'-separated part of the forms-authentication ticket's UserData, so those actions need a
 * forms-authenticated user.
 */
using System;
using System.Collections.Generic;
using System.Web;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.WMS;
using System.Web.Script.Serialization;
using System.Web.Security;
using ALSAREL.Core.Bussiness.WELVALIA;

namespace ALSAREL.Site.WMS.WMSPosition
{
    public class WmsPositionManagerService : IHttpHandler
    {
        /// <summary>
        /// Each business object handles one kind of record; with IsReusable false, every instance
        /// serves a single request.
        /// </summary>
        bllWms_Warehouse _bllWms_Warehouse = new bllWms_Warehouse();
        bllWms_Position _bllWms_Position = new bllWms_Position();
        bllWELVALIA_UNIT _bllWELVALIA_UNIT = new bllWELVALIA_UNIT();

        private HttpRequest gRequest = null;
        private HttpContext gContext = null;
        private HttpResponse gResponse = null;
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            gContext = context;
            gRequest = context.Request;
            gResponse = context.Response;
            //根据action指令分给不同的函数处理  
            string action = gRequest["action"];
            string result = string.Empty;
            if (!string.IsNullOrEmpty(action))
            {
                switch (action)
                {
                    // Action names are matched exactly as written, so the tree is requested with
                    // "listtojosn".
                    case "listtojosn":
                        GetWMSPositionListojosn(out result);
                        break;
                    case "list":
                        GetWMSPositionList(out result);
                        break;

                    case "add":
                        addWMSPosition(out result);
                        break;

                    case "geteditinfo":
                        geteditinfoWMSPosition(out result);
                        break;
                    case "edit":
                        editWMSPosition(out result);
                        break;


                    case "delete":
                        deleteWMSPosition(out result);
                        break;
                    case "unit":
                        getunit(out result);
                        break;
                }
            }
            gResponse.Write(result);
        }
        /// <summary>
        /// 获取计量单位列表
        /// </summary>
        /// <param name="result"></param>
        private void getunit(out string result)
        {
            // Each unit becomes a CListItem built from its name and ID, in the order GetUnit
            // returns them.
            List<WELVALIA_UNIT> list = _bllWELVALIA_UNIT.GetUnit();
            List<CListItem> l_Item = new List<CListItem>();
            foreach (WELVALIA_UNIT unitinfo in list)
            {
                l_Item.Add(new CListItem(unitinfo.UNIT_NAME, unitinfo.UNIT_ID));
            }
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            result = serializer.Serialize(l_Item);
        }
        private void deleteWMSPosition(out string result)
        {
            string enable = gRequest["enable"];
            string id = gRequest["id"];
            // Both id and enable must be integers; a missing or non-numeric value makes int.Parse
            // throw. The reply is plain "ok" or "no".
            if (_bllWms_Position.Delete(int.Parse(id), int.Parse(enable)))
            {
                result = "ok";
            }
            else
            {
                result = "no";
            }
        }
        private void addWMSPosition(out string result)
        {
            string Position_code = gRequest["Position_code"];

            // The code is checked before anything else is read, so a duplicate code returns a
            // failure Message without building a record.
            if (_bllWms_Position.Exists(Position_code))
            {
                Message DataResult = new Message(false, "储位代码已经存在！");
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                result = serializer.Serialize(DataResult);
            }
            else
            {
                string Position_desr = gRequest["Position_desr"];

                string Position_type = gRequest.Form["Position_type"];

                string Position_capacity = gRequest["Position_capacity"];

                // Add reads the unit and remark under different names than edit,
                // addtxtPosition_capacity_unit_id and addPosition_remark, and reads Position_type
                // from the posted form only.
                string unit_id = gRequest["addtxtPosition_capacity_unit_id"];

                string Position_remark = gRequest["addPosition_remark"];

                string Warehouse_id = gRequest["Warehouse_id"];

                WMS_Warehouse_Position wms_wp = new WMS_Warehouse_Position();
                // The new Position_id comes from GetMaxId, not from the request.
                wms_wp.Position_id = _bllWms_Position.GetMaxId();
                wms_wp.Warehouse_id = int.Parse(Warehouse_id);
                wms_wp.Position_desr = Position_desr;
                wms_wp.Position_code = Position_code;
                wms_wp.Position_type = Position_type;
                wms_wp.Position_capacity = Position_capacity;
                wms_wp.Position_capacity_unit_id = unit_id;
                wms_wp.Position_remark = Position_remark;
                wms_wp.create_date = DateTime.Now;
                // The user is the text before the first '|' in the ticket's UserData: "42|Name"
                // gives "42". The cast throws if the identity is not a FormsIdentity.
                wms_wp.create_user = ((System.Web.Security.FormsIdentity)(HttpContext.Current.User.Identity)).Ticket.UserData.Split('|')[0];
                wms_wp.update_date = DateTime.Now;
                wms_wp.update_user = ((System.Web.Security.FormsIdentity)(HttpContext.Current.User.Identity)).Ticket.UserData.Split('|')[0];

                if (_bllWms_Position.Add(wms_wp))
                {
                    Message DataResult = new Message(true, "该储位添加成功！");
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    result = serializer.Serialize(DataResult);
                }
                else
                {

                    Message DataResult = new Message(false, "该储位添加失败！");
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    result = serializer.Serialize(DataResult);
                }
            }
        }
        private void geteditinfoWMSPosition(out string result)
        {
            // Position_id must parse as an integer; the model returned by GetModel is serialized
            // as is.
            int Position_id = int.Parse(gRequest["Position_id"]);
            WMS_Warehouse_Position position = _bllWms_Position.GetModel(Position_id);
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            result = serializer.Serialize(position);
        }
        private void editWMSPosition(out string result)
        {
            string Position_id = gRequest["Position_id"];
            string Position_code = gRequest["Position_code"];

            string Position_desr = gRequest["Position_desr"];

            string Position_type = gRequest.Form["Position_type"];

            string Position_capacity = gRequest["Position_capacity"];

            // Edit reads the unit from the posted form only, under the name
            // Position_capacity_unit_id.
            string Position_capacity_unit_id = gRequest.Form["Position_capacity_unit_id"];

            string Position_remark = gRequest["Position_remark"];

            // The model is built fresh, so Warehouse_id and the create fields keep their default
            // values; only update_date and update_user are stamped.
            WMS_Warehouse_Position wms_wp = new WMS_Warehouse_Position();
            wms_wp.Position_id = int.Parse(Position_id);
            wms_wp.Position_desr = Position_desr;
            wms_wp.Position_code = Position_code;
            wms_wp.Position_type = Position_type;
            wms_wp.Position_capacity = Position_capacity;
            wms_wp.Position_capacity_unit_id = Position_capacity_unit_id;
            wms_wp.Position_remark = Position_remark;
            wms_wp.update_date = DateTime.Now;
            wms_wp.update_user = ((System.Web.Security.FormsIdentity)(HttpContext.Current.User.Identity)).Ticket.UserData.Split('|')[0];

            if (_bllWms_Position.Update(wms_wp))
            {
                Message DataResult = new Message(true, "该储位修改成功！");
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                result = serializer.Serialize(DataResult);
            }
            else
            {
                Message DataResult = new Message(false, "该储位修改失败！");
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                result = serializer.Serialize(DataResult);
            }
        }

        public void GetWMSPositionListojosn(out string result)
        {
            List<EasyTreeData> objs = new List<EasyTreeData>();
            // Only warehouses with enable=0 become tree nodes, and getTree runs one position query
            // per warehouse.
            List<WMS_Warehouse> Maintable_list = _bllWms_Warehouse.GetModelList(" enable=0");
            foreach (var MaintableinTypel in Maintable_list)
            {
                objs.Add(getTree(MaintableinTypel));
            }
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            result = serializer.Serialize(objs);
        }
        public void GetWMSPositionList(out string result)
        {
            // Single quotes are doubled before the id is placed inside the quoted filter, so O'B
            // becomes O''B; a missing id becomes an empty string.
            string Warehouse_id = (gRequest["Warehouse_id"] ?? string.Empty).Replace("'", "''");
            string isall = gRequest["isall"];
            List<WMS_Warehouse_Position> list;
            // isall=all lists every position of the warehouse; any other value adds enable=0 to
            // the filter.
            if (isall == "all")
            {
                list = _bllWms_Position.GetModelList(" Warehouse_id='" + Warehouse_id + "' ");
            }
            else
            {
                list = _bllWms_Position.GetModelList(" enable=0 and  Warehouse_id='" + Warehouse_id + "' ");
            }
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            result = serializer.Serialize(list);
        }
        public EasyTreeData getTree(WMS_Warehouse _WMS_Warehouse)
        {
            // Each warehouse becomes an open node keyed by Warehouse_id, with its name as text and
            // an empty third argument.
            EasyTreeData SubFunList = new EasyTreeData(_WMS_Warehouse.Warehouse_id, _WMS_Warehouse.Warehouse_name, "", "open");
            List<WMS_Warehouse_Position> _WMS_Warehouse_Position = _bllWms_Position.GetModelList(" Warehouse_id=" + _WMS_Warehouse.Warehouse_id.ToString() + " ");
            // children stays null for a warehouse with no positions and becomes an empty list when
            // it has any; no position nodes are placed in it here.
            if (_WMS_Warehouse_Position.Count > 0)
            {
                SubFunList.children = new List<EasyTreeData>();
            }
            return SubFunList;
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
