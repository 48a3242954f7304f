/*
 * Moves processes through their steps over the workflow tables. StartProcess creates an instance,
 * records the first step as done by the starter and enters the next step. RunProcess and
 * JumpProcess load the record's current step through LoadCurrent and hand off to MoveTo, while
 * SendBackProcess follows the FromActivityInstanceID link back one step. Every move ends in
 * EnterActivity, which appends a step instance, creates pending tasks and rewrites the instance's
 * state and current step. Rule violations return a Failed result; all checks come before any
 * write, except the step-closing check, which is itself the first write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeltaroWf.Engine.Business.Entity;
using PeltaroWf.Engine.Core.Result;
using PeltaroWf.Engine.Persistence;
using PeltaroWf.Engine.Xpdl;

namespace PeltaroWf.Engine.Service
{
    /// <summary>
    /// 工作流服务：启动、运行、退回、跳转流程，读取流程实例与流程定义。
    /// 业务记录由 (流程 GUID, 业务主键 recordGUID) 确定，对应该记录最近的流程实例；
    /// 用户以用户编号（USER_NUM）标识。
    /// nextUsers 为选人页面（BOM/NextStepUsersSelect）返回的文本：
    /// “步骤GUID*用户编号*姓名”，多人以“+”或“,”连接；为空时用流程定义中该步骤的办理人。
    /// </summary>
    public class WorkflowService
    {
        /// <summary>
        /// 流程的第一步（申请人提交的步骤）；流程定义不存在时返回 null
        /// </summary>
        public ActivityEntity GetFirstActivity(Guid processGUID)
        {
            ProcessModel model = ProcessModel.Find(processGUID);
            return model == null ? null : model.FirstActivity;
        }

        /// <summary>
        /// 某步骤之后流程实际会走到的步骤（按表单变量判断流转条件）；没有时返回 null
        /// </summary>
        public ActivityEntity GetNextActivity(Guid processGUID, string activityCode, IDictionary<string, string> variables)
        {
            // A null model leaves activity null, and the check on the next line then stops
            // model.GetNextActivity from being called; an unknown activityCode also yields null.
            ProcessModel model = ProcessModel.Find(processGUID);
            ActivityEntity activity = model == null ? null : model.GetActivity(activityCode);
            return activity == null ? null : model.GetNextActivity(activity, variables);
        }

        /// <summary>
        /// 按 ID 读流程实例，没有时返回 null
        /// </summary>
        public ProcessInstanceEntity GetProcessInstance(int processInstanceID)
        {
            return WfRepository.GetProcessInstance(processInstanceID);
        }

        /// <summary>
        /// 业务记录在该流程下最近的流程实例，没有时返回 null
        /// </summary>
        public ProcessInstanceEntity GetProcessInstance(Guid processGUID, string recordGUID)
        {
            return WfRepository.GetLatestProcessInstance(processGUID.ToString(), recordGUID);
        }

        /// <summary>
        /// 启动流程：第一步由启动人提交完成，流程进入下一步，任务派给所选办理人。
        /// 该记录已有运行中的流程时失败。
        /// </summary>
        public WfExecutedResult StartProcess(Guid processGUID, string recordGUID, string appName, string userID, string userName, string nextUsers)
        {
            ProcessModel model = ProcessModel.Find(processGUID);
            if (model == null)
            {
                return WfExecutedResult.Failed("流程定义不存在：" + processGUID);
            }
            if (string.IsNullOrEmpty(recordGUID))
            {
                return WfExecutedResult.Failed("业务记录主键不能为空");
            }
            // Only the latest instance is checked, so one that is completed or canceled lets the
            // record start a fresh run next to the old rows.
            ProcessInstanceEntity latest = WfRepository.GetLatestProcessInstance(processGUID.ToString(), recordGUID);
            if (latest != null && latest.ProcessState == (int)WfState.Running)
            {
                return WfExecutedResult.Failed("该记录的流程已经启动，不能重复启动");
            }
            // Parsing happens before any write, so a malformed nextUsers leaves no half-started
            // instance. A null result means malformed; an empty list means nobody was picked.
            List<PickedUser> picks = ParseNextUsers(nextUsers);
            if (picks == null)
            {
                return WfExecutedResult.Failed("下一步办理人格式不正确：" + nextUsers);
            }
            ActivityEntity first = model.FirstActivity;
            // The step after the first is chosen without form variables, so flow conditions at
            // start are judged without them.
            ActivityEntity next = model.GetNextActivity(first, null);
            if (next == null)
            {
                return WfExecutedResult.Failed("流程【" + model.ProcessName + "】第一步之后没有可走的步骤");
            }

            ProcessInstanceEntity instance = new ProcessInstanceEntity
            {
                ProcessGUID = processGUID.ToString(),
                ProcessName = model.ProcessName,
                AppName = appName,
                RecordGUID = recordGUID,
                ProcessState = (int)WfState.Running,
                CreatedByUserID = userID,
                CreatedByUserName = userName
            };
            // The new ID must be on instance before the step rows, the tasks and
            // UpdateProcessInstance use it.
            instance.ID = WfRepository.InsertProcessInstance(instance);
            // The first step is written as already Completed, with no predecessor and the starter
            // as the one who ended it. That recorded user receives the task if the process is
            // later sent back to this step.
            int firstID = WfRepository.InsertActivityInstance(instance.ID, first.ActivityGUID.ToString(), first.ActivityCode, first.ActivityName, WfState.Completed, null, userID, userName);
            // firstID becomes the next step's predecessor, so sending back from that step returns
            // to the first step.
            EnterActivity(model, instance, next, firstID, ChoosePerformers(model, instance, next, picks), userID, userName);
            return WfExecutedResult.Success();
        }

        /// <summary>
        /// 运行流程：完成当前步骤，按流转（及表单变量）进入下一步。
        /// fromActivityCode 不为空时，流程当前不在该步骤则失败。
        /// </summary>
        public WfExecutedResult RunProcess(Guid processGUID, string recordGUID, string userID, string userName, string fromActivityCode, string nextUsers, IDictionary<string, string> variables)
        {
            ProcessModel model;
            ProcessInstanceEntity instance;
            ActivityInstanceEntity current;
            // Passing false means only a running process may move; completed or canceled ones are
            // rejected.
            WfExecutedResult error = LoadCurrent(processGUID, recordGUID, fromActivityCode, false, out model, out instance, out current);
            if (error != null)
            {
                return error;
            }
            // The step is looked up by code in the current definition. If that step has since been
            // removed from the definition, the call ends in the no-next-step failure.
            ActivityEntity activity = model.GetActivity(current.ActivityCode);
            ActivityEntity next = activity == null ? null : model.GetNextActivity(activity, variables);
            if (next == null)
            {
                return WfExecutedResult.Failed("步骤【" + current.ActivityName + "】之后没有满足条件的步骤");
            }
            return MoveTo(model, instance, current, next, nextUsers, userID, userName);
        }

        /// <summary>
        /// 退回：当前步骤退回到流转来的上一步，任务派给上一步的办理人。
        /// 已结束（未撤销）的流程也可从结束步骤退回。fromActivityCode 不为空时，流程当前不在该步骤则失败。
        /// </summary>
        public WfExecutedResult SendBackProcess(Guid processGUID, string recordGUID, string userID, string userName, string fromActivityCode)
        {
            ProcessModel model;
            ProcessInstanceEntity instance;
            ActivityInstanceEntity current;
            // Passing true lets a completed process be sent back from its end step, which reopens
            // it; canceled processes are still refused.
            WfExecutedResult error = LoadCurrent(processGUID, recordGUID, fromActivityCode, true, out model, out instance, out current);
            if (error != null)
            {
                return error;
            }
            // Only the first step instance is inserted without a predecessor, so this check
            // refuses a send-back from it.
            if (current.FromActivityInstanceID == null)
            {
                return WfExecutedResult.Failed("步骤【" + current.ActivityName + "】已是第一步，不能退回");
            }
            ActivityInstanceEntity previous = WfRepository.GetActivityInstance(current.FromActivityInstanceID.Value);
            ActivityEntity target = model.GetActivity(previous.ActivityCode);
            if (target == null)
            {
                return WfExecutedResult.Failed("流程定义中已没有步骤【" + previous.ActivityName + "】");
            }
            // The step's own current state is passed as the expected state. This lets both a
            // running step and a Completed end step be closed as SentBack, while a concurrent
            // action makes the close fail.
            if (!WfRepository.CloseActivityInstance(current.ID, current.ActivityState, WfState.SentBack, userID, userName))
            {
                return WfExecutedResult.Failed("步骤【" + current.ActivityName + "】已被他人处理");
            }
            // The user who completed the previous step gets it back. If that step has no recorded
            // user, the definition's performers are used, because an empty pick list forces that
            // path.
            List<PerformerEntity> performers = string.IsNullOrEmpty(previous.EndedByUserID)
                ? ChoosePerformers(model, instance, target, new List<PickedUser>())
                : new List<PerformerEntity> { new PerformerEntity { UserID = previous.EndedByUserID, UserName = previous.EndedByUserName } };
            // The re-entered step takes the predecessor of the step it replaces, so repeated
            // send-backs keep walking back. Example: A (id 1) → B (2, from 1) → C (3, from 2).
            // Sending back from C creates B as 4 with from 1; sending back from 4 creates A as 5
            // with from null; a third send-back is refused.
            EnterActivity(model, instance, target, previous.FromActivityInstanceID, performers, userID, userName);
            return WfExecutedResult.Success();
        }

        /// <summary>
        /// 跳转：运行中的流程离开当前步骤，直接进入指定编码的步骤
        /// </summary>
        public WfExecutedResult JumpProcess(Guid processGUID, string recordGUID, string userID, string userName, string toActivityCode, string nextUsers)
        {
            ProcessModel model;
            ProcessInstanceEntity instance;
            ActivityInstanceEntity current;
            // No fromActivityCode is passed, so a jump may start from whatever step the process is
            // in, but only while it is running.
            WfExecutedResult error = LoadCurrent(processGUID, recordGUID, null, false, out model, out instance, out current);
            if (error != null)
            {
                return error;
            }
            // Any step with that code is a valid target, including an end step, which completes
            // the process.
            ActivityEntity target = model.GetActivity(toActivityCode);
            if (target == null)
            {
                return WfExecutedResult.Failed("流程【" + model.ProcessName + "】中没有步骤：" + toActivityCode);
            }
            return MoveTo(model, instance, current, target, nextUsers, userID, userName);
        }

        /// <summary>
        /// 完成当前步骤，流程进入目标步骤，任务派给所选（或定义中的）办理人
        /// </summary>
        private static WfExecutedResult MoveTo(ProcessModel model, ProcessInstanceEntity instance, ActivityInstanceEntity current, ActivityEntity target, string nextUsers, string userID, string userName)
        {
            // nextUsers is parsed before the step is closed, so a bad value changes nothing.
            List<PickedUser> picks = ParseNextUsers(nextUsers);
            if (picks == null)
            {
                return WfExecutedResult.Failed("下一步办理人格式不正确：" + nextUsers);
            }
            // Only a step still Running can be closed here. If another user completed or sent it
            // back first, no row is updated and the call fails without entering the target.
            if (!WfRepository.CloseActivityInstance(current.ID, (int)WfState.Running, WfState.Completed, userID, userName))
            {
                return WfExecutedResult.Failed("步骤【" + current.ActivityName + "】已被他人处理");
            }
            // Passing current.ID as the new step's predecessor is what lets SendBackProcess return
            // to the step just completed.
            EnterActivity(model, instance, target, current.ID, ChoosePerformers(model, instance, target, picks), userID, userName);
            return WfExecutedResult.Success();
        }

        /// <summary>
        /// 读出流程定义、记录的流程实例与当前步骤实例；出错时返回失败结果
        /// </summary>
        private static WfExecutedResult LoadCurrent(Guid processGUID, string recordGUID, string fromActivityCode, bool allowCompleted,
            out ProcessModel model, out ProcessInstanceEntity instance, out ActivityInstanceEntity current)
        {
            // Every out parameter must be assigned on each return path, so instance and current
            // start as null for the early failures.
            instance = null;
            current = null;
            model = ProcessModel.Find(processGUID);
            if (model == null)
            {
                return WfExecutedResult.Failed("流程定义不存在：" + processGUID);
            }
            instance = WfRepository.GetLatestProcessInstance(processGUID.ToString(), recordGUID);
            // A Running instance is always accepted, and a Completed one only when allowCompleted
            // is true. A missing or Canceled (7) instance is always refused.
            if (instance == null
                || (instance.ProcessState != (int)WfState.Running && !(allowCompleted && instance.ProcessState == (int)WfState.Completed)))
            {
                return WfExecutedResult.Failed("记录【" + recordGUID + "】没有可处理的流程【" + model.ProcessName + "】");
            }
            current = WfRepository.GetCurrentActivityInstance(instance.ID);
            // An empty fromActivityCode skips the position check. Otherwise the codes must match
            // exactly, which stops a page from acting on a step the process has already left.
            if (!string.IsNullOrEmpty(fromActivityCode) && current.ActivityCode != fromActivityCode)
            {
                return WfExecutedResult.Failed("流程当前在步骤【" + current.ActivityName + "】，不在步骤 " + fromActivityCode);
            }
            return null;
        }

        /// <summary>
        /// 进入步骤：生成步骤实例和办理人的待办任务；结束步骤则流程完成
        /// </summary>
        private static void EnterActivity(ProcessModel model, ProcessInstanceEntity instance, ActivityEntity activity, int? fromID,
            List<PerformerEntity> performers, string userID, string userName)
        {
            // An end step is written as Completed with the acting user recorded, gets no tasks,
            // and marks the whole instance Completed; any other step stays Running.
            WfState state = activity.IsEnd ? WfState.Completed : WfState.Running;
            int id = WfRepository.InsertActivityInstance(instance.ID, activity.ActivityGUID.ToString(), activity.ActivityCode, activity.ActivityName, state, fromID, userID, userName);
            if (!activity.IsEnd)
            {
                foreach (PerformerEntity performer in performers)
                {
                    WfRepository.InsertTask(instance.ID, id, performer.UserID, performer.UserName);
                }
            }
            // This runs after the step row and its tasks exist, so the instance's current-step
            // columns name the step just entered.
            WfRepository.UpdateProcessInstance(instance.ID, state, activity.ActivityGUID.ToString(), activity.ActivityCode, activity.ActivityName);
        }

        /// <summary>
        /// 步骤的办理人：所选的人；未选时用定义中的办理人；第一步都没有时为流程启动人
        /// </summary>
        private static List<PerformerEntity> ChoosePerformers(ProcessModel model, ProcessInstanceEntity instance, ActivityEntity activity, List<PickedUser> picks)
        {
            // Picks are kept only for this step's GUID and grouped by user number, so a user
            // listed twice gets one task with the first name given. Example:
            // "{G}*U1*N1+{G}*U1*N1,{H}*U2*N2" for step G yields only U1.
            List<PerformerEntity> chosen = picks.Where(p => p.ActivityGUID == activity.ActivityGUID)
                .GroupBy(p => p.UserID)
                .Select(g => new PerformerEntity { UserID = g.Key, UserName = g.First().UserName })
                .ToList();
            if (chosen.Count == 0)
            {
                // With no pick for this step, the definition's performers are used. For a step
                // other than the first, both may be empty, and then EnterActivity creates no task.
                chosen = activity.Performers.ToList();
            }
            // Only the first step falls back to the process starter.
            if (chosen.Count == 0 && activity == model.FirstActivity)
            {
                chosen.Add(new PerformerEntity { UserID = instance.CreatedByUserID, UserName = instance.CreatedByUserName });
            }
            return chosen;
        }

        /// <summary>
        /// 解析选人文本“步骤GUID*用户编号*姓名+…,…”；空文本得到空列表，格式不对返回 null
        /// </summary>
        private static List<PickedUser> ParseNextUsers(string nextUsers)
        {
            List<PickedUser> picks = new List<PickedUser>();
            if (string.IsNullOrEmpty(nextUsers))
            {
                return picks;
            }
            // Items are split on both ',' and '+', and empty items are dropped, so "a,,b+" gives
            // two items.
            foreach (string item in nextUsers.Split(new[] { ',', '+' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // The limit of 3 keeps any '*' after the second one inside the name.
                string[] parts = item.Split(new[] { '*' }, 3);
                Guid activityGUID;
                // The GUID must parse and the user number must be non-empty, but the name may be
                // empty. One bad item rejects the whole text.
                if (parts.Length != 3 || !Guid.TryParse(parts[0], out activityGUID) || parts[1].Length == 0)
                {
                    return null;
                }
                picks.Add(new PickedUser { ActivityGUID = activityGUID, UserID = parts[1], UserName = parts[2] });
            }
            return picks;
        }

        /// <summary>选人页面选中的一个人</summary>
        private class PickedUser
        {
            public Guid ActivityGUID;

            public string UserID;

            public string UserName;
        }
    }
}
