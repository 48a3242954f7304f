/*
 * Builds a flat node list (id and pId) for choosing the next step and its performer. The steps
 * that can follow a given step are taken from ProcessModel, and each is followed by its defined
 * performers.
 */
using System;
using System.Collections.Generic;
using PeltaroWf.Engine.Xpdl;
using PeltaroWf.Helper.Entity;

namespace PeltaroWf.Helper
{
    /// <summary>
    /// 选择下一步办理人用的树
    /// </summary>
    public static class TreeHelper
    {
        /// <summary>
        /// 某步骤之后的步骤及其办理人：步骤节点 id 为步骤 GUID、pId 为 "0"；
        /// 办理人节点 id 为用户编号、pId 为步骤 GUID。结束步骤不列出。
        /// 流程或步骤不存在时返回空列表。
        /// </summary>
        /// <param name="variables">表单变量：null 时列出全部后续步骤，否则只列流转条件成立的</param>
        public static List<ZtreeModel> GetNextActivityTreeByActivityGUID(string processGUID, string activityGUID, IDictionary<string, string> variables)
        {
            List<ZtreeModel> tree = new List<ZtreeModel>();
            ProcessModel model = ProcessModel.Find(processGUID);
            Guid guid;
            // The guid is read only when the process was found and the text parsed, so bad text
            // for either GUID gives the empty list.
            ActivityEntity activity = model != null && Guid.TryParse(activityGUID, out guid) ? model.GetActivity(guid) : null;
            if (activity == null)
            {
                return tree;
            }
            foreach (ActivityEntity next in model.GetNextActivities(activity, variables))
            {
                // End steps are skipped, so a step whose only successors are end steps gives an
                // empty tree.
                if (next.IsEnd)
                {
                    continue;
                }
                string nodeID = next.ActivityGUID.ToString();
                tree.Add(new ZtreeModel { id = nodeID, pId = "0", name = next.ActivityName });
                foreach (PerformerEntity performer in next.Performers)
                {
                    tree.Add(new ZtreeModel { id = performer.UserID, pId = nodeID, name = performer.UserName });
                }
            }
            return tree;
        }
    }
}
