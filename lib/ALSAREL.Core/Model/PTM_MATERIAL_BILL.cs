using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 售后备件物料 PTM_MATERIAL_BILL（REMARK2 为交货日期）
    /// </summary>
    public class PTM_MATERIAL_BILL
    {
        public string P_ID { get; set; }
        public string TASK_ID { get; set; }
        public string MATERIAL_ID { get; set; }
        public string MATERIAL_NAME { get; set; }
        public string SPEC_DSCR { get; set; }
        public string TEXTURE_DSCR { get; set; }
        public int MATERIAL_NUM { get; set; }
        public decimal MATERIAL_PRICE { get; set; }
        public string INVENTORY_STATUS { get; set; }
        public double PURCHASE_NUM { get; set; }
        public int BILL_CONFIRM_FLAG { get; set; }
        public string REMARK { get; set; }
        public string REMARK2 { get; set; }
        public string CREATE_USER { get; set; }
        public DateTime CREATE_DATE { get; set; }
        public string MODIFY_USER { get; set; }
        public DateTime MODIFY_DATE { get; set; }
    }
}
