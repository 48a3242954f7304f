/*
 * Loads every embedded XML process definition of this assembly once, on first use, and answers
 * lookups by process GUID, step code or step GUID. LoadAll reads the resources in sorted name
 * order and hands each root to Parse. Parse builds activities first and transitions second,
 * checking required attributes, unique step codes, condition syntax and that every transition
 * joins two existing steps. The models are shared by all callers. Routing uses GetNextActivity for
 * the single step actually taken, and GetNextActivities for the candidates offered for choosing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace PeltaroWf.Engine.Xpdl
{
    /// <summary>
    /// 流程定义：读自本程序集的嵌入资源 Process/*.xml（每个文件一个流程），按流程 GUID 查找。
    /// 文件格式：
    /// &lt;Process guid="" code="" name=""&gt;
    ///   &lt;Activity guid="" code="" name="" [type="End"] [form="办理表单地址"] [runByPage="true"]&gt;&lt;Performer userId="USER_NUM" userName="" /&gt;&lt;/Activity&gt;
    ///   &lt;Transition from="步骤编码" to="步骤编码" [condition="变量名=值"] /&gt;
    /// &lt;/Process&gt;
    /// 第一个 Activity 为第一步（申请人提交的步骤）；同一步骤的流转按书写顺序取第一条条件成立的。
    /// </summary>
    internal class ProcessModel
    {
        private const string ResourcePrefix = "PeltaroWf.Process.";

        /// <summary>
        /// Lazy&lt;T&gt; in its default thread-safe mode runs LoadAll only once, even under
        /// concurrent first requests; if LoadAll throws, the exception is cached, and every later
        /// All or Find rethrows it until the application restarts.
        /// </summary>
        private static readonly Lazy<Dictionary<Guid, ProcessModel>> models = new Lazy<Dictionary<Guid, ProcessModel>>(LoadAll);

        public Guid ProcessGUID { get; private set; }

        public string ProcessCode { get; private set; }

        public string ProcessName { get; private set; }

        public List<ActivityEntity> Activities { get; } = new List<ActivityEntity>();

        public List<TransitionEntity> Transitions { get; } = new List<TransitionEntity>();

        /// <summary>第一步</summary>
        public ActivityEntity FirstActivity
        {
            // Parse rejects a model with no activities, so index 0 exists for every loaded model.
            get { return Activities[0]; }
        }

        /// <summary>全部已加载的流程定义，按文件名顺序</summary>
        public static IEnumerable<ProcessModel> All
        {
            get { return models.Value.Values; }
        }

        /// <summary>按 GUID 查找流程定义，没有时返回 null</summary>
        public static ProcessModel Find(Guid processGUID)
        {
            ProcessModel model;
            return models.Value.TryGetValue(processGUID, out model) ? model : null;
        }

        /// <summary>按 GUID 文本查找流程定义，文本不是 GUID 或没有时返回 null</summary>
        public static ProcessModel Find(string processGUID)
        {
            Guid guid;
            // Any text Guid.TryParse accepts works, with or without braces or hyphens; anything
            // else gives null rather than an exception.
            return Guid.TryParse(processGUID, out guid) ? Find(guid) : null;
        }

        public ActivityEntity GetActivity(string activityCode)
        {
            return Activities.FirstOrDefault(a => a.ActivityCode == activityCode);
        }

        public ActivityEntity GetActivity(Guid activityGUID)
        {
            return Activities.FirstOrDefault(a => a.ActivityGUID == activityGUID);
        }

        /// <summary>
        /// 可到达的下一步骤：variables 为 null 时列出全部，否则只列条件成立的
        /// </summary>
        public List<ActivityEntity> GetNextActivities(ActivityEntity from, IDictionary<string, string> variables)
        {
            // With variables null, every outgoing transition counts, conditional ones included.
            // Distinct drops repeats, so a step reached by several transitions is listed once.
            return Transitions.Where(t => t.FromCode == from.ActivityCode && (variables == null || t.Holds(variables)))
                .Select(t => GetActivity(t.ToCode))
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// 流程实际流向的下一步骤：第一条条件成立的流转（无变量时带条件的流转不成立），没有时返回 null
        /// </summary>
        public ActivityEntity GetNextActivity(ActivityEntity from, IDictionary<string, string> variables)
        {
            // Definition order decides. With F2→J3 [ok=1] written before F2→End, the variables
            // {ok:"1"} lead to J3. Any other values, or null variables, lead to End.
            TransitionEntity transition = Transitions.FirstOrDefault(t => t.FromCode == from.ActivityCode && t.Holds(variables));
            return transition == null ? null : GetActivity(transition.ToCode);
        }

        private static Dictionary<Guid, ProcessModel> LoadAll()
        {
            Dictionary<Guid, ProcessModel> result = new Dictionary<Guid, ProcessModel>();
            Assembly assembly = typeof(ProcessModel).Assembly;
            // Only resources named PeltaroWf.Process.*.xml are read, and in sorted order, so other
            // embedded resources are ignored and the load order is stable.
            foreach (string name in assembly.GetManifestResourceNames().Where(n => n.StartsWith(ResourcePrefix) && n.EndsWith(".xml")).OrderBy(n => n))
            {
                using (Stream stream = assembly.GetManifestResourceStream(name))
                {
                    ProcessModel model = Parse(XDocument.Load(stream).Root, name);
                    // Two files with the same process GUID stop the whole load rather than letting
                    // the later file replace the earlier one.
                    if (result.ContainsKey(model.ProcessGUID))
                    {
                        throw new InvalidOperationException("流程定义 " + name + " 的 GUID 与其他流程重复：" + model.ProcessGUID);
                    }
                    result.Add(model.ProcessGUID, model);
                }
            }
            return result;
        }

        private static ProcessModel Parse(XElement root, string source)
        {
            ProcessModel model = new ProcessModel
            {
                ProcessGUID = Guid.Parse(Required(root, "guid", source)),
                ProcessCode = (string)root.Attribute("code"),
                ProcessName = Required(root, "name", source)
            };
            foreach (XElement x in root.Elements("Activity"))
            {
                // Only the exact texts type="End" and runByPage="true" set those flags; "end" or
                // "True" leave them false. Guid.Parse throws FormatException, not
                // InvalidOperationException, for a guid attribute that is present but malformed.
                ActivityEntity activity = new ActivityEntity
                {
                    ActivityGUID = Guid.Parse(Required(x, "guid", source)),
                    ActivityCode = Required(x, "code", source),
                    ActivityName = Required(x, "name", source),
                    IsEnd = (string)x.Attribute("type") == "End",
                    FormUrl = (string)x.Attribute("form"),
                    RunByPage = (string)x.Attribute("runByPage") == "true"
                };
                foreach (XElement p in x.Elements("Performer"))
                {
                    activity.Performers.Add(new PerformerEntity { UserID = Required(p, "userId", source), UserName = (string)p.Attribute("userName") });
                }
                // The check runs before the add, so the second Activity reusing a code is the one
                // reported.
                if (model.GetActivity(activity.ActivityCode) != null)
                {
                    throw new InvalidOperationException("流程定义 " + source + " 中步骤编码重复：" + activity.ActivityCode);
                }
                model.Activities.Add(activity);
            }
            // Transitions are read after all activities, so a Transition may name a step written
            // later in the file.
            foreach (XElement x in root.Elements("Transition"))
            {
                TransitionEntity transition = new TransitionEntity { FromCode = Required(x, "from", source), ToCode = Required(x, "to", source) };
                string condition = (string)x.Attribute("condition");
                if (!string.IsNullOrEmpty(condition))
                {
                    // The split is at the first '=' only, so "level = A=B" gives the name "level"
                    // and the value "A=B". A missing '=' (i = -1) or an empty name (i = 0) is
                    // rejected.
                    int i = condition.IndexOf('=');
                    if (i <= 0)
                    {
                        throw new InvalidOperationException("流程定义 " + source + " 中流转条件应为“变量名=值”：" + condition);
                    }
                    transition.ConditionName = condition.Substring(0, i).Trim();
                    transition.ConditionValue = condition.Substring(i + 1).Trim();
                }
                if (model.GetActivity(transition.FromCode) == null || model.GetActivity(transition.ToCode) == null)
                {
                    throw new InvalidOperationException("流程定义 " + source + " 中流转指向不存在的步骤：" + transition.FromCode + " -> " + transition.ToCode);
                }
                model.Transitions.Add(transition);
            }
            // This check runs after all elements are read. An empty process, or one whose first
            // step is an end step, fails the load.
            if (model.Activities.Count == 0 || model.FirstActivity.IsEnd)
            {
                throw new InvalidOperationException("流程定义 " + source + " 的第一个步骤不能为空或为结束步骤");
            }
            return model;
        }

        private static string Required(XElement x, string attribute, string source)
        {
            string value = (string)x.Attribute(attribute);
            // An attribute that is present but empty counts as missing.
            if (string.IsNullOrEmpty(value))
            {
                throw new InvalidOperationException("流程定义 " + source + " 的 " + x.Name + " 缺少属性 " + attribute);
            }
            return value;
        }
    }
}
