/*
 * Maintains inspection analyses (QMS_ANALYSIS), analysis items (QMS_ITEM) and the many-to-many
 * links between them in QMS_ANALYSIS_ITEM. Every table is keyed by P_ID, and each link holds one
 * analysis P_ID and one item P_ID. Deleting an analysis or an item removes only its own row. Its
 * links are removed separately through DelRelationByAnalysisPId or DelRelationByItem.
 */
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.QMS
{
    /// <summary>
    /// 检验方案（分析）与分析项；方案与分析项的关系 QMS_ANALYSIS_ITEM 按双方 P_ID 关联
    /// </summary>
    public class bllAnalysis
    {
        #region 分析

        public object GetAllAnalysis()
        {
            // Declared as object; the value returned is the DataTable from Query.
            return DbHelper.Query("select P_ID, ANALYSIS_ID, ANALYSIS_NAME, ANALYSIS_TYPE, REMARK, CREATE_USER from QMS_ANALYSIS order by ANALYSIS_ID");
        }

        public QMS_ANALYSIS GetAnalysisByAnalysisPId(string pId)
        {
            // Maps the row found by P_ID to the model through First.
            return DbHelper.First<QMS_ANALYSIS>(DbHelper.Query("select * from QMS_ANALYSIS where P_ID=@ID", new { ID = pId }));
        }

        public int AddAnalysis(QMS_ANALYSIS model)
        {
            return DbHelper.Insert("QMS_ANALYSIS", model);
        }

        public int UpdateAnalysis(QMS_ANALYSIS model)
        {
            return DbHelper.Update("QMS_ANALYSIS", model, "P_ID");
        }

        public void DelAnalysisByAnalysisPId(string analysisPId)
        {
            DbHelper.Execute("delete from QMS_ANALYSIS where P_ID=@ID", new { ID = analysisPId });
        }

        #endregion

        #region 分析项

        public object GetAllAnalysisItem()
        {
            return DbHelper.Query("select P_ID, ITEM_ID, ITEM_NAME, TYPE, UNIT, REMARK, CREATE_USER, CREATE_DATE from QMS_ITEM order by ITEM_ID");
        }

        public QMS_ITEM GetAnalysisItemByItemPId(string pId)
        {
            return DbHelper.First<QMS_ITEM>(DbHelper.Query("select * from QMS_ITEM where P_ID=@ID", new { ID = pId }));
        }

        public int AddAnalysisItem(QMS_ITEM model)
        {
            return DbHelper.Insert("QMS_ITEM", model);
        }

        public int UpdateAnalysisItem(QMS_ITEM model)
        {
            return DbHelper.Update("QMS_ITEM", model, "P_ID");
        }

        public void DelAnalysisItemByPId(string itemPId)
        {
            DbHelper.Execute("delete from QMS_ITEM where P_ID=@ID", new { ID = itemPId });
        }

        #endregion

        #region 分析与分析项的关系

        /// <summary>
        /// 分析（按分析 P_ID）的分析项；P_ID 为分析项的 P_ID
        /// </summary>
        public DataTable GetAnalysisItemByAnalysisId(string analysisPId)
        {
            // The returned P_ID is the item's P_ID, not the link row's, so it can be passed
            // straight to DeleteRelation or GetAnalysisItemByItemPId.
            return DbHelper.Query("select i.P_ID, i.ITEM_ID, i.ITEM_NAME, i.TYPE, i.UNIT, i.REMARK from QMS_ANALYSIS_ITEM r join QMS_ITEM i on i.P_ID=r.ITEM_P_ID"
                + " where r.ANALYSIS_P_ID=@ID order by i.ITEM_ID", new { ID = analysisPId });
        }

        public DataTable IsExistRelation(string analysisPId, string itemPId)
        {
            // An empty table means the pair is not linked yet. AddRelationBetweenAnalysisAndItem
            // inserts without this check, so calling it twice for one pair stores two link rows.
            return DbHelper.Query("select P_ID from QMS_ANALYSIS_ITEM where ANALYSIS_P_ID=@A and ITEM_P_ID=@I", new { A = analysisPId, I = itemPId });
        }

        public void AddRelationBetweenAnalysisAndItem(string relationPId, string analysisPId, string itemPId)
        {
            // relationPId is supplied by the caller as the new link's key.
            DbHelper.Execute("insert into QMS_ANALYSIS_ITEM (P_ID, ANALYSIS_P_ID, ITEM_P_ID) values (@P, @A, @I)", new { P = relationPId, A = analysisPId, I = itemPId });
        }

        public void DeleteRelation(string analysisPId, string itemPId)
        {
            // Removes every link row for the pair, duplicates included.
            DbHelper.Execute("delete from QMS_ANALYSIS_ITEM where ANALYSIS_P_ID=@A and ITEM_P_ID=@I", new { A = analysisPId, I = itemPId });
        }

        public void DelRelationByAnalysisPId(string analysisPId)
        {
            DbHelper.Execute("delete from QMS_ANALYSIS_ITEM where ANALYSIS_P_ID=@ID", new { ID = analysisPId });
        }

        public void DelRelationByItem(string itemPId)
        {
            DbHelper.Execute("delete from QMS_ANALYSIS_ITEM where ITEM_P_ID=@ID", new { ID = itemPId });
        }

        #endregion
    }
}
