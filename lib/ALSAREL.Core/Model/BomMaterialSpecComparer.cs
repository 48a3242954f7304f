/*
 * Equality comparer that matches BOM_MATERIAL items only by SPEC_DSCR, so Distinct keeps one item
 * per specification.
 */
using System.Collections.Generic;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 规格相同的物料视为一项（规格筛选菜单去重）
    /// </summary>
    public class BomMaterialSpecComparer : IEqualityComparer<BOM_MATERIAL>
    {
        public bool Equals(BOM_MATERIAL x, BOM_MATERIAL y)
        {
            return x.SPEC_DSCR == y.SPEC_DSCR;
        }

        public int GetHashCode(BOM_MATERIAL obj)
        {
            // A null spec hashes like an empty string, which fits Equals treating two nulls as
            // equal.
            return (obj.SPEC_DSCR ?? "").GetHashCode();
        }
    }
}
