using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace ALSAREL.Component.Tools
{
    /// <summary>
    /// 服务器信息：处理器与系统盘标识，用于计算软件授权的机器码。
    /// 读取本机（Linux）的 /proc、/sys 信息，结果在同一台机器上各次调用、各进程之间保持不变；
    /// 读不到时返回下一种来源，不抛出异常。
    /// </summary>
    public class DotNetServerInfo
    {
        private static string cpuInfo;
        private static string diskSerial;
        private static readonly object locker = new object();

        /// <summary>
        /// 取得 CPU 信息：/proc/cpuinfo 第一个处理器的厂商、型号名称、family、model、stepping（不含主频）
        /// </summary>
        public static string GetCpuInfo()
        {
            lock (locker)
            {
                if (cpuInfo == null)
                {
                    string info = "";
                    try
                    {
                        info = ReadCpuInfo();
                    }
                    catch (Exception)
                    {
                        info = "";
                    }
                    if (string.IsNullOrEmpty(info))
                    {
                        info = Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? "";
                    }
                    cpuInfo = info;
                }
                return cpuInfo;
            }
        }

        /// <summary>
        /// 取得系统盘标识：根目录（/）所在文件系统的 UUID；
        /// 取不到时为其块设备的序列号（/sys）；再取不到时为根文件系统的 ID（stat -f -c %i /）
        /// </summary>
        public static string GetDiskVolumeSerialNumber()
        {
            lock (locker)
            {
                if (diskSerial == null)
                {
                    string serial = "";
                    try
                    {
                        RootMount root = ReadRootMount();
                        if (root != null)
                        {
                            serial = ReadFsUuid(root);
                            if (string.IsNullOrEmpty(serial))
                            {
                                serial = ReadBlockSerial(root);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        serial = "";
                    }
                    if (string.IsNullOrEmpty(serial))
                    {
                        serial = ReadFsId();
                    }
                    if (string.IsNullOrEmpty(serial))
                    {
                        serial = ReadFile("/etc/machine-id");
                    }
                    diskSerial = serial ?? "";
                }
                return diskSerial;
            }
        }

        #region 处理器

        /// <summary>
        /// 读取 /proc/cpuinfo 的第一段
        /// </summary>
        private static string ReadCpuInfo()
        {
            if (!File.Exists("/proc/cpuinfo"))
            {
                return "";
            }
            Dictionary<string, string> first = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            List<string> order = new List<string>();
            foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
            {
                if (line.Trim().Length == 0)
                {
                    if (first.Count > 0)
                    {
                        break;
                    }
                    continue;
                }
                int index = line.IndexOf(':');
                if (index <= 0)
                {
                    continue;
                }
                string name = line.Substring(0, index).Trim();
                string value = line.Substring(index + 1).Trim();
                if (!first.ContainsKey(name))
                {
                    first[name] = value;
                    order.Add(name);
                }
            }

            // x86：厂商、型号名称、family、model、stepping
            string[] x86 = { "vendor_id", "model name", "cpu family", "model", "stepping" };
            string[] x86Labels = { "", "", "Family ", "Model ", "Stepping " };
            // ARM 等：实现者、架构、变体、部件、修订号
            string[] arm = { "CPU implementer", "CPU architecture", "CPU variant", "CPU part", "CPU revision", "Hardware", "Model" };

            string result = Join(first, x86, x86Labels);
            if (result.Length == 0)
            {
                result = Join(first, arm, null);
            }
            if (result.Length == 0)
            {
                // 其他平台：第一段中除编号、主频、性能估算外的全部字段
                List<string> keys = new List<string>();
                foreach (string name in order)
                {
                    string lower = name.ToLowerInvariant();
                    if (lower == "processor" || lower.Contains("mhz") || lower.Contains("bogomips"))
                    {
                        continue;
                    }
                    keys.Add(name);
                }
                result = Join(first, keys.ToArray(), null);
            }
            return result;
        }

        /// <summary>
        /// 按顺序连接各字段的值（可加前缀），多个空白合并为一个
        /// </summary>
        private static string Join(Dictionary<string, string> values, string[] keys, string[] labels)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < keys.Length; i++)
            {
                string value;
                if (values.TryGetValue(keys[i], out value) && value.Length > 0)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(' ');
                    }
                    if (labels != null)
                    {
                        sb.Append(labels[i]);
                    }
                    sb.Append(string.Join(" ", value.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)));
                }
            }
            return sb.ToString();
        }

        #endregion

        #region 系统盘

        /// <summary>
        /// 根目录的挂载信息
        /// </summary>
        private class RootMount
        {
            /// <summary>设备号 主:次</summary>
            public string Device;
            /// <summary>挂载来源，如 /dev/sda1</summary>
            public string Source;
            /// <summary>文件系统类型</summary>
            public string FsType;
        }

        /// <summary>
        /// 从 /proc/self/mountinfo 找到挂载点为 / 的最后一行（后挂载的覆盖前面的）
        /// </summary>
        private static RootMount ReadRootMount()
        {
            if (!File.Exists("/proc/self/mountinfo"))
            {
                return null;
            }
            RootMount root = null;
            foreach (string line in File.ReadAllLines("/proc/self/mountinfo"))
            {
                // 36 35 98:0 /mnt1 /mnt2 rw,noatime master:1 - ext3 /dev/root rw,errors=continue
                string[] fields = line.Split(' ');
                if (fields.Length < 7 || fields[4] != "/")
                {
                    continue;
                }
                int dash = Array.IndexOf(fields, "-", 6);
                if (dash < 0 || dash + 2 >= fields.Length)
                {
                    continue;
                }
                root = new RootMount();
                root.Device = fields[2];
                root.FsType = fields[dash + 1];
                root.Source = fields[dash + 2];
            }
            return root;
        }

        /// <summary>
        /// 设备名（如 sda1）：优先取 /sys/dev/block/主:次/uevent 的 DEVNAME，否则取挂载来源的文件名
        /// </summary>
        private static string DeviceName(RootMount root)
        {
            foreach (string line in ReadFile("/sys/dev/block/" + root.Device + "/uevent").Split('\n'))
            {
                if (line.StartsWith("DEVNAME="))
                {
                    return Path.GetFileName(line.Substring("DEVNAME=".Length).Trim());
                }
            }
            if (root.Source.StartsWith("/dev/"))
            {
                return Path.GetFileName(root.Source);
            }
            return null;
        }

        /// <summary>
        /// 文件系统 UUID：/dev/disk/by-uuid 下指向根设备的链接名
        /// </summary>
        private static string ReadFsUuid(RootMount root)
        {
            const string byUuid = "/dev/disk/by-uuid";
            string devName = DeviceName(root);
            if (string.IsNullOrEmpty(devName) || !Directory.Exists(byUuid))
            {
                return "";
            }
            string[] links = Directory.GetFileSystemEntries(byUuid);
            Array.Sort(links, StringComparer.Ordinal);
            foreach (string link in links)
            {
                string target = ReadLink(link);
                if (!string.IsNullOrEmpty(target) && Path.GetFileName(target) == devName)
                {
                    return Path.GetFileName(link);
                }
            }
            return "";
        }

        /// <summary>
        /// 块设备序列号：/sys/dev/block/主:次 下的 serial（分区取所在磁盘的）
        /// </summary>
        private static string ReadBlockSerial(RootMount root)
        {
            string link = "/sys/dev/block/" + root.Device;
            if (!Directory.Exists(link))
            {
                return "";
            }
            // 先解析链接得到设备目录（..必须在链接解析后再计算），分区的序列号在其上级磁盘目录
            string dir = link;
            string target = ReadLink(link);
            if (!string.IsNullOrEmpty(target))
            {
                dir = Path.GetFullPath(Path.IsPathRooted(target) ? target : Path.Combine("/sys/dev/block", target));
            }
            List<string> dirs = new List<string>();
            dirs.Add(dir);
            if (File.Exists(Path.Combine(dir, "partition")))
            {
                dirs.Insert(0, Path.GetDirectoryName(dir));
            }
            foreach (string d in dirs)
            {
                foreach (string name in new string[] { "serial", "device/serial", "device/wwid" })
                {
                    string value = ReadFile(d + "/" + name);
                    if (value.Length > 0)
                    {
                        return value;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// 根文件系统 ID（statfs 的 f_fsid），由 stat -f -c %i / 取得
        /// </summary>
        private static string ReadFsId()
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo("stat", "-f -c %i /");
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                psi.RedirectStandardError = true;
                psi.CreateNoWindow = true;
                using (Process p = Process.Start(psi))
                {
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit(5000);
                    output = (output ?? "").Trim();
                    if (output.Length > 0 && output.Trim('0').Length > 0)
                    {
                        return output;
                    }
                }
            }
            catch (Exception)
            {
            }
            return "";
        }

        [DllImport("libc", EntryPoint = "readlink", SetLastError = true)]
        private static extern IntPtr readlink(string path, byte[] buffer, IntPtr size);

        /// <summary>
        /// 读取符号链接的目标；不支持时返回 null
        /// </summary>
        private static string ReadLink(string path)
        {
            try
            {
                byte[] buffer = new byte[4096];
                long length = readlink(path, buffer, new IntPtr(buffer.Length)).ToInt64();
                if (length <= 0)
                {
                    return null;
                }
                return Encoding.UTF8.GetString(buffer, 0, (int)length);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 读取文本文件并去掉首尾空白；读不到时返回 ""
        /// </summary>
        private static string ReadFile(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    return File.ReadAllText(path).Trim();
                }
            }
            catch (Exception)
            {
            }
            return "";
        }

        #endregion
    }
}
