/*
 * Reads and writes process steps in WIS_processbill for one BOM version. All reads go through
 * GetProcess with a fixed column list. Inserts go through AddProcessBillnew, and both insert and
 * update first call StandHour, which fills standhour in seconds from hour and hourunit when the
 * caller left it at 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 工艺路线工序业务类（WIS_processbill）。标准工时 standhour 以秒计，由单位工时和工时单位（小时、分钟、秒）算出。
    /// </summary>
    public class bllProcessBill
    {
        /// <summary>
        /// A model column missing from this list is never filled by the reads below.
        /// </summary>
        private const string Columns = "probill_id, bomver_id, material_id, process_id, process_code, process_name, process_dscr, dept_id, dept_name, hour, hourunit, standhour, ischeck, isprepare";

        /// <summary>
        /// 某版本的工序，按工序号
        /// </summary>
        public DataTable GetProcess(int bomverid)
        {
            // process_code+0 makes MySQL compare the codes as numbers, so "10" sorts after "9"
            // instead of after "1"; probill_id breaks ties.
            return DbHelper.Query("select " + Columns + " from WIS_processbill where bomver_id=@bomverid order by process_code+0, probill_id", new { bomverid });
        }

        public DataTable GetProcessComplete(int bomverId)
        {
            return GetProcess(bomverId);
        }

        public List<WIS_processbill> GetProcessBillByProverID(int bomverId)
        {
            return DbHelper.ToList<WIS_processbill>(GetProcess(bomverId));
        }

        /// <summary>
        /// 版本已有的工序（调用方传入的是版本ID）
        /// </summary>
        public DataTable GetProcessbymaterialid(string id)
        {
            // int.Parse throws on a non-numeric id.
            return GetProcess(int.Parse(id));
        }

        public void DeleteCost(WIS_processbill m)
        {
            // Only probill_id is taken from the model.
            DeleteProcessBill(m.probill_id.ToString());
        }

        public void DeleteProcessBill(string id)
        {
            DbHelper.Execute("delete from WIS_processbill where probill_id=@id", new { id });
        }

        /// <summary>
        /// 修改工序（按 probill_id）
        /// </summary>
        public void UpdateCost(WIS_processbill m)
        {
            StandHour(m);
            DbHelper.Execute("update WIS_processbill set process_code=@process_code, process_name=@process_name, process_dscr=@process_dscr, dept_id=@dept_id, dept_name=@dept_name, "
                + "hour=@hour, hourunit=@hourunit, standhour=@standhour, ischeck=@ischeck, isprepare=@isprepare where probill_id=@probill_id", m);
        }

        /// <summary>
        /// standhour is filled only when it is 0 and hour parses. For example, hour "1.5" gives 90
        /// with unit 分钟 and 5400 with 小时, and any other unit gives 0. A nonzero standhour passed in
        /// is kept even if hour changed.
        /// </summary>
        private static void StandHour(WIS_processbill m)
        {
            double hour;
            if (m.standhour == 0 && double.TryParse(m.hour, out hour))
                m.standhour = m.hourunit == "小时" ? hour * 3600 : m.hourunit == "分钟" ? hour * 60 : m.hourunit == "秒" ? hour : 0;
        }

        public bool AddProcessBillnew(WIS_processbill m)
        {
            StandHour(m);
            // The ID is reset so a model copied from an existing row does not carry its probill_id
            // into the insert.
            m.probill_id = 0;
            return DbHelper.Insert("WIS_processbill", m) > 0;
        }

        /// <summary>
        /// 新增工序，返回提示
        /// </summary>
        public string SaveProcessBill(WIS_processbill m)
        {
            return AddProcessBillnew(m) ? "保存成功" : "保存失败";
        }

        /// <summary>
        /// 导入工序到版本
        /// </summary>
        public bool SaveProcessBill(List<WIS_processbill> rows, string bomverId, string materialid)
        {
            // A null or empty list returns false without touching the database.
            if (rows == null || rows.Count == 0) return false;
            foreach (WIS_processbill row in rows)
            {
                // bomverId is parsed inside the loop. A bad value throws before the first insert,
                // while a later failure leaves the earlier rows saved.
                row.bomver_id = int.Parse(bomverId);
                row.material_id = materialid;
                AddProcessBillnew(row);
            }
            // Returns true once every row has been attempted; individual insert results are not
            // reflected.
            return true;
        }
    }
}
