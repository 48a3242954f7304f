/*
 * Maintains units of measure in WELVALIA_UNIT. The enable column holds 0 for enabled and 1 for
 * disabled, so Delete only toggles that flag and GetUnit lists only enabled units. Paging pairs
 * GetRecordCount with GetListByPage, passing the same where text to both.
 */
using System.Collections.Generic;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WELVALIA
{
    /// <summary>
    /// 计量单位（WELVALIA_UNIT）
    /// </summary>
    public class bllWELVALIA_UNIT
    {
        /// <summary>
        /// 启用的计量单位
        /// </summary>
        public List<WELVALIA_UNIT> GetUnit()
        {
            // enable=0 keeps only enabled units, sorted by SEQ_NO and then by name.
            return DbHelper.ToList<WELVALIA_UNIT>(DbHelper.Query("select * from WELVALIA_UNIT where enable=0 order by SEQ_NO, UNIT_NAME"));
        }

        /// <summary>
        /// 单位名称是否已存在
        /// </summary>
        public bool Exists(string unitName)
        {
            // The one argument is compared with both UNIT_NAME and UNIT_ID, so a name equal to an
            // existing id also counts as existing.
            return System.Convert.ToInt32(DbHelper.Scalar("select count(*) from WELVALIA_UNIT where UNIT_NAME=@NAME or UNIT_ID=@NAME", new { NAME = unitName })) > 0;
        }

        public bool Add(WELVALIA_UNIT m)
        {
            return DbHelper.Insert("WELVALIA_UNIT", m) > 0;
        }

        public bool Update(WELVALIA_UNIT m)
        {
            // Parameters are bound from the model's properties by name; SEQ_NO and enable are left
            // unchanged.
            return DbHelper.Execute("update WELVALIA_UNIT set UNIT_NAME=@UNIT_NAME, UNIT_DSCR=@UNIT_DSCR, UNIT_TYPE=@UNIT_TYPE where UNIT_ID=@UNIT_ID", m) > 0;
        }

        /// <summary>
        /// 启用（0）或停用（1）计量单位
        /// </summary>
        public bool Delete(string unitId, int enable)
        {
            // Rows are never removed here; enable takes the given value.
            return DbHelper.Execute("update WELVALIA_UNIT set enable=@ENABLE where UNIT_ID=@ID", new { ENABLE = enable, ID = unitId }) > 0;
        }

        public int GetRecordCount(string where)
        {
            // where is SQL text without the keyword, which is added here; null or empty counts all
            // rows.
            return System.Convert.ToInt32(DbHelper.Scalar("select count(*) from WELVALIA_UNIT" + (string.IsNullOrEmpty(where) ? "" : " where " + where)));
        }

        /// <summary>
        /// 第 startIndex 到 endIndex 条（从 1 起，含两端）；orderBy 为“列名 asc|desc”，只接受本表的列
        /// </summary>
        public List<WELVALIA_UNIT> GetListByPage(string where, string orderBy, int startIndex, int endIndex)
        {
            string[] order = (orderBy ?? "").Split(' ');
            // A column is accepted only if it matches a WELVALIA_UNIT property name ignoring case,
            // else SEQ_NO; "unit_name desc" becomes "UNIT_NAME desc", and "foo" falls back to
            // SEQ_NO.
            string column = typeof(WELVALIA_UNIT).GetProperties().Select(p => p.Name).FirstOrDefault(n => n.ToUpper() == order[0].ToUpper()) ?? "SEQ_NO";
            // Only a second word of "desc", in any case, gives descending; a missing or other word
            // gives asc.
            string direction = order.Length > 1 && order[1].ToLower() == "desc" ? "desc" : "asc";
            // UNIT_ID breaks ties so rows do not move between pages. The inclusive 1-based range
            // becomes an offset and a count: startIndex 11 and endIndex 20 give SKIP 10 and TAKE
            // 10.
            return DbHelper.ToList<WELVALIA_UNIT>(DbHelper.Query("select * from WELVALIA_UNIT" + (string.IsNullOrEmpty(where) ? "" : " where " + where)
                + " order by " + column + " " + direction + ", UNIT_ID limit @SKIP, @TAKE", new { SKIP = startIndex - 1, TAKE = endIndex - startIndex + 1 }));
        }
    }
}
