/*
 * Manages warehouse records for a browser screen, dispatching on the action parameter to list,
 * add, edit or delete through bllWms_Warehouse. Request and response are kept in fields set by
 * ProcessRequest and read by the operation methods. Each method leaves its reply in result, which
 * is written back as plain text, so an unknown action writes an empty body. Delete first calls
 * _bllWms_Position.Exists with the warehouse id and answers "exist" without deleting when it
 * returns true.
 */
using System;
using System.Collections.Generic;
using System.Web;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.WMS;
using System.Web.Script.Serialization;
using System.Web.Security;

namespace ALSAREL.Site.WMS.ashx
{
    public class WmsStorageManagerService : IHttpHandler
    {
        bllWms_Warehouse _bllWms_Warehouse = new bllWms_Warehouse();
        bllWms_Position _bllWms_Position = new bllWms_Position();
        /// <summary>
        /// Set per request; IsReusable is false, so an instance is not reused and these fields hold
        /// one request's objects.
        /// </summary>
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
                    case "list":
                        GetWmsStorageList(out result);
                        break;

                    case "add":
                        addWmsStorage(out result);
                        break;

                    case "edit":
                        editWmsStorage(out result);
                        break;


                    case "delete":
                        deleteWmsStorage(out result);
                        break;
                    
                }
            }
            gResponse.Write(result);
        }
        public void GetWmsStorageList(out string result)
        {
            string isall = gRequest["isall"];
            List<WMS_Warehouse> list;
            // isall=all passes an empty filter and returns every warehouse; otherwise only rows
            // with enable=0.
            if (isall == "all")
            {
                list = _bllWms_Warehouse.GetModelList("");
            }
            else
            {
                list = _bllWms_Warehouse.GetModelList(" enable=0 ");
            }
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            result = serializer.Serialize(list);
        }
        public void addWmsStorage(out string result)
        {
            string Warehouse_code = gRequest["Warehouse_code"];

            string Warehouse_name = gRequest["Warehouse_name"];

            string Warehouse_remark = gRequest["Warehouse_remark"];

            WMS_Warehouse wms_wh = new WMS_Warehouse();
            // The id comes from GetMaxId, not from the request.
            wms_wh.Warehouse_id = _bllWms_Warehouse.GetMaxId();
            wms_wh.Warehouse_code = Warehouse_code;
            wms_wh.Warehouse_name = Warehouse_name;
            wms_wh.Warehouse_remark = Warehouse_remark;
            wms_wh.create_date = DateTime.Now;
            // Both user stamps are the part of the forms ticket's UserData before the first '|',
            // so "7|Admin" gives "7". A non-forms identity makes the cast throw.
            wms_wh.create_user = ((System.Web.Security.FormsIdentity)(HttpContext.Current.User.Identity)).Ticket.UserData.Split('|')[0];
            wms_wh.update_date = DateTime.Now;
            wms_wh.update_user = ((System.Web.Security.FormsIdentity)(HttpContext.Current.User.Identity)).Ticket.UserData.Split('|')[0];


            if (_bllWms_Warehouse.Add(wms_wh))
            {
                Message DataResult = new Message(true, "该仓库添加成功！");
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                result = serializer.Serialize(DataResult);
            }
            else
            {

                Message DataResult = new Message(false, "该仓库添加失败！");
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                result = serializer.Serialize(DataResult);
            }
        }
        public void editWmsStorage(out string result)
        {


            // Edit fields carry an "edit" prefix, while the id arrives as "id" and must parse as
            // an integer.
            string Warehouse_code = gRequest["editWarehouse_code"];

            string Warehouse_name = gRequest["editWarehouse_name"];

            string Warehouse_remark = gRequest["editWarehouse_remark"];
            string Warehouse_id = gRequest["id"];
            // Only code, name, remark and the update stamp are set; the create fields stay at
            // their defaults.
            WMS_Warehouse wms_wh = new WMS_Warehouse();
            wms_wh.Warehouse_id = int.Parse(Warehouse_id);
            wms_wh.Warehouse_code = Warehouse_code;
            wms_wh.Warehouse_name = Warehouse_name;
            wms_wh.Warehouse_remark = Warehouse_remark;
            wms_wh.update_date = DateTime.Now;
            wms_wh.update_user = ((System.Web.Security.FormsIdentity)(HttpContext.Current.User.Identity)).Ticket.UserData.Split('|')[0];


            if (_bllWms_Warehouse.Update(wms_wh))
            {
                Message DataResult = new Message(true, "该仓库修改成功！");
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                result = serializer.Serialize(DataResult);
            }
            else
            {

                Message DataResult = new Message(false, "该仓库修改失败！");
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                result = serializer.Serialize(DataResult);
            }
        }
        public void deleteWmsStorage(out string result)
        {
            string Warehouse_id = gRequest["id"];
            string enable = gRequest["enable"];//启用和停止标志
            // When Exists is true for the id, Delete is never called and the reply is "exist".
            // Otherwise the parsed enable flag goes to Delete and the reply is "ok" or "no". Both
            // values must be integers or int.Parse throws.
            if (_bllWms_Position.Exists(int.Parse(Warehouse_id)))
            {
                result = "exist";
            }
            else
            {
                if (_bllWms_Warehouse.Delete(int.Parse(Warehouse_id), int.Parse(enable)))
                {
                    result = "ok";
                }
                else
                {
                    result = "no";
                }
            }
            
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
