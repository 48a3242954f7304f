/*
 * Looks up selectable attribute values. A value row with a null or empty SORT_ID is shared by
 * every classification, and a row with a SORT_ID applies only to that classification. One method
 * serves a single attribute; the other returns the values of every attribute defined for a
 * classification.
 */
using System.Collections.Generic;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 属性值业务类（BOM_SORT_ATTRI_VALUE；SORT_ID 为空的值适用于所有分类）
    /// </summary>
    public partial class bllSortAttriValue
    {
        /// <summary>
        /// 属性在该分类下可选的值
        /// </summary>
        public List<BOM_SORT_ATTRI_VALUE> GetListByAttriID(string attriId, string sortId)
        {
            // ifnull(SORT_ID,'')='' treats null and empty alike as "all classifications". A null
            // sortId is bound as "", so only the shared values come back. Ties in SEQ_NO are
            // ordered by VALUE_NAME.
            return DbHelper.ToList<BOM_SORT_ATTRI_VALUE>(DbHelper.Query("select * from BOM_SORT_ATTRI_VALUE where ATTRI_ID=@ATTRI "
                + "and (ifnull(SORT_ID,'')='' or SORT_ID=@SORT) order by SEQ_NO, VALUE_NAME", new { ATTRI = attriId, SORT = sortId ?? "" }));
        }

        /// <summary>
        /// 该分类各属性可选的全部值
        /// </summary>
        public List<BOM_SORT_ATTRI_VALUE> GetListAllAttriValue(string sortId)
        {
            // The join to BOM_SORT_ATTRI keeps only values of attributes defined for this
            // classification. Ordering by a.SEQ_NO then v.SEQ_NO groups each attribute's values
            // together, in attribute order.
            return DbHelper.ToList<BOM_SORT_ATTRI_VALUE>(DbHelper.Query("select v.* from BOM_SORT_ATTRI_VALUE v join BOM_SORT_ATTRI a on a.ATTRI_ID=v.ATTRI_ID and a.SORT_ID=@SORT "
                + "where ifnull(v.SORT_ID,'')='' or v.SORT_ID=@SORT order by a.SEQ_NO, v.SEQ_NO", new { SORT = sortId }));
        }
    }
}
