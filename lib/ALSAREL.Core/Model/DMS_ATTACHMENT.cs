using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 附件 DMS_ATTACHMENT（任意对象的附件；文件存放在 ~/VirtualDMSFileRoot/FILE_PATH/FILE_ID+扩展名）
    /// </summary>
    public class DMS_ATTACHMENT
    {
        /// <summary>
        /// 附件ID（GUID，也是磁盘上的文件名）
        /// </summary>
        public string FILE_ID { get; set; }

        /// <summary>
        /// 所属对象ID（工序号、工单号、通知ID…）
        /// </summary>
        public string OBJECT_ID { get; set; }

        /// <summary>
        /// 附件类型
        /// </summary>
        public decimal OBJECT_TYPE { get; set; }

        /// <summary>
        /// 文件名称（上传时的原名）
        /// </summary>
        public string FILE_NAME { get; set; }

        /// <summary>
        /// 存放目录（相对附件根目录）
        /// </summary>
        public string FILE_PATH { get; set; }

        /// <summary>
        /// 上传人（用户ID）
        /// </summary>
        public string UPLOAD_USER { get; set; }

        /// <summary>
        /// 上传时间
        /// </summary>
        public DateTime? UPLOAD_DATE { get; set; }
    }
}
