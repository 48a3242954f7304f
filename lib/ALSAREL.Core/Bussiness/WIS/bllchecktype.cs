/*
 * Reads, creates, updates and deletes inspection item types in WIS_checktype. EditCheckType
 * chooses between insert and update from the id value.
 */
using System;
using System.Collections.Generic;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WIS
{
    /// <summary>
    /// 检验项目类型业务类（WIS_checktype）
    /// </summary>
    public class bllchecktype
    {
        public List<WIS_checktype> GetAllCheckType()
        {
            return DbHelper.ToList<WIS_checktype>(DbHelper.Query("select * from WIS_checktype order by typecode"));
        }

        public WIS_checktype GetCheckTypeByID(string id)
        {
            return DbHelper.First<WIS_checktype>(DbHelper.Query("select * from WIS_checktype where checktype_id=@id", new { id }));
        }

        public WIS_checktype GetCheckTypeByName(string typename)
        {
            return DbHelper.First<WIS_checktype>(DbHelper.Query("select * from WIS_checktype where typename=@typename", new { typename }));
        }

        /// <summary>
        /// 保存：checktype_id 为 "null"（新建）时新增，否则修改
        /// </summary>
        public void EditCheckType(WIS_checktype m)
        {
            // The sentinel is the literal four-letter string "null", not a null reference; a real
            // null id falls through to the update branch.
            if (m.checktype_id == "null")
            {
                // The new GUID is written back onto the caller's object, so after saving the
                // caller holds the stored id.
                m.checktype_id = Guid.NewGuid().ToString();
                DbHelper.Insert("WIS_checktype", m);
            }
            else
                DbHelper.Update("WIS_checktype", m, "checktype_id");
        }

        public void DeleteCheckTypeByID(string id)
        {
            DbHelper.Execute("delete from WIS_checktype where checktype_id=@id", new { id });
        }
    }
}
