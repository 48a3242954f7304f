/*
 * Builds the classification, device and department trees for the device pages, and forwards
 * classification, parameter and import operations to one shared EamSort instance bound to the
 * three device tables. That instance is static and internal, so bllDevice reuses it for
 * classification filters, parameter values and ticked trees. Trees are filled into collections the
 * caller supplies; InitClassifiedDeviceTree first builds the classification nodes and then hangs
 * devices beneath them by matching SORT_ID to NodeID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;
using Ext.Net;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 设备分类业务类（EAM_DEVICE_SORT、EAM_DEVICE_PARA、EAM_DEVICE_PARA_VALUE），及设备页面用的部门树
    /// </summary>
    public partial class bllDeviceClassification
    {
        /// <summary>
        /// Created once per process and shared by every instance of this class and by bllDevice.
        /// </summary>
        internal static readonly EamSort Sort = new EamSort("EAM_DEVICE_SORT", "EAM_DEVICE_PARA", "EAM_DEVICE_PARA_VALUE");

        /// <summary>
        /// 设备分类树（节点属性 SORT_ID、PARENT_ID、SORT_NAME、SORT_DSCR、REMARK）
        /// </summary>
        public NodeCollection InitDeviceClassificationTree(NodeCollection root)
        {
            return Sort.InitTree(root, null);
        }

        /// <summary>
        /// 设备分类树，设备挂在其分类下（设备节点 ID 为设备 P_ID，属性 DEVICE_NO、DEVICE_NAME、TYPE=DEVICE）
        /// </summary>
        public void InitClassifiedDeviceTree(NodeCollection root, string userId)
        {
            Sort.InitTree(root, null);
            // All devices are loaded once and filtered in memory for each node, instead of running
            // one query per classification.
            DataTable devices = DbHelper.Query("select P_ID, DEVICE_NO, DEVICE_NAME, SORT_ID from EAM_DEVICE_INFO order by SEQ_NO, DEVICE_NO");
            // Only top-level nodes are visited here; AddDevices recurses into the rest.
            foreach (Node top in root)
            {
                AddDevices(top, devices);
            }
        }

        private static void AddDevices(Node sort, DataTable devices)
        {
            // Children are processed before this node's devices are added, so the recursion walks
            // only classification nodes and never the new device nodes.
            foreach (Node child in sort.Children)
            {
                AddDevices(child, devices);
            }
            // Single quotes in the ID are doubled so the DataTable filter expression stays well
            // formed; devices whose SORT_ID matches no classification node appear nowhere in the
            // tree.
            foreach (DataRow row in devices.Select("SORT_ID='" + sort.NodeID.Replace("'", "''") + "'"))
            {
                Node node = new Node { NodeID = row["P_ID"].ToString(), Text = row["DEVICE_NO"] + " " + row["DEVICE_NAME"], Leaf = true, Icon = Icon.Cog };
                node.CustomAttributes.Add(new ConfigItem("TYPE", "DEVICE", ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("DEVICE_NO", row["DEVICE_NO"].ToString(), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("DEVICE_NAME", row["DEVICE_NAME"].ToString(), ParameterMode.Value));
                sort.Children.Add(node);
                // A classification that gains a device is no longer a leaf and is shown expanded.
                sort.Leaf = false;
                sort.Expanded = true;
            }
        }

        /// <summary>
        /// 部门树（设备所属单位的选择）：根 100000
        /// </summary>
        public void LoadOrganizaTree(NodeCollection root)
        {
            InitDepartmentTree(root);
        }

        /// <summary>
        /// 车间、工位树（台账的筛选）：根 100000，节点属性为部门各列
        /// </summary>
        public void InitDepartmentTree(NodeCollection root)
        {
            // The fixed root ID 100000 is the value GetDeviceLedger treats as all departments.
            Node top = new Node { NodeID = "100000", Text = "部门", Icon = Icon.Application, Expanded = true };
            top.CustomAttributes.Add(new ConfigItem("ORGANIZATION_ID", "100000", ParameterMode.Value));
            DataTable dt = DbHelper.Query("select ORGANIZATION_ID, PARENT_ID, ORGANIZATION_CODE, ORGANIZATION_NAME from WELVALIA_ORGANIZATION where ENABLE=1 order by SEQ");
            // '100000' is passed as the top parent value, so enabled organizations whose PARENT_ID
            // is 100000 become the root's children.
            top.Children.AddRange(EamSort.Nodes(dt, "ORGANIZATION_ID", "ORGANIZATION_NAME", "100000", null));
            root.Add(top);
        }

        /// <summary>
        /// 启用的部门
        /// </summary>
        public List<WELVALIA_ORGANIZATION> GetDepartment()
        {
            return DbHelper.ToList<WELVALIA_ORGANIZATION>(DbHelper.Query("select * from WELVALIA_ORGANIZATION where ENABLE=1 order by SEQ"));
        }

        /// <summary>
        /// 分类的参数定义：PARA_ID、SORT_ID、PARA_NAME、DATA_TYPE、UNIT、UNIT_NAME、SORT_NAME…（分类为空时为全部）
        /// </summary>
        public DataTable GetDevicePara(string sortId)
        {
            return Sort.GetPara(sortId);
        }

        /// <summary>
        /// 分类参数与设备的参数值：PARA_ID、PARA_NAME、DATA_TYPE（0 数字 1 文本）、P_ID（无值为空串）、PARA_VALUE
        /// </summary>
        public DataTable GetDeviceParaAndValue(string sortId, string devicePid)
        {
            return Sort.GetParaAndValue(sortId, devicePid);
        }

        /// <summary>
        /// 计量单位
        /// </summary>
        public List<WELVALIA_UNIT> GetDeviceParaUnit()
        {
            return EamSort.GetUnit();
        }

        /// <summary>
        /// 保存参数定义：flag "0" 新增，"1" 修改
        /// </summary>
        /// <returns>-1 失败</returns>
        public int SaveDevicePara(EAM_DEVICE_PARA para, string flag, string userId)
        {
            return Sort.SavePara(para, flag, userId);
        }

        /// <summary>
        /// 删除分类；有子分类、设备或参数时不删除
        /// </summary>
        /// <returns>-1 失败</returns>
        public int DeleteDeviceClassification(string sortId)
        {
            // EAM_DEVICE_INFO is passed as the table whose rows using the classification block the
            // delete.
            return Sort.Delete(sortId, "EAM_DEVICE_INFO");
        }

        public bool InsertClassification(EAM_DEVICE_SORT sort, string userId)
        {
            return Sort.Insert(sort, userId);
        }

        /// <summary>
        /// 分类未被他人修改
        /// </summary>
        public bool CheckDeviceClassification(EAM_DEVICE_SORT sort)
        {
            // Compares the stored modify time with the one submitted, so call it before
            // UpdateClassification.
            return Sort.Check(sort.SORT_ID, sort.MODIFY_DATE);
        }

        public bool UpdateClassification(EAM_DEVICE_SORT sort, string userId)
        {
            return Sort.Update(sort, userId);
        }

        /// <summary>
        /// 导入分类：一行不合格则整批不导入
        /// </summary>
        public bool SaveDeviceSort(List<EAM_DEVICE_SORT> list, string userId)
        {
            return Sort.Import(list, userId);
        }
    }
}
