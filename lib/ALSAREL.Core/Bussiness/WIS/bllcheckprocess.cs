/*
 * Lists, deletes and saves the inspection parameters attached to a process bill (probill_id) in
 * WIS_checkprocess, ordered by typecode.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WIS
{
    /// <summary>
    /// 工序检验参数业务类（WIS_checkprocess）
    /// </summary>
    public class bllcheckprocess
    {
        public DataTable FindByProbill_id(string probill_id)
        {
            return DbHelper.Query("select ckp_id, probill_id, typecode, typename, unit, stdvalue, big, small, note from WIS_checkprocess where probill_id=@probill_id order by typecode", new { probill_id });
        }

        public void Delete(string ckp_id)
        {
            DbHelper.Execute("delete from WIS_checkprocess where ckp_id=@ckp_id", new { ckp_id });
        }

        /// <summary>
        /// 按 ckp_id 新增或修改（修改时未给出的值保持不变）
        /// </summary>
        public void Save(WIS_checkprocess m)
        {
            // Upsert. When the insert hits a duplicate key, every column except probill_id keeps
            // its stored value if the matching property is null, while probill_id is always
            // overwritten, even with null. Example: saving an existing ckp_id with only probill_id
            // and note set changes just note.
            DbHelper.Execute("insert into WIS_checkprocess (ckp_id, probill_id, typecode, typename, unit, stdvalue, big, small, note) "
                + "values (@ckp_id, @probill_id, @typecode, @typename, @unit, @stdvalue, @big, @small, @note) on duplicate key update probill_id=@probill_id, "
                + "typecode=ifnull(@typecode,typecode), typename=ifnull(@typename,typename), unit=ifnull(@unit,unit), stdvalue=ifnull(@stdvalue,stdvalue), "
                + "big=ifnull(@big,big), small=ifnull(@small,small), note=ifnull(@note,note)", m);
        }
    }
}
