/*
 * Equality comparer that matches BOM_MATERIAL items only by TEXTURE_DSCR, so Distinct keeps one
 * item per texture.
 */
using System.Collections.Generic;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 材质相同的物料视为一项（材质筛选菜单去重）
    /// </summary>
    public class BomMaterialTextureComparer : IEqualityComparer<BOM_MATERIAL>
    {
        public bool Equals(BOM_MATERIAL x, BOM_MATERIAL y)
        {
            return x.TEXTURE_DSCR == y.TEXTURE_DSCR;
        }

        public int GetHashCode(BOM_MATERIAL obj)
        {
            // A null texture hashes like an empty string, which fits Equals treating two nulls as
            // equal.
            return (obj.TEXTURE_DSCR ?? "").GetHashCode();
        }
    }
}
