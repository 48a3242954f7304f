/*
 * Reads the whole process catalog as a raw DataTable of id, name and description, ordered by
 * process id, for production reporting.
 */
using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 工序业务类：生产报工用到的工序目录
    /// </summary>
    public partial class bllMaterialProcess
    {
        public DataTable GetProcessList()
        {
            return DbHelper.Query("select PROCESS_ID, PROCESS_NAME, PROCESS_DSCR from BOM_PROCESS order by PROCESS_ID");
        }
    }
}
