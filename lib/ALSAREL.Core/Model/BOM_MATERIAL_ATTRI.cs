/*
 * Holds one selectable option for a material name; ATTRI_TAG selects the dropdown it feeds and
 * SEQ_NO sets its position.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 按物料名称维护的选项（图号、标准、规格、材质、备注、单位）BOM_MATERIAL_ATTRI
    /// </summary>
    public partial class BOM_MATERIAL_ATTRI
    {
        public string ATTRI_ID { get; set; }

        public string MATERIAL_NAME { get; set; }

        public string ATTRI_NAME { get; set; }

        /// <summary>
        /// 选项类别：页面下拉框的 ID（FigureNumber、Standard、Spec1..Spec10、Texture1..Texture5、Remark、Unit）
        /// </summary>
        public string ATTRI_TAG { get; set; }

        public int? SEQ_NO { get; set; }
    }
}
