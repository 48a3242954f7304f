using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 工艺路线的工步 WIS_processbill
    /// </summary>
    public partial class WIS_processbill
    {
    }
}
