using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 生产计划 WIS_pplan（typeid：1 未下达 2 已下达 3 已完成 4 已作废 6 已停用；pgtypeid：0 未派工 1 已派工）
    /// </summary>
    public class WIS_pplan
    {
        /// <summary>
        /// 计划ID（自增）
        /// </summary>
        public int pplan_id { get; set; }

        public int typeid { get; set; }

        public int pgtypeid { get; set; }

        /// <summary>
        /// 计划号
        /// </summary>
        public string pplan_code { get; set; }

        /// <summary>
        /// 计划数量
        /// </summary>
        public int pplan_num { get; set; }

        /// <summary>
        /// 物料编号
        /// </summary>
        public string jh_material_id { get; set; }

        public string jh_material_name { get; set; }

        public string jh_material_sort { get; set; }

        public string jh_material_unit { get; set; }

        /// <summary>
        /// 物料类型：3 成品 2 半成品 1 原材料
        /// </summary>
        public string jh_material_type { get; set; }

        /// <summary>
        /// 销售订单号
        /// </summary>
        public string xs_code { get; set; }

        public string jh_MATERIAL_DSCR { get; set; }

        public string jh_material_SPEC_DSCR { get; set; }

        /// <summary>
        /// 计划开始
        /// </summary>
        public DateTime pp_begin { get; set; }

        /// <summary>
        /// 计划完成
        /// </summary>
        public DateTime pp_complete { get; set; }

        /// <summary>
        /// 当前库存
        /// </summary>
        public int INVENTORY_NUM { get; set; }

        public string pp_create_username { get; set; }

        public string pp_create_userid { get; set; }

        public DateTime pp_create_time { get; set; }

        public string pp_update_username { get; set; }

        public string pp_update_userid { get; set; }

        public DateTime pp_update_time { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string notes { get; set; }

        /// <summary>
        /// 生产车间
        /// </summary>
        public string org_id { get; set; }
    }
}
