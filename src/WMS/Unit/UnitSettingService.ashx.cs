/*
 * Serves measurement-unit records to a browser grid as plain text, choosing a paged list, add,
 * edit or delete through bllWELVALIA_UNIT by the action parameter. ProcessRequest stores the
 * request and response in fields that the private operation methods read, so those methods only
 * work during that call. Add and edit answer with a serialized Message, delete with the bare text
 * "ok" or "no", and a missing or unknown action with an empty body.
 */
using System;
using System.Collections.Generic;
using System.Web;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.WMS;
using System.Web.Script.Serialization;
using System.Web.Security;
using ALSAREL.Core.Bussiness.WELVALIA;


namespace ALSAREL.Site.WMS.Unit
{
    public class UnitSettingService : IHttpHandler
    {
        bllWELVALIA_UNIT _bllWELVALIA_UNIT = new bllWELVALIA_UNIT();

        /// <summary>
        /// Set at the start of each ProcessRequest; IsReusable returns false, so ASP.NET does not
        /// reuse the instance and these fields belong to one request.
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
            // Defaults when the grid sends no rows or page value: the first ten records.
            int pageSize = 10;
            int pageIndex = 1;
            string orderby = string.Empty, sortField = string.Empty, sort = string.Empty;
            
            if (!string.IsNullOrEmpty(action))
            {
               

                switch (action)
                {
                    case "list":
                        if (gRequest["rows"] != null)
                        {
                            // int.Parse throws on a non-numeric value, so the request ends with an
                            // error instead of a list.
                            pageSize = int.Parse(gRequest["rows"].ToString().Trim());
                        }
                        if (gRequest["page"] != null)
                        {
                            pageIndex = int.Parse(gRequest["page"].ToString().Trim());
                        }
                        if (gRequest["sort"] != null)
                        {
                            sortField = gRequest["sort"].ToString().Trim();
                        }
                        if (gRequest["order"] != null)
                        {
                            sort = gRequest["order"].ToString().Trim();
                        }
                        string filter = "";
                        // The 1-based inclusive row range comes from page and size: page 3 with 10
                        // rows gives 21 to 30. The order text is field and direction joined and
                        // trimmed, such as "UNIT_NAME asc", or empty when neither is sent.
                        GetUnitList(out result, filter, (sortField + " " + sort).Trim(), (pageIndex - 1) * pageSize + 1, pageIndex * pageSize);
                        break;

                    case "add":
                        addUnit(out result);
                        break;

                    case "edit":
                        editUnit(out result);
                        break;

                    case "delete":
                        deleteUnit(out result);
                        break;
                }
            }
            gResponse.Write(result);
        }
        private void editUnit(out string result)
        {
            WELVALIA_UNIT info = new WELVALIA_UNIT();
            info.UNIT_ID = gRequest["UNIT_ID"];
            info.UNIT_NAME = gRequest["UNIT_NAME"];
            // UNIT_DSCR is read from the posted form only, while the other fields use the request
            // indexer, which also searches the query string and cookies.
            info.UNIT_DSCR = gRequest.Form["UNIT_DSCR"];
            info.UNIT_TYPE = gRequest["UNIT_TYPE"];           
            if (_bllWELVALIA_UNIT.Update(info))
            {
                Message DataResult = new Message(true, "该计量单位修改加成功！");
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                result = serializer.Serialize(DataResult);
            }
            else
            {

                Message DataResult = new Message(false, "该计量单位修改失败！");
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                result = serializer.Serialize(DataResult);
            }
        }
        private void addUnit(out string result)
        {
            // ToString throws when UNIT_NAME is absent; a name that Exists reports is rejected
            // before any insert.
            if (_bllWELVALIA_UNIT.Exists(gRequest["UNIT_NAME"].ToString()))
            {
                Message DataResult = new Message(false, "该计量单位已经存在！");
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                result = serializer.Serialize(DataResult);
            }
            else
            {
                WELVALIA_UNIT info = new WELVALIA_UNIT();
                // The new unit's UNIT_ID is the submitted name, so ID and name start out equal.
                info.UNIT_ID = gRequest["UNIT_NAME"];
                info.UNIT_NAME = gRequest["UNIT_NAME"];
                info.UNIT_DSCR = gRequest.Form["UNIT_DSCR"];
                info.UNIT_TYPE = gRequest["UNIT_TYPE"];
                if (_bllWELVALIA_UNIT.Add(info))
                {
                    Message DataResult = new Message(true, "该计量单位成功！");
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    result = serializer.Serialize(DataResult);
                }
                else
                {

                    Message DataResult = new Message(false, "该计量单位添加失败！");
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    result = serializer.Serialize(DataResult);
                }
            }
        }
        private void deleteUnit(out string result)
        {
            string enable = gRequest["enable"];
            string unit_id = gRequest["id"];
            // The enable value is parsed and passed to Delete with the id; the client gets plain
            // "ok" or "no" rather than a serialized Message.
            if (_bllWELVALIA_UNIT.Delete(unit_id, int.Parse(enable)))
            {
                result = "ok";
            }
            else
            {
                result = "no";
            }
        }

        private void GetUnitList(out string result, string strwhere, string oderby, int startindex, int endindex)
        {
            // The count uses the same filter as the page query, and count and rows are paired in a
            // Login object before serialization.
            int totalCount = _bllWELVALIA_UNIT.GetRecordCount(strwhere);
            List<WELVALIA_UNIT> list = _bllWELVALIA_UNIT.GetListByPage(strwhere, oderby, startindex, endindex);
            Login<int, List<WELVALIA_UNIT>> user = new Login<int, List<WELVALIA_UNIT>>(totalCount, list);
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            result = serializer.Serialize(user);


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
