/*
 * Reads identifiers of the host's first processor and of its root file system on Linux. Each
 * result is cached in a static field after the first call, so later calls return the same string
 * without reading /proc or starting a process again. The two methods are independent and may be
 * called in any order.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace ALSAREL.Component.Tools
{
    /// <summary>
    /// 服务器信息：处理器与系统盘标识，用于计算软件授权的机器码（Linux：/proc/cpuinfo 与根文件系统）。
    /// </summary>
    public class DotNetServerInfo
    {
        /// <summary>
        /// Each field is null until its matching method has run. Neither field is ever cleared.
        /// </summary>
        private static string cpuInfo, diskSerial;

        /// <summary>
        /// 取得 CPU 信息：/proc/cpuinfo 第一个处理器的厂商、型号名称、family、model、stepping（不含主频）
        /// </summary>
        public static string GetCpuInfo()
        {
            if (cpuInfo != null) return cpuInfo;
            string[] keys = { "vendor_id", "model name", "cpu family", "model", "stepping" };
            // The first block of /proc/cpuinfo, ending at the first blank line, describes
            // processor 0. Each "key : value" line is split at its first colon only, so values
            // that contain colons stay whole. Lines without a colon are dropped.
            var first = File.ReadAllText("/proc/cpuinfo").Split(new[] { "\n\n" }, StringSplitOptions.None)[0]
                .Split('\n').Select(l => l.Split(new[] { ':' }, 2)).Where(p => p.Length == 2)
                .ToLookup(p => p[0].Trim(), p => p[1].Trim());
            // Keys missing from the block give no value and are skipped. A block holding only
            // vendor_id and model name therefore yields just those two values joined by a space.
            return cpuInfo = string.Join(" ", keys.Select(k => first[k].FirstOrDefault()).Where(v => !string.IsNullOrEmpty(v)));
        }

        /// <summary>
        /// 取得系统盘卷标识：根目录（/）所在文件系统的 ID（statfs 的 f_fsid，ext4 等由卷的 UUID 得出）
        /// </summary>
        public static string GetDiskVolumeSerialNumber()
        {
            if (diskSerial != null) return diskSerial;
            ProcessStartInfo psi = new ProcessStartInfo("stat", "-f -c %i /") { RedirectStandardOutput = true, UseShellExecute = false };
            using (Process p = Process.Start(psi))
            {
                // All output is read before WaitForExit so the child process cannot stall on a
                // full pipe. An empty output is cached as an empty string and returned from then
                // on.
                string id = p.StandardOutput.ReadToEnd().Trim();
                p.WaitForExit();
                return diskSerial = id;
            }
        }
    }
}
