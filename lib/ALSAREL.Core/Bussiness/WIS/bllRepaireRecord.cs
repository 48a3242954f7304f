using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WIS
{
    /// <summary>
    /// 返修单业务类（WIS_repaireRecord）
    /// </summary>
    public class bllRepaireRecord
    {
        public int Add(WIS_repaireRecord m)
        {
            return DbHelper.Insert("WIS_repaireRecord", m);
        }
    }
}
