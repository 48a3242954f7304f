/*
 * Passes every measuring-instrument classification call to one shared EamSort instance, which is
 * set up with the sort, parameter and value tables. bllInstrument uses the same static Sort for
 * saving values and filtering the ledger. The class therefore holds no state of its own beyond
 * that instance.
 */
using System.Data;
using ALSAREL.Core.Model;
using Ext.Net;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 计量器具分类业务类（EAM_MEASURE_SORT、EAM_MEASURE_PARA、EAM_MEASURE_PARA_VALUE）
    /// </summary>
    public partial class bllInstrumentClassification
    {
        /// <summary>
        /// Static and readonly: one instance serves all callers. It is given the sort, parameter
        /// and value table names in that order.
        /// </summary>
        internal static readonly EamSort Sort = new EamSort("EAM_MEASURE_SORT", "EAM_MEASURE_PARA", "EAM_MEASURE_PARA_VALUE");

        public NodeCollection InitInstrumentClassificationTree(NodeCollection root)
        {
            // Fills the given Ext.Net tree root through Sort, with null as the second argument.
            return Sort.InitTree(root, null);
        }

        /// <summary>
        /// 计量单位
        /// </summary>
        public object GetInstrumentParaUnit()
        {
            return EamSort.GetUnit();
        }

        /// <returns>-1 失败</returns>
        public int SaveInstrumentPara(EAM_MEASURE_PARA para, string flag, string userId)
        {
            return Sort.SavePara(para, flag, userId);
        }

        public DataTable GetInstrumentPara(string sortId)
        {
            return Sort.GetPara(sortId);
        }

        public DataTable GetInstrumentParaAndValue(string sortId, string pid)
        {
            return Sort.GetParaAndValue(sortId, pid);
        }

        /// <returns>-1 失败</returns>
        public int DeleteInstrumentClassification(string sortId)
        {
            // Also hands EAM_MEASURE, the instrument table, to Sort.Delete.
            return Sort.Delete(sortId, "EAM_MEASURE");
        }

        public bool InsertClassification(EAM_MEASURE_SORT sort, string userId)
        {
            return Sort.Insert(sort, userId);
        }

        public bool CheckDeviceClassification(EAM_MEASURE_SORT sort)
        {
            return Sort.Check(sort.SORT_ID, sort.MODIFY_DATE);
        }

        public bool UpdateClassification(EAM_MEASURE_SORT sort, string userId)
        {
            return Sort.Update(sort, userId);
        }
    }
}
