/*
 * Equality comparer that treats two bill rows as one when both PARENT_ID and MATERIAL_ID match,
 * for Distinct or hash-based collections.
 */
using System.Collections.Generic;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 同一上级下的同一物料视为一行（物料结构树去重）
    /// </summary>
    public class BomMaterialBillComparer : IEqualityComparer<BomMaterialBill>
    {
        public bool Equals(BomMaterialBill x, BomMaterialBill y)
        {
            return x.PARENT_ID == y.PARENT_ID && x.MATERIAL_ID == y.MATERIAL_ID;
        }

        public int GetHashCode(BomMaterialBill obj)
        {
            // Nulls become empty strings, and the separator keeps parent "A" with material "BC"
            // apart from parent "AB" with material "C".
            return ((obj.PARENT_ID ?? "") + "|" + (obj.MATERIAL_ID ?? "")).GetHashCode();
        }
    }
}
