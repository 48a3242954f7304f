/*
 * Builds a per-department summary of seals. For each department it counts seals of type 1 and type
 * 2, counts how many distinct seals of each type have a discharge record between dfStart and
 * dfEnd, and gives that share as a rate. Page_Load fills the department tree, sets hdnDepartment
 * to RootValue and binds the grid once, and later store reads call InitStore for the chosen
 * department. GetFilterTable supports the count by keeping one row per seal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class SealUpCount : Page
    {
        /// <summary>
        /// When hdnDepartment holds this value, every department is counted rather than a single
        /// one.
        /// </summary>
        private string RootValue = "100000";
        bllSealUp _bllSealUp = new bllSealUp();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                //初始化部门
                InitDepartment();
                this.hdnDepartment.Value = RootValue;
                InitStore(null, null);
            }
        }

        #region 初始化部门
        /// <summary>
        /// 初始化日期范围和部门树
        /// </summary>
        private void InitDepartment()
        {
            this.dfStart.Text = DateTime.Now.ToString();
            this.dfEnd.Text = DateTime.Now.ToString();
            bllDeviceClassification BLLDeviceClass = new bllDeviceClassification();
            BLLDeviceClass.InitDepartmentTree(this.tpnlInstitution.Root);
        }
        #endregion

        #region Store相关
        /// <summary>
        /// sender and e are never read, which lets Page_Load call this method with nulls.
        /// </summary>
        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
            string DeptID = this.hdnDepartment.Value.ToString();
            //获得部门列表
            bllDeviceClassification BLLDeviceClass = new bllDeviceClassification();
            List<WELVALIA_ORGANIZATION> lstDept = BLLDeviceClass.GetDepartment();
            List<SealCount> lstSealUp = new List<SealCount>();
            List<WELVALIA_ORGANIZATION> lstDeptList=null;
            // With RootValue, all departments from GetDepartment are used; otherwise only the one
            // with a matching ORGANIZATION_ID is used, and the grid is empty if none matches.
            if(DeptID==RootValue)
                lstDeptList=lstDept;
            else
                lstDeptList=lstDept.Where(x=>x.ORGANIZATION_ID==DeptID).ToList();
            foreach (var Item in lstDeptList)
            {
                DataTable dtSealCount = this._bllSealUp.GetSealUpTableCount(Item.ORGANIZATION_ID);//封条&阻燃阀数量统计
                DataRow[] drsFreeze = dtSealCount.Select("SEAL_TYPE=1");//封条数量
                DataRow[] drsAntifire = dtSealCount.Select("SEAL_TYPE=2");//阻燃阀数量
                // Keeps only discharges whose TIME falls between the text of the two date fields,
                // with both ends included.
                DataView dvDisCharge = new DataView(this._bllSealUp.GetDischargeTableCount(Item.ORGANIZATION_ID), "TIME>='" + this.dfStart.Text + "' AND TIME<='" + dfEnd.Text + "'", "", DataViewRowState.CurrentRows);
                // Deduplicating by SEAL_ID means a seal with several discharges in range is
                // counted once.
                DataTable dtSealDisChargeCount = GetFilterTable(dvDisCharge.ToTable(),"SEAL_ID");
                //有放电记录的封条数量
                DataRow[] drsFreezeDIS = dtSealDisChargeCount.Select("TIME>='" + this.dfStart.Text + "' AND TIME<='" + dfEnd.Text + "' AND SEAL_TYPE=1");
                DataRow[] drsAntifireDIS = dtSealDisChargeCount.Select("TIME>='" + this.dfStart.Text + "' AND TIME<='" + dfEnd.Text + "' AND SEAL_TYPE=2");
                decimal rate = 0;
                // The rate stays 0 when no seal has discharged; otherwise it is discharged seals
                // divided by all seals, rounded to three places, so 2 of 3 gives 0.667.
                if(drsFreezeDIS.Count()>0)
                    rate=Math.Round(decimal.Parse(drsFreezeDIS.Count().ToString()) / drsFreeze.Count(),3);
                // Each department yields two rows, type "1" followed by type "2".
                lstSealUp.Add(new SealCount
                {
                    DEPT_NAME = Item.ORGANIZATION_NAME,
                    SEAL_TYPE = "1",
                    SEAL_NUM = drsFreeze.Count(),
                    DISCHARGE_NUM = drsFreezeDIS.Count(),
                    Rate = rate
                });
                decimal rate2 = 0;
                if (drsAntifireDIS.Count() > 0)
                    rate2 = Math.Round(decimal.Parse(drsAntifireDIS.Count().ToString()) / drsAntifire.Count(), 3);
                lstSealUp.Add(new SealCount
                {
                    DEPT_NAME = Item.ORGANIZATION_NAME,
                    SEAL_TYPE = "2",
                    SEAL_NUM = drsAntifire.Count(),
                    DISCHARGE_NUM = drsAntifireDIS.Count(),
                    Rate = rate2
                });
            }
            Store Store = this.gpnl.GetStore();
            Store.DataSource = lstSealUp;
            Store.DataBind();

        }
        #endregion

        /// <summary>
        /// Holds one grid row: department name, seal type, total seals, seals with a discharge in
        /// range, and their ratio.
        /// </summary>
        public class SealCount
        {
            public string DEPT_NAME { get; set; }
            public string SEAL_TYPE { get; set; }
            public decimal SEAL_NUM { get; set; }
            public decimal DISCHARGE_NUM { get; set; }
            public decimal Rate { get; set; }
        }
        #region 相同表格内容列内的合并
        /// <summary>
        /// 返回相同表格内容列内的合并
        /// </summary>
        /// <param name="dt">需要重复的数据集</param>
        /// <param name="FilterID">需要过滤的列必须包含重复数据</param>
        /// <returns>重复后的表格</returns>
        public DataTable GetFilterTable(DataTable dt, string FilterID)
        {
            // Sorting by FilterID puts equal values next to each other, so comparing with the
            // previous value is enough to keep the first row of each group; for example, B, A, A
            // sorts to A, A, B and yields rows A and B.
            DataRow[] rows = dt.Copy().Select("", FilterID);//复制表格数据过滤并排序

            object lastValue = null;

            // Clone copies the columns but no rows, giving an empty table with the same schema to
            // collect the kept rows.
            DataTable tbl = dt.Clone();

            for (int i = 0; i < rows.Length; i++)
            {
                // Values are compared as strings, and lastValue is null only before the first row.
                if (lastValue == null || !(lastValue.Equals((rows[i][FilterID].ToString()))))
                {
                    tbl.ImportRow(rows[i]);
                    lastValue = rows[i][FilterID].ToString();
                }
                else
                {
                    rows[i].Delete();//不需要的行删除
                }
            }
            return tbl;
        }
        #endregion
    
    }
}
