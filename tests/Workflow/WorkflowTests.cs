/*
 * xUnit tests drive WorkflowService through one sample process definition, covering start, run
 * with a condition, send back, jump, cancel and failure cases. Each test creates its instance
 * under a fresh record key. PendingOf swaps the signed-in user and reads that user's pending tasks
 * for this record. Status reads which activity the instance is at. Together they check both where
 * the instance stands and who holds its task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using PeltaroWf.Engine.Business.Entity;
using PeltaroWf.Engine.Core.Result;
using PeltaroWf.Engine.Service;
using PeltaroWf.Helper;
using PeltaroWf.Helper.Entity;
using Xunit;

namespace ALSAREL.Tests.Workflow
{
    /// <summary>
    /// 工作流引擎：用引擎自带的示例流程（提交申请 S1 → 部门审批 S2 →[Amount=Large] 总经理审批 S3 → 结束 S9）
    /// </summary>
    public class WorkflowTests
    {
        /// <summary>
        /// Every test uses this one process definition; only the record key differs between tests.
        /// </summary>
        private static readonly Guid SampleProcess = new Guid("6f1c2a40-7d3e-4b8a-9c51-0e2f4a6b8d10");

        private readonly WorkflowService service = new WorkflowService();

        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets its own "WFT" plus 32 hex
        /// digits record and never sees another test's instance.
        /// </summary>
        private readonly string record = "WFT" + Guid.NewGuid().ToString("N");

        /// <summary>以某用户编号登录后，读取其待办中本记录的任务</summary>
        private List<TaskViewEntity> PendingOf(string userNum)
        {
            // The task query below takes no user argument, so the signed-in principal set here is
            // what decides whose pending list comes back; it is rebuilt on every call.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            // For userNum "9002" the ticket name is "U9002" and its user data is
            // "ID9002|9002|U9002|用户9002", four fields split by "|".
            FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, "U" + userNum, DateTime.Now, DateTime.Now.AddHours(1), false, "ID" + userNum + "|" + userNum + "|U" + userNum + "|用户" + userNum);
            HttpContext.Current.User = new GenericPrincipal(new FormsIdentity(ticket), new string[0]);
            int total;
            // Page arguments 0, 0 are expected to return every row, which the next assert checks
            // against the reported total.
            List<TaskViewEntity> tasks = GetUserAndTaskMethod.GetTaskMethod.GetvwWfActivityInstanceTasksByPage(TasksType.Pending, 0, 0, out total);
            Assert.Equal(tasks.Count, total);
            // The same users may hold tasks from other records, so only this test's record is
            // kept.
            return tasks.Where(t => t.RecordGUID == record).ToList();
        }

        private string Status()
        {
            return service.GetProcessInstance(SampleProcess, record).ActivityCode;
        }

        [Fact]
        public void Start_GivesTaskToChosenPerformerOnly()
        {
            var first = service.GetFirstActivity(SampleProcess);
            // Step nodes of the next-activity tree sit under pId "0", and their performers are
            // children whose pId is the step's id.
            List<ZtreeModel> tree = TreeHelper.GetNextActivityTreeByActivityGUID(SampleProcess.ToString(), first.ActivityGUID.ToString(), null);
            ZtreeModel step = tree.Single(n => n.pId == "0");
            ZtreeModel user = tree.Single(n => n.pId == step.id && n.id == "9002");

            // The performer argument has the form "stepId*userId*userName".
            WfExecutedResult result = service.StartProcess(SampleProcess, record, "测试申请", "8001", "申请人", step.id + "*" + user.id + "*" + user.name);

            Assert.Equal(WfExecutedStatus.Success, result.Status);
            Assert.Equal("S2", Status());
            Assert.Equal("部门审批", PendingOf("9002").Single().ActivityName);
            // With a chosen performer, the default performer 9001 gets no task.
            Assert.Empty(PendingOf("9001"));
            // A second start on a record that already has an instance fails.
            Assert.Equal(WfExecutedStatus.Failed, service.StartProcess(SampleProcess, record, "测试申请", "8001", "申请人", null).Status);
        }

        [Fact]
        public void Run_FollowsConditionToNextActivityThenEnds()
        {
            // With null performers the task goes to 9001.
            service.StartProcess(SampleProcess, record, "测试申请", "8001", "申请人", null);
            Assert.Single(PendingOf("9001"));

            // The instance is at S2, so naming S3 as the current step fails. The successful call
            // names S2 and passes Amount=Large.
            Assert.Equal(WfExecutedStatus.Failed, service.RunProcess(SampleProcess, record, "9001", "甲", "S3", null, null).Status);
            WfExecutedResult result = service.RunProcess(SampleProcess, record, "9001", "甲", "S2", null, new Dictionary<string, string> { { "Amount", "Large" } });

            Assert.Equal(WfExecutedStatus.Success, result.Status);
            Assert.Equal("S3", Status());
            Assert.Empty(PendingOf("9002"));
            Assert.Single(PendingOf("9003"));
            // From S3, running with a null step code ends the instance, and ProcessState becomes
            // 4.
            Assert.Equal(WfExecutedStatus.Success, service.RunProcess(SampleProcess, record, "9003", "总", null, null, null).Status);
            Assert.Equal(4, service.GetProcessInstance(SampleProcess, record).ProcessState);
            Assert.Empty(PendingOf("9003"));
        }

        [Fact]
        public void SendBack_ReturnsToPreviousStepAndItsPerformer()
        {
            service.StartProcess(SampleProcess, record, "测试申请", "8001", "申请人", null);
            service.RunProcess(SampleProcess, record, "9002", "乙", "S2", null, new Dictionary<string, string> { { "Amount", "Large" } });

            // Sending back from S3 returns to S2 and to 9002, who ran that step, not the default
            // 9001.
            Assert.Equal(WfExecutedStatus.Success, service.SendBackProcess(SampleProcess, record, "9003", "总", "S3").Status);
            Assert.Equal("S2", Status());
            Assert.Single(PendingOf("9002"));
            Assert.Empty(PendingOf("9001"));

            Assert.Equal(WfExecutedStatus.Success, service.SendBackProcess(SampleProcess, record, "9002", "乙", "S2").Status);
            // A second send back reaches S1 and the starter 8001.
            Assert.Equal("S1", PendingOf("8001").Single().ActivityCode);
            // The first step cannot be sent back further.
            Assert.Equal(WfExecutedStatus.Failed, service.SendBackProcess(SampleProcess, record, "8001", "申请人", "S1").Status);
        }

        [Fact]
        public void Jump_EntersGivenStep()
        {
            service.StartProcess(SampleProcess, record, "测试申请", "8001", "申请人", null);

            // Jumping moves straight to the given step.
            Assert.Equal(WfExecutedStatus.Success, service.JumpProcess(SampleProcess, record, "9001", "甲", "S3", null).Status);
            Assert.Equal("S3", Status());
            Assert.Single(PendingOf("9003"));
            Assert.Empty(PendingOf("9001"));
        }

        [Fact]
        public void Cancel_ClosesPendingTasks()
        {
            service.StartProcess(SampleProcess, record, "测试申请", "8001", "申请人", null);

            // 1 is the number of instances updated; state 7 closes the pending tasks and blocks
            // further runs.
            Assert.Equal(1, new DeveloperPackage().UpdateProcessState(7, record, SampleProcess.ToString()));
            Assert.Equal(7, service.GetProcessInstance(SampleProcess, record).ProcessState);
            Assert.Empty(PendingOf("9001"));
            Assert.Equal(WfExecutedStatus.Failed, service.RunProcess(SampleProcess, record, "9001", "甲", null, null, null).Status);
        }

        [Fact]
        public void UnknownProcessOrInstance_Fails()
        {
            WfExecutedResult unknownProcess = service.StartProcess(Guid.NewGuid(), record, "测试申请", "8001", "申请人", null);
            WfExecutedResult unknownRecord = service.RunProcess(SampleProcess, record, "9001", "甲", null, null, null);

            Assert.Equal(WfExecutedStatus.Failed, unknownProcess.Status);
            Assert.NotEmpty(unknownProcess.Message);
            Assert.Equal(WfExecutedStatus.Failed, unknownRecord.Status);
            Assert.NotEmpty(unknownRecord.Message);
            // An unknown instance id returns null instead of failing.
            Assert.Null(service.GetProcessInstance(-1));
            // For a record that was never started, no instance is updated.
            Assert.Equal(0, new DeveloperPackage().UpdateProcessState(7, record, SampleProcess.ToString()));
        }
    }
}
