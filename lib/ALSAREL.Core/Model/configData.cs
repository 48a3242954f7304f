/*
 * Lists every setting the parameter page can edit, with its appSettings key, display name, kind
 * and whether it is shown. GetConfigData builds the list from literals on each call. Callers may
 * therefore fill in value or change items without affecting anyone else's copy. Values are not
 * read here; value starts as null on every item and must be filled by the caller.
 */
using System.Collections.Generic;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 系统参数页（Para）可维护的配置项；值保存在 App_Code/Config.xml 的 appSettings 中
    /// </summary>
    public class configData
    {
        /// <summary>
        /// 配置项
        /// </summary>
        public class DataItem
        {
            /// <summary>
            /// 配置键（appSettings 的 key）
            /// </summary>
            public string id { get; set; }

            /// <summary>
            /// 名称
            /// </summary>
            public string name { get; set; }

            /// <summary>
            /// 类型（0 流程编号，1 系统参数）
            /// </summary>
            public string type { get; set; }

            /// <summary>
            /// 是否在参数页显示
            /// </summary>
            public bool visible { get; set; }

            /// <summary>
            /// 当前值
            /// </summary>
            public string value { get; set; }
        }

        /// <summary>
        /// 全部配置项（每次调用返回新的列表）
        /// </summary>
        public static List<DataItem> GetConfigData()
        {
            // There are twelve items. Seven are system parameters of type "1", two of which,
            // RegistrationCode and AdminPassword, are hidden from the page. Five are
            // process-number items of type "0", whose value is a process GUID as ProcessEntity
            // describes. Putting a new setting on the page means adding an entry here under its
            // key.
            return new List<DataItem>
            {
                new DataItem { id = "MainLogo", name = "主页标志图片", type = "1", visible = true },
                new DataItem { id = "DefaultLang", name = "默认语言", type = "1", visible = true },
                new DataItem { id = "VirtualDMSFileRoot", name = "文件存放目录（站点内）", type = "1", visible = true },
                new DataItem { id = "DMSFileRoot", name = "文件存放目录（磁盘）", type = "1", visible = true },
                new DataItem { id = "WebServiceUrlWms", name = "仓储接口地址", type = "1", visible = true },
                new DataItem { id = "RegistrationCode", name = "注册码", type = "1", visible = false },
                new DataItem { id = "AdminPassword", name = "管理员密码", type = "1", visible = false },
                new DataItem { id = "ProcureProcessId", name = "采购审批流程", type = "0", visible = true },
                new DataItem { id = "BillConfirmProcessId", name = "物料清单确认流程", type = "0", visible = true },
                new DataItem { id = "ManufactrueProcessId", name = "生产流程", type = "0", visible = true },
                new DataItem { id = "DeliveryProcessId", name = "发货流程", type = "0", visible = true },
                new DataItem { id = "PTMMaterialProcessId", name = "售后物料流程", type = "0", visible = true }
            };
        }
    }
}
