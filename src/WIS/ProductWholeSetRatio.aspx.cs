/*
 * Serves the browser side of a whole-set ratio check and production planning through
 * DirectMethods. The browser passes JSON arrays of materialId/planNum entries, sortData merges
 * duplicate materials, and bllWholeSetRatio returns BOM rows for them. getJsonForTable returns one
 * hand-built JSON array string per material, choosing its query by the currentBomLevel hidden
 * field. getWholeTableJson splits the materials into two arrays by their source. insertPlan saves
 * one plan per row using the date and department fields, Excel streams a purchase sheet built from
 * jsonStrTmp2, and bindPHouose fills the department combo box.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using System.IO;
using NPOI;
using NPOI.HSSF.Util;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using ALSAREL.Core.Bussiness.WIS;
using System.Text;
using System.Data;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;

namespace ALSAREL.Site.WIS
{
    public partial class ProductWholeSetRatio : PageBase
    {
        /// <summary>
        /// Created anew with each page instance, so no state carries over between requests.
        /// </summary>
        private bllWholeSetRatio _bllWholeSetRatio = new bllWholeSetRatio();
        private bllPplan _bllPplan = new bllPplan();

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        #region webMethod

        /// <summary>
        /// When currentBomLevel is "1", only the first entry is used: its raw planNum, not the
        /// merged total, and currentVerid parsed as an int. ret still has map.Count slots, but only
        /// ret[0] is filled. Otherwise one string per merged material is built in dictionary order.
        /// For [{A,2},{A,3}] at another level, map is {A:5} and the single string starts
        /// [{"key":"A","value":"5"}, followed by one object per BOM row.
        /// </summary>
        [DirectMethod]
        public string[] getJsonForTable(string jsonStr)
        {
            Dictionary<string, string>[] mapArray = JSON.Deserialize<Dictionary<string, string>[]>(jsonStr);

            if (mapArray == null)
            {
                return null;
            }
            Dictionary<string, int> map = sortData(mapArray);

            int size = map.Count;
            String[] ret = new String[size];
            DataTable dt;
            if (currentBomLevel.Value.Equals("1"))
            {
                int verid = int.Parse(currentVerid.Text);

                dt = _bllWholeSetRatio.getFirstLevelBom(mapArray[0]["materialId"], verid);
                if (dt.Rows.Count > 0)
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append("[");
                    builder.Append("{\"key\":\"" + mapArray[0]["materialId"] + "\",\"value\":\"" + mapArray[0]["planNum"] + "\"}" + ",");
                    parseJson(dt, builder);
                    // parseJson leaves a comma after every row object. Rows.Count > 0 guarantees
                    // at least one such object, so this drops exactly that trailing comma.
                    builder.Remove(builder.Length - 1, 1);
                    builder.Append("]");
                    ret[0] = builder.ToString();
                }
                else
                {
                    // A material without BOM rows yields an empty string, not "[]".
                    ret[0] = "";
                }

                return ret;
            }
            else
            {
                int i = 0;
                foreach (KeyValuePair<string, int> kvp in map)
                {
                    dt = _bllWholeSetRatio.getOtherLevelBom(kvp.Key);
                    if (dt.Rows.Count > 0)
                    {
                        StringBuilder builder = new StringBuilder();
                        builder.Append("[");
                        builder.Append("{\"key\":\"" + kvp.Key + "\",\"value\":\"" + kvp.Value.ToString() + "\"}" + ",");
                        parseJson(dt, builder);
                        builder.Remove(builder.Length - 1, 1);
                        builder.Append("]");

                        ret[i] = builder.ToString();
                    }
                    else
                    {
                        ret[i] = "";
                    }
                    i++;
                }

                return ret;
            }
        }

        /// <summary>
        /// Each merged material contributes one object built from the first row of
        /// getWholeTableBomInfo only, so every material needs at least one row. The object carries
        /// all of that row's columns plus planNum with the merged total. Rows whose
        /// MATERIAL_RESOURCE_DSCR is 自制 go to ret[0] and all others to ret[1], and both are at
        /// least "[]".
        /// </summary>
        [DirectMethod]
        public string[] getWholeTableJson(string jsonStr)
        {
            Dictionary<string, string>[] mapArray = JSON.Deserialize<Dictionary<string, string>[]>(jsonStr);

            if (mapArray == null)
            {
                return null;
            }
            Dictionary<string, int> map = sortData(mapArray);

            String[] ret = new String[2];
            int size = map.Count;
            DataTable dt = new DataTable();
            StringBuilder builder1 = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();
            builder1.Append("[");
            builder2.Append("[");
            foreach (KeyValuePair<string, int> kvp in map)
            {
                string str = "{";
                dt = _bllWholeSetRatio.getWholeTableBomInfo(kvp.Key);
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    // A comma goes before every pair except the first, which is detected by str
                    // still being "{". The builder1 and builder2 checks below use "[" the same
                    // way.
                    if (str != "{") { str += ","; }
                    str += "\"";
                    str += dt.Columns[i].ColumnName;
                    str += "\":\"";
                    str += dt.Rows[0][i].ToString();
                    str += "\"";
                }
                str += ",\"planNum\":\"";
                str += kvp.Value.ToString();
                str += "\"}";

                if (dt.Rows[0]["MATERIAL_RESOURCE_DSCR"].ToString().Equals("自制"))
                {
                    if (builder1.ToString() != "[") { builder1.Append(","); }
                    builder1.Append(str);
                }
                else
                {
                    if (builder2.ToString() != "[") { builder2.Append(","); }
                    builder2.Append(str);
                }
            }
            builder1.Append("]");
            builder2.Append("]");
            ret[0] = builder1.ToString();
            ret[1] = builder2.ToString();
            return ret;
        }

        /// <summary>
        /// 将数据库查询结果转化成json格式数据
        /// </summary>
        /// <param name="dt">要转化的表</param>
        /// <param name="builder">目标字符</param>
        /// <returns></returns>
        private StringBuilder parseJson(DataTable dt, StringBuilder builder)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                builder.Append("{");
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    builder.Append("\"");
                    builder.Append(dt.Columns[j].ColumnName);
                    builder.Append("\":\"");
                    builder.Append(HttpUtility.JavaScriptStringEncode(dt.Rows[i][j].ToString()));
                    builder.Append("\"" + ",");
                }
                builder.Remove(builder.Length - 1, 1);
                builder.Append("},");
            }
            return builder;
        }

        /// <summary>
        /// 将物料id--值格式的数组转化成map，将相同物料id的值相加
        /// </summary>
        /// <param name="mapArray">要转化的数组</param>
        /// <returns></returns>
        private Dictionary<string, int> sortData(Dictionary<string, string>[] mapArray)
        {
            // Each entry needs materialId and planNum keys, and planNum must parse as an int, so
            // "2.5" throws. For [{A,2},{B,1},{A,3}] the result is {A:5, B:1}.
            Dictionary<string, int> map = new Dictionary<string, int>();
            int size = mapArray.Length;
            for (int i = 0; i < size; i++)
            {
                string tempKey = mapArray[i]["materialId"];
                int tempValue = int.Parse(mapArray[i]["planNum"]);
                if (map.ContainsKey(tempKey))
                {
                    map[tempKey] = map[tempKey] + tempValue;
                }
                else
                {
                    map.Add(tempKey, tempValue);
                }
            }
            return map;
        }

        /// <summary>
        /// 保存生产计划
        /// </summary>
        /// <param name="jsonStr"></param>
        [DirectMethod]
        public void insertPlan(string jsonStr)
        {
            // Rows use the keys MATERIAL_ID and planNum and are not merged, so the same material
            // twice gives two plans. Material details come from GetMaterial, every plan shares
            // planStart, planEnd and productHouose, and typeid, pgtypeid and xs_code are fixed.
            // Plans are saved one at a time, and nothing here undoes rows saved before a failing
            // one.
            bllPplan pplanService = new bllPplan();
            bllMaterial matService = new bllMaterial();
            ALSAREL.Core.Bussiness.WMS.bllInventory _bllInventory = new ALSAREL.Core.Bussiness.WMS.bllInventory();
            BOM_MATERIAL model = new BOM_MATERIAL();
            Dictionary<string, string>[] mapArray = JSON.Deserialize<Dictionary<string, string>[]>(jsonStr);
            int size = mapArray.Length;
            for (int i = 0; i < size; i++)
            {
                model = matService.GetMaterial(mapArray[i]["MATERIAL_ID"].ToString());
                WIS_pplan temp = new WIS_pplan();
                temp.xs_code = @"\";
                temp.typeid = 1;
                temp.pgtypeid = 0;

                temp.jh_material_id = model.MATERIAL_ID;
                temp.jh_material_name = model.MATERIAL_NAME;
                temp.jh_material_sort = model.MATERIAL_SORT_DSCR;
                temp.jh_material_unit = model.UNIT;
                temp.jh_material_type = model.MATERIAL_TYPE;
                temp.jh_MATERIAL_DSCR = model.MATERIAL_DSCR;
                temp.jh_material_SPEC_DSCR = model.SPEC_DSCR;
                temp.pplan_num = int.Parse(mapArray[i]["planNum"]);
                temp.pp_begin = Convert.ToDateTime(planStart.Value);
                temp.pp_complete = Convert.ToDateTime(planEnd.Value);
                PageBase.LoginUserInfo user = new PageBase.LoginUserInfo();
                temp.pp_create_username = user.UserName;
                temp.pp_create_userid = user.UserID;
                temp.pp_create_time = DateTime.Now;

                temp.org_id = productHouose.Value.ToString();

                pplanService.saveNewPplan(temp);
            }
        }

        /// <summary>
        /// A normal event handler, not a direct event, because it writes a binary .xls into the
        /// response. It writes a six-column header row and then one row per JSON element, with
        /// planNum written as text. The file name is 采购信息_ plus yyyy-MM-dd, URL-encoded as UTF-8
        /// for the header.
        /// </summary>
        public void Excel(object sender, EventArgs e)
        {
            Dictionary<string, string>[] mapArray = JSON.Deserialize<Dictionary<string, string>[]>(jsonStrTmp2.Text);
            String strFileName = "采购信息";

            //创建Excel文件的对象
            HSSFWorkbook book = new HSSFWorkbook();
            //添加一个sheet
            ISheet sheet1 = book.CreateSheet("采购计划表");
            //给sheet1添加第一行的头部标题
            IRow row1 = sheet1.CreateRow(0);
            ICell temp = row1.CreateCell(0);
            temp.SetCellValue("物料编码");
            temp = row1.CreateCell(1);
            temp.SetCellValue("物料名称");
            temp = row1.CreateCell(2);
            temp.SetCellValue("物料来源");
            temp = row1.CreateCell(3);
            temp.SetCellValue("物料类型");
            temp = row1.CreateCell(4);
            temp.SetCellValue("物料单位");
            temp = row1.CreateCell(5);
            temp.SetCellValue("采购数量");
            //将数据逐步写入sheet1各个行
            for (int i = 0; i < mapArray.Length; i++)
            {
                IRow rowtemp = sheet1.CreateRow(i + 1);

                temp = rowtemp.CreateCell(0);
                temp.SetCellValue(mapArray[i]["MATERIAL_ID"].ToString());
                temp = rowtemp.CreateCell(1);
                temp.SetCellValue(mapArray[i]["MATERIAL_NAME"].ToString());
                temp = rowtemp.CreateCell(2);
                temp.SetCellValue(mapArray[i]["MATERIAL_RESOURCE_DSCR"].ToString());
                temp = rowtemp.CreateCell(3);
                temp.SetCellValue(mapArray[i]["MATERIAL_TYPE_DSCR"].ToString());
                temp = rowtemp.CreateCell(4);
                temp.SetCellValue(mapArray[i]["UNIT"].ToString());
                temp = rowtemp.CreateCell(5);
                temp.SetCellValue(mapArray[i]["planNum"].ToString());
            }
            //写入到客户端 
            MemoryStream ms = new MemoryStream();
            // The workbook is written to memory first so ToArray yields the complete file.
            book.Write(ms);
            //此处只设置了网页的头部，指定文件的大小 
            Response.AddHeader("Content-Disposition", String.Format("attachment; filename={0}.xls", HttpUtility.UrlEncode(strFileName + "_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
            Response.BinaryWrite(ms.ToArray());
            Response.End();
            book = null;
            ms.Close();
            ms.Dispose();
        }


        /// <summary>
        /// 查询生产科室列表
        /// </summary>
        [DirectMethod]
        public void bindPHouose()
        {
            // GetScDep's table is bound to the combo box store. The insertPlan above reads its
            // selected value as org_id.
            DataTable dt = _bllPplan.GetScDep();
            productHouose.GetStore().DataSource = dt;
            productHouose.GetStore().DataBind();
        }

        #endregion
    }
}
