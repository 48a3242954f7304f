/*
 * Work-order row gathering the plan, batch, BOM and process versions, the process step, standard
 * hours, the assigned device and people, inspection links and rework sources. WIS_bg, WIS_check,
 * WIS_ll and WIS_ngdate all refer back to it by pg_id or pg_code.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 工单（派工单）WIS_pg
    /// </summary>
    public class WIS_pg
    {
        /// <summary>
        /// pg_id is the int key that the other WIS rows use, and pg_code is its text code.
        /// </summary>
        public int pg_id { get; set; }

        public string pg_code { get; set; }

        public string batch_code { get; set; }

        /// <summary>
        /// pplan_id and pplan_num1 are nullable here, though several other WIS models hold pplan_id
        /// as a non-nullable int, so copying needs a default for null.
        /// </summary>
        public int? pplan_id { get; set; }

        public string pplan_code { get; set; }

        public int? pplan_num1 { get; set; }

        public string jh_material_id { get; set; }

        public string jh_material_name { get; set; }

        public string bomver_id { get; set; }

        public string version { get; set; }

        public string pg_material_id { get; set; }

        public string pg_material_name { get; set; }

        public int? probill_id { get; set; }

        public string process_code { get; set; }

        public string last_process_code { get; set; }

        public string process_name { get; set; }

        public string process_dscr { get; set; }

        public int pg_num { get; set; }

        /// <summary>
        /// hour and standhour are nullable doubles with their unit in hourunit, whereas
        /// WIS_proprocessbill stores hour as a string, so copying a value such as "1.5" needs a
        /// parse.
        /// </summary>
        public double? hour { get; set; }

        public double? standhour { get; set; }

        public string hourunit { get; set; }

        /// <summary>
        /// ischeck and isprepare are int flags mirroring the same fields in WIS_proprocessbill.
        /// </summary>
        public int ischeck { get; set; }

        public int isprepare { get; set; }

        public string dept_id { get; set; }

        public string dept_name { get; set; }

        public string bg_userid { get; set; }

        public string bg_user_num { get; set; }

        public string bg_username { get; set; }

        public string pg_device_id { get; set; }

        public string pg_device_no { get; set; }

        public string pg_device_name { get; set; }

        public string pg_user_id { get; set; }

        public string pg_user_num { get; set; }

        public string pg_username { get; set; }

        public DateTime pg_time { get; set; }

        /// <summary>
        /// pg_typeid and pgtype are two separate int codes, neither of which is defined here.
        /// </summary>
        public int pg_typeid { get; set; }

        public int pgtype { get; set; }

        /// <summary>
        /// check_id is nullable, so a work order without an inspection link holds null.
        /// </summary>
        public int? check_id { get; set; }

        public string check_code { get; set; }

        public string oldpg_code { get; set; }

        /// <summary>
        /// fix_level is nullable. fix_source_bg_code and fix_source_pg_code hold codes in the same
        /// form as WIS_bg.bg_code and pg_code.
        /// </summary>
        public int? fix_level { get; set; }

        public string fix_source_bg_code { get; set; }

        public string fix_source_pg_code { get; set; }
    }
}
