/*
 * Reads the attributes attached to one classification from BOM_SORT_ATTRI and returns them as
 * typed model objects in their configured sequence.
 */
using System.Collections.Generic;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 分类属性业务类（BOM_SORT_ATTRI）
    /// </summary>
    public partial class bllSortAttri
    {
        /// <summary>
        /// 分类的属性，按 SEQ_NO
        /// </summary>
        public List<BOM_SORT_ATTRI> GetListBySortID(string sortId)
        {
            // The classification id is bound as a parameter, and rows come back ordered by SEQ_NO
            // so attributes keep the sequence set for that classification.
            return DbHelper.ToList<BOM_SORT_ATTRI>(DbHelper.Query("select * from BOM_SORT_ATTRI where SORT_ID=@ID order by SEQ_NO", new { ID = sortId }));
        }
    }
}
