/*
 * Provides one process-wide Global instance, built when the type is first used, that holds a
 * case-insensitive property bag, the Unity container and a lazily created IronPython engine,
 * alongside a set of static helpers. The current language code lives in that property bag under
 * "Lang", so the client-side lookup, the JSON language helpers and anything writing
 * Global.Instance["Lang"] all share it, while the server-side lookup reads the language from the
 * current thread's request instead. Language lookups and RegisterInstance resolve through
 * Container, so it must be assigned before they run. The other helpers turn DataRows, DataViews
 * and XML elements into IgnoreCaseHashtable records, build and parse pipe-delimited type strings,
 * compute next sort orders and hex or MD5 strings, resolve registry and AppData paths and load
 * types from assembly files, and they hand machine and license queries to RuntimeCheck.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using log4net;
using log4net.Core;
using Selvirio.Authentication;
using Selvirio.Communication;
using Selvirio.Cryptography;
using Selvirio.Data;
using Selvirio.Formatter;
using Microsoft.Practices.Unity;
using Microsoft.Scripting.Hosting;
using Microsoft.Win32;
using IronPython.Hosting;
using Newtonsoft.Json.Linq;

namespace Selvirio.Common
{
    /// <summary>
    /// 全局对象
    /// </summary>
    public sealed class Global
    {
        /// <summary>
        /// 日志
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(Global));

        /// <summary>
        /// 全局实例
        /// </summary>
        public static readonly Global Instance = new Global();

        /// <summary>
        /// MD5计算器
        /// </summary>
        private static readonly Md5Cryptography Md5 = new Md5Cryptography();

        /// <summary>
        /// Python引擎
        /// </summary>
        private ScriptEngine pythonEngine;

        /// <summary>
        /// 当前工作目录
        /// </summary>
        private static string currentDirectory;

        /// <summary>
        /// 系统全局属性
        /// </summary>
        public IgnoreCaseHashtable Properties => properties;

        /// <summary>
        /// 系统全局属性
        /// </summary>
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();

        /// <summary>
        /// 构造函数
        /// </summary>
        private Global()
        {
            // Runs once, when the single Instance is created, so the process ID is in log4net's
            // global context before any logging through this class.
            GlobalContext.Properties["pid"] = Process.GetCurrentProcess().Id; // 内置记录运行时的进程ID
        }

        /// <summary>
        /// 设置属性
        /// </summary>
        public object this[string key]
        {
            // Reads and writes go straight to the same case-insensitive table exposed by
            // Properties, so "lang" and "Lang" address one entry.
            get { return properties[key]; }
            set { properties[key] = value; }
        }

        /// <summary>
        /// 判断是否存在指定的key
        /// </summary>
        public bool ContainsKey(string key)
        {
            // Matches keys case-insensitively, like the indexer above.
            return properties.ContainsKey(key);
        }

        /// <summary>
        /// 按照条件的锁操作
        /// </summary>
        public static void LockOperation<K, T>(Dictionary<K, T> dicts, K key, bool isContains, Action action, object lockObj)
        {
            // Double-checked test: the cheap check outside the lock skips locking when the
            // condition already fails, and the repeat inside the lock is needed because another
            // thread may have changed the dictionary between the two checks. The action runs only
            // while ContainsKey(key) still equals isContains, e.g. isContains false gives an
            // add-if-absent step that runs at most once for concurrent callers sharing lockObj.
            if (dicts.ContainsKey(key) == isContains)
            {
                lock (lockObj)
                {
                    if (dicts.ContainsKey(key) == isContains)
                    {
                        action();
                    }
                }
            }
        }

        /// <summary>
        /// 按照条件的锁操作
        /// </summary>
        public static void LockOperation<T>(IList<T> dicts, T key, bool isContains, Action action, object lockObj)
        {
            // Same double-checked pattern for a list, using Contains with the element type's
            // default equality.
            if (dicts.Contains(key) == isContains)
            {
                lock (lockObj)
                {
                    if (dicts.Contains(key) == isContains)
                    {
                        action();
                    }
                }
            }
        }

        /// <summary>
        /// IoC的容器
        /// </summary>
        public IUnityContainer Container { get; internal set; }

        /// <summary>
        /// 多语言当前编码
        /// </summary>
        public static string CurrentLangCode
        {
            get
            {
                // On the first read with no language set, "zh-CN" is stored, not just returned, so
                // later reads and the JSON helpers see the same default. A non-string value stored
                // under "Lang" makes the cast below throw.
                if (!Instance.properties.ContainsKey("Lang"))
                {
                    Instance.properties["Lang"] = "zh-CN";
                }
                return (string) Instance.properties["Lang"];
            }
            set
            {
                Instance.properties["Lang"] = value;
            }
        }

        /// <summary>
        /// 切换当前工作目录
        /// </summary>
        public static string CurrentDirectory
        {
            get
            {
                // Cached in a static field after the first call; Assembly.GetCallingAssembly is
                // the assembly of whichever method called this getter, so the first caller decides
                // the directory for the whole process. If the location has no parent directory the
                // result is null and is computed again on the next read.
                if(string.IsNullOrEmpty(currentDirectory))
                {
                    var fileInfo = new FileInfo(Assembly.GetCallingAssembly().Location);
                    currentDirectory = fileInfo.Directory?.FullName;
                }

                return currentDirectory;
            }
        }

        public static string GetLangAtClient(string key)
        {
            // Same lookup with throwError false, so a missing key is left to the language
            // service's non-throwing behaviour.
            return GetLangAtClient(key, false);
        }

        /// <summary>
        /// 客户端国际化
        /// </summary>
        public static string GetLangAtClient(string key, bool throwError)
        {
            // Resolves the service registered under the name "LocalObj" on every call and asks it
            // for the key in CurrentLangCode; Container must already be set.
            return Instance.Container.Resolve<ILangService>("LocalObj").GetStringByLang(CurrentLangCode, key, throwError);
        }

        /// <summary>
        /// 服务端国际化
        /// </summary>
        public static string GetLangAtServer(string key, params object[] arugments)
        {
            // The language comes from the "LangCode" entry of the current thread's request
            // context, falling back to "zh-CN" when there is no request, no context or no entry.
            // The looked-up text is then used as a string.Format pattern, e.g. "Row {0} failed"
            // with argument 5 gives "Row 5 failed". Any failure, such as a missing "ServerObj"
            // registration or a pattern needing more arguments than given, is logged and the key
            // itself is returned unformatted.
            try
            {
                var service = Instance.Container.Resolve<ILangService>("ServerObj");
                Request request = ServicePortal.GetCurrentThreadRequest();
                if (request == null || request.ContextInfo == null || !request.ContextInfo.ContainsKey("LangCode"))
                {
                    return string.Format(service.GetStringByLang("zh-CN", key, false), arugments);
                }
                else
                {
                    return string.Format(service.GetStringByLang(request.ContextInfo.GetValue<string>("LangCode"), key, false), arugments);
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
                return key;
            }
        }

        /// <summary>
        /// 转换图片为字节数组
        /// </summary>
        public static byte[] GetBytesFromImage(Image image)
        {
            // Null maps to null; otherwise the image is always encoded as PNG, whatever its source
            // format.
            if (image == null)
            {
                return null;
            }
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 转换字节图片 为image
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static Image GetImageFromBytes(Byte[] bytes)
        {
            try
            {
                MemoryStream ms = new MemoryStream(bytes);
                {
                    // The stream is left open because GDI+ images built from a stream may need
                    // that stream to stay open for later access. Any
                    // failure, including null bytes, gives null.
                    return Image.FromStream(ms);
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 转换记录集
        /// </summary>
        public static IList<IgnoreCaseHashtable> ConvertRecords(DataTable table)
        {
            IList<IgnoreCaseHashtable> ret = new List<IgnoreCaseHashtable>();
            // Walks DefaultView instead of Rows, so the view's current sort, row filter and
            // row-state filter decide which rows appear and in what order; by default deleted rows
            // are left out.
            foreach (DataRowView view in table.DefaultView)
            {
                ret.Add(ConvertRecord(view.Row));
            }
            return ret;
        }

        /// <summary>
        /// 转换记录集
        /// </summary>
        public static IList<IgnoreCaseHashtable> ConvertRecords(DataView dataView)
        {
            IList<IgnoreCaseHashtable> ret = new List<IgnoreCaseHashtable>();
            foreach (DataRowView view in dataView)
            {
                ret.Add(ConvertRecord(view.Row));
            }
            return ret;
        }

        /// <summary>
        /// 转换记录
        /// </summary>
        public static IgnoreCaseHashtable ConvertRecord(DataRow row, params string[] ignoreField)
        {
            // Ignored names are checked with List.Contains, which is case-sensitive, although the
            // keys in the result are case-insensitive. Cell values are copied as they are, so
            // DBNull stays DBNull.
            IgnoreCaseHashtable ret = new IgnoreCaseHashtable();
            IList<string> fieldList = new List<string>(ignoreField);
            foreach (DataColumn column in row.Table.Columns)
            {
                if (!fieldList.Contains(column.ColumnName))
                {
                    ret[column.ColumnName] = row[column];
                }
            }
            return ret;
        }

        /// <summary>
        /// 转换XML元素
        /// </summary>
        public static IgnoreCaseHashtable ConvertRecord(XmlElement xmlElement)
        {
            IgnoreCaseHashtable ret = new IgnoreCaseHashtable();
            // Each attribute becomes one entry; attribute names that differ only in case end up in
            // one key, with the later attribute's value.
            foreach (XmlAttribute attr in xmlElement.Attributes)
            {
                ret[attr.Name] = attr.Value;
            }
            return ret;
        }

        /// <summary>
        /// 生成类型字符串
        /// </summary>
        public static string ConvertClassType(IgnoreCaseHashtable classTypeArgs)
        {
            // Null or empty input gives an empty string. Otherwise the type name goes first and
            // every other entry is appended as "|key=value", e.g. {__typeName__: "A.B", x: "1"}
            // gives "A.B|x=1", which the string overload below parses back; extra entries follow
            // the table's enumeration order.
            if (classTypeArgs == null || classTypeArgs.Count == 0)
            {
                return string.Empty;
            }

            StringBuilder classTypeBuilder = new StringBuilder(classTypeArgs.GetString("__typeName__"));
            // The "__typeName__" key is skipped here because it is already written first; any
            // "__RAW__" key is skipped as well.
            foreach (var keyValue in classTypeArgs)
            {
                if (!keyValue.Key.Equals("__typeName__") && !keyValue.Key.Equals("__RAW__"))
                {
                    classTypeBuilder.Append($"|{keyValue.Key}={keyValue.Value}");
                }
            }

            return classTypeBuilder.ToString();
        }

        /// <summary>
        /// 解析类型字符串
        /// </summary>
        public static IgnoreCaseHashtable ConvertClassType(string classTypeStr)
        {
            // A string without "|" becomes its own type name, e.g. "A.B" gives __RAW__ and
            // __typeName__ both "A.B". Otherwise the first segment is the type name and each later
            // one is key=value, e.g. "A.B|x=1|y" gives x="1" and y="". Empty segments are dropped,
            // so "A.B||x=1" parses the same, and only the text between the first and second "=" is
            // kept as the value.
            if (string.IsNullOrEmpty(classTypeStr) || classTypeStr.IndexOf("|", StringComparison.Ordinal) == -1)
            {
                return new IgnoreCaseHashtable { { "__RAW__", classTypeStr }, { "__typeName__", classTypeStr } };
            }

            string[] args = classTypeStr.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            IgnoreCaseHashtable ret = new IgnoreCaseHashtable { { "__RAW__", classTypeStr }, { "__typeName__", args[0] } };
            for (int i = 1; i < args.Length; i++)
            {
                string[] keyValue = args[i].Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                ret[keyValue[0]] = keyValue.Length > 1 ? keyValue[1] : string.Empty;
            }

            return ret;
        }

        /// <summary>
        /// 按照父子表模式计算下一条排序序号
        /// </summary>
        public static int GetNextOrder(SmartSource source, string orderFiled)
        {
            // The filter built from the current parent row limits the search to that parent's
            // children, so ordering restarts at 1 under each parent.
            return GetNextOrder(source.CurrentTable, orderFiled, source.CreateCurrentFilterByParentRow());
        }

        /// <summary>
        /// 按照父子表模式计算下一条排序序号
        /// </summary>
        public static int GetNextOrder(SmartSource source)
        {
            // Unlike the overload above, no parent filter is passed, so the maximum is taken over
            // all current rows of the table.
            return GetNextOrder(source.CurrentTable, "FOrder");
        }

        /// <summary>
        /// 计算下一条排序序号
        /// </summary>
        public static int GetNextOrder(DataTable table, string orderField, string filter)
        {
            // Sorting descending on the order field puts the highest value first; only CurrentRows
            // are counted, so deleted rows do not affect the result.
            using (DataView view = new DataView(table, filter, $"{orderField} desc", DataViewRowState.CurrentRows))
            {
                // Top value plus one, with an empty view or a DBNull top value counting as 0, e.g.
                // orders 1, 3, 2 give 4 and an empty table gives 1.
                return (view.Count > 0 && !DBNull.Value.Equals(view[0][orderField]) ? Convert.ToInt32(view[0][orderField]) : 0) + 1;
            }
        }

        /// <summary>
        /// 计算下一条排序序号
        /// </summary>
        public static int GetNextOrder(DataTable table, string orderField)
        {
            return GetNextOrder(table, orderField, string.Empty);
        }

        /// <summary>
        /// 计算下一条排序序号
        /// </summary>
        public static int GetNextOrder(DataTable table)
        {
            return GetNextOrder(table, "FOrder");
        }

        /// <summary>
        /// MD5加密
        /// </summary>
        public static string Md5Signature(string value)
        {
            // Upper-cased so the hex digest can be cut into fixed slices and compared as text by
            // RuntimeCheck.GetMachineCode.
            return Md5.ComputeHash(value).ToUpper();
        }

        /// <summary>
        /// 获取当前授权对象
        /// </summary>
        public static License GetCurrLicense()
        {
            // These four members only forward to the internal RuntimeCheck class so callers
            // outside the assembly can reach it.
            return RuntimeCheck.GetCurrLicense();
        }

        /// <summary>
        /// 获取系统机器码
        /// </summary>
        public static string GetMachineCode()
        {
            return RuntimeCheck.GetMachineCode();
        }

        /// <summary>
        /// 获取系统IP地址
        /// </summary>
        public static string GetIpAddress()
        {
            return RuntimeCheck.GetIpAddress();
        }

        /// <summary>
        /// 获取系统MAC地址
        /// </summary>
        public static string GetMacAddress()
        {
            return RuntimeCheck.GetMacAddress();
        }

        /// <summary>
        /// 获取服务器唯一编码
        /// </summary>
        public static string GetServerMark()
        {
            // Reads "serverId" from this key under HKEY_LOCAL_MACHINE; a missing key or value both
            // end in the SelvirioException below.
            string subKey = "Software\\Selvirio\\LabelCloud";
            RegistryKey localMachine = Registry.LocalMachine;
            RegistryKey rk = localMachine.OpenSubKey(subKey);
            object serverId = rk?.GetValue("serverId");

            if (serverId == null)
            {
                throw new SelvirioException("当前机器未注册");
            }
            return serverId.ToString();
        }

        /// <summary>
        /// 获取管理工具启动路径
        /// </summary>
        public static string DomainContainer2Path
        {
            get
            {
                // The registry value "ManagerToolPath" wins when present and non-empty; otherwise
                // the path is built relative to CurrentDirectory, one folder up in
                // DomainContainer2.
                RegistryKey localKey = Registry.LocalMachine;
                string subKey = "Software\\Selvirio\\LabelCloud";
                RegistryKey rk = localKey.OpenSubKey(subKey);
                string pathStr = string.Empty;

                if (rk != null)
                {
                    pathStr = rk.GetValue("ManagerToolPath", string.Empty).ToString();
                }

                if (string.IsNullOrEmpty(pathStr))
                {
                    pathStr = Path.GetFullPath(Path.Combine(Global.CurrentDirectory, "..\\DomainContainer2\\DomainContainer.exe"));
                }

                return pathStr;
            }
        }

        /// <summary>
        /// 获取当前本机登陆用户的数据存储目录
        /// </summary>
        public static string CurrentUserAppDataDir
        {
            get
            {
                // Creates the LabelCloud folder under the user's local AppData when it is missing,
                // so callers can write into the returned path at once.
                string fullName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "LabelCloud");
                if (!Directory.Exists(fullName))
                {
                    Directory.CreateDirectory(fullName);
                }
                return fullName;
            }
        }
        
        /// <summary>
        /// 获取当前本机的数据存储目录
        /// </summary>
        public static string CurrentAppDataDir
        {
            get
            {
                // Same as above but under the machine-wide application data folder, which
                // CurrentPlugsDir builds on.
                string fullName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "LabelCloud");
                if (!Directory.Exists(fullName))
                {
                    Directory.CreateDirectory(fullName);
                }
                return fullName;
            }
        }

        /// <summary>
        /// 获取当前版本解析插件路径
        /// </summary>
        public static string CurrentPlugsDir
        {
            get
            {
                // Requires a Passport object stored under "Passport" in the global properties;
                // anything else there, or nothing, raises the exception below.
                Passport passpor = Instance.Properties["Passport"] as Passport;
                if (passpor == null)
                {
                    throw new SelvirioException("DomainNumber is null");
                }

                string domain = passpor.properties.GetValue<string>("DomainNumber");
                // Builds <common AppData>\LabelCloud\Domains\<DomainNumber>\Plugins, giving each
                // domain its own plugin folder, and creates it on demand.
                string fullName = Path.Combine(Path.Combine(CurrentAppDataDir, "Domains", domain), "Plugins");
                if (!Directory.Exists(fullName))
                {
                    Directory.CreateDirectory(fullName);
                }
                return fullName;
            }
        }

        /// <summary>
        /// 覆盖一行记录的值
        /// </summary>
        public static void CopyRow(DataRow sourceRow, DataRow targetRow)
        {
            // Driven by the target's columns and matched by name, so target columns missing from
            // the source keep their values and extra source columns are ignored.
            foreach (DataColumn column in targetRow.Table.Columns)
            {
                if (sourceRow.Table.Columns.Contains(column.ColumnName))
                {
                    targetRow[column.ColumnName] = sourceRow[column.ColumnName];
                }
            }
        }

        /// <summary>
        /// 数值转换为指定进制的字符串
        /// </summary>
        public static string HexBinaryConvert(long value, int binary)
        {
            // Repeated division yields digits least significant first, each prepended to the
            // result. Example with 255 in base 16: 255 % 16 = 15 gives "F", 15 % 16 = 15 gives
            // "FF", then 0 ends the loop. Digits above 9 use letters from 'A' (code 65), and a
            // value of 0 returns an empty string, not "0".
            var tempValue = value;
            var sb = string.Empty;
            while (tempValue != 0)
            {
                var itemValue = tempValue % binary;
                if (itemValue <= 9)
                {
                    sb = itemValue + sb;
                }
                else
                {
                    sb = ((char)(65 + itemValue - 10)).ToString() + sb;
                }
                tempValue /= binary;
            }
            return sb;
        }

        /// <summary>
        /// Byte数组转换为16进制字符串
        /// </summary>
        public static string ByteArrayToHexString(IEnumerable<byte> buffer)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var b in buffer)
            {
                // "{b:x}" yields lower-case hex without padding, so each byte is padded to two
                // digits and upper-cased, e.g. 10 gives "a", then "0a", then "0A".
                var str = $"{b:x}".PadLeft(2, '0');
                sb.Append(str.ToUpper());
            }
            return sb.ToString();
        }

        /// <summary>
        /// 转换16进制字符串到二进制数组
        /// </summary>
        public static byte[] HexStringToByteArray(string hexStr)
        {
            // Each two-character pair becomes one byte, e.g. "1F" gives 31. The input needs an
            // even length, since an odd length makes the last pair read past the end and throw;
            // characters that are not digits or letters count as 0.
            byte[] buffer = new byte[hexStr.Length / 2];
            for (int i = 0; i < hexStr.Length; i += 2)
            {
                string s = $"{hexStr[i]}{hexStr[i + 1]}";
                buffer[i / 2] = byte.Parse(HexBinaryConvert(s, 16).ToString());
            }
            return buffer;
        }

        /// <summary>
        /// 将HEX值转换成10进制
        /// </summary>
        public static long HexBinaryConvert(string value, int binary)
        {
            // Reversing puts the least significant digit first so power can grow by the base on
            // each step, e.g. "1F" in base 16 gives 15 * 1 + 1 * 16 = 31. Digits are not checked
            // against the base, so a letter such as 'Z' always adds 35 times its place value.
            var charList = value.ToCharArray();
            Array.Reverse(charList);

            long power = 1;
            // The accumulator is a long, matching the return type.
            long result = 0;
            foreach (var c in charList)
            {
                result += ConvertToInt32(c) * power;
                power *= binary;
            }
            return result;
        }

        /// <summary>
        /// 将字符转换为32位的数值
        /// </summary>
        private static int ConvertToInt32(char c)
        {
            //0~9
            if (c >= 48 && c <= 57)
            {
                // Letters map case-insensitively to 10 through 35, e.g. 'a' (97 - 87) and 'A' (65
                // - 55) both give 10; any other character falls through to 0.
                return c - 48;
            }
            //小写a~z
            if (c >= 97 && c <= 122)
            {
                return c - 87;
            }
            //大写A~Z
            if (c >= 65 && c <= 90)
            {
                return c - 55;
            }

            return 0;
        }

        /// <summary>
        /// 生成16个进制的GUID
        /// </summary>
        public static string GenerateGuid16String(Guid guid)
        {
            // Multiplies each byte of the GUID plus one into a long, subtracts the current tick
            // count and formats the difference as lower-case hex; because the clock enters the
            // value, the same GUID gives a different string on each call.
            long ret = 1;
            foreach (var i in guid.ToByteArray())
            {
                ret *= i + 1;
            }
            return $"{(ret - DateTime.Now.Ticks):x}";
        }

        /// <summary>
        /// 转换字符串到对象类型
        /// </summary>
        public static Type ConvertType(string typeStr)
        {
            return ConvertType(typeStr, typeof(string));
        }

        /// <summary>
        /// 转换字符串到对象类型
        /// </summary>
        public static Type ConvertType(string typeStr, Type defaultType)
        {
            // Type.GetType with throwOnError false returns null for a name it cannot resolve,
            // which is replaced by the default type.
            return Type.GetType(typeStr, false) ?? defaultType;
        }

        /// <summary>
        /// 根据类型全名获取类型
        /// </summary>
        public static Type GetAssemblyType(string typeFullStr)
        {
            // First tries normal type resolution; if that fails the name is treated as "TypeName,
            // AssemblyName", any further comma-separated parts are ignored, and the assembly is
            // loaded from disk. The type lookup inside that assembly ignores case, and a name
            // without a comma raises "error type name".
            Type ret = Type.GetType(typeFullStr, false);
            if (ret != null)
            {
                return ret;
            }

            string[] fields = typeFullStr.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length < 2)
            {
                throw new SelvirioException("error type name");
            }

            var assemblyName = fields[1].Trim();
            var assembly = GetAssembly(assemblyName);
            return assembly?.GetType(fields[0].Trim(), false, true);
        }

        /// <summary>
        /// 加载程序集
        /// </summary>
        private static Assembly GetAssembly(string assemblyName)
        {
            // Searches CurrentDirectory first, then each ';'-separated entry of the domain's
            // private bin path, trying "<name>.dll" before "<name>.exe" in each folder; the first
            // existing file is loaded with Assembly.LoadFile, and null is returned when none is
            // found.
            string binPath = AppDomain.CurrentDomain.GetData("PRIVATE_BINPATH") as string;

            List<string> pathes = new List<string> { CurrentDirectory };
            if (!string.IsNullOrEmpty(binPath))
            {
                var fileArr = binPath.Split(new[] { ';' });
                pathes.AddRange(fileArr);
            }

            foreach (string fileDir in pathes)
            {
                string fileName = Path.Combine(fileDir, assemblyName + ".dll");
                if (File.Exists(fileName))
                {
                    return Assembly.LoadFile(fileName);
                }
                fileName = Path.Combine(fileDir, assemblyName + ".exe");
                if (File.Exists(fileName))
                {
                    return Assembly.LoadFile(fileName);
                }
            }
            return null;
        }

        /// <summary>
        /// Python执行引擎
        /// </summary>
        public ScriptEngine PythonEngine
        {
            get
            {
                // Lazy creation with a second check under the lock so concurrent first callers
                // share one engine; the engine and its search paths are shared by every user of
                // PythonEngine, such as ServiceAddinManager.
                if (pythonEngine == null)
                {
                    lock (this)
                    {
                        if (pythonEngine == null)
                        {
                            pythonEngine = Python.CreateEngine();
                        }
                    }
                }
                return pythonEngine;
            }
        }

        /// <summary>
        /// 计算记录的Hash值
        /// </summary>
        public static string ComputeRecordHash(DataRow record, params string[] ignoreFields)
        {
            // Serializes every column not ignored, in column order, into one stream and hashes the
            // whole stream with MD5, so column order is part of the hash; the digest is returned
            // as upper-case hex.
            var fieldList = new List<string>(ignoreFields);
            using (MemoryStream stream = new MemoryStream())
            {
                foreach (DataColumn column in record.Table.Columns)
                {
                    if (!fieldList.Contains(column.ColumnName))
                    {
                        Serialization.Instance.WriteToSteam(stream, record[column.ColumnName]);
                    }
                }

                return ByteArrayToHexString(ComputeHash(stream.ToArray()));
            }
        }

        /// <summary>
        /// 计算记录的Hash值
        /// </summary>
        public static string ComputeRecordHash(IgnoreCaseHashtable record, params string[] ignoreFields)
        {
            var fieldList = new List<string>(ignoreFields);
            using (MemoryStream stream = new MemoryStream())
            {
                // Entries are written in the table's enumeration order, so this hash is comparable
                // only between tables that enumerate their keys in the same order.
                foreach (var entry in record)
                {
                    if (!fieldList.Contains(entry.Key))
                    {
                        Serialization.Instance.WriteToSteam(stream, record[entry.Key]);
                    }
                }

                return ByteArrayToHexString(ComputeHash(stream.ToArray()));
            }
        }

        /// <summary>
        /// 计算Hash值
        /// </summary>
        private static byte[] ComputeHash(byte[] sources)
        {
            // A new MD5 algorithm instance is created by name on each call.
            return HashAlgorithm.Create("md5")?.ComputeHash(sources);
        }

        /// <summary>
        /// 绑定Unity服务
        /// </summary>
        public void RegisterInstance(Type interfaceType, string serviceName, object instance)
        {
            // Registers under both the interface type and the given name, which is how named
            // lookups such as "LocalObj" and "ServerObj" are found; Container must be set first.
            Container.RegisterInstance(interfaceType, serviceName, instance);
        }

        /// <summary>
        /// 获取JSON里的语言文字
        /// </summary>
        public static string GetLanguageForJson(string jsonStr)
        {
            return GetLanguageForJson(jsonStr, CurrentLangCode);
        }

        /// <summary>
        /// 获取JSON里的语言文字
        /// </summary>
        public static string GetLanguageForJson(string jsonStr, string langCode)
        {
            // The JSON holds one string per language code, e.g. {"zh-CN":"名称","en-US":"Name"} with
            // "en-US" gives "Name". Null, empty or a missing code give an empty string; text that
            // is not a JSON object makes JObject.Parse throw.
            if (string.IsNullOrEmpty(jsonStr))
            {
                return string.Empty;
            }

            JObject json = JObject.Parse(jsonStr);
            if (json[langCode] == null)
            {
                return string.Empty;
            }

            return json[langCode].Value<string>();
        }

        /// <summary>
        /// 设置JSON里的语言文字
        /// </summary>
        public static string SetLanguageForJson(string jsonStr, string value)
        {
            return SetLanguageForJson(jsonStr, CurrentLangCode, value);
        }

        /// <summary>
        /// 设置JSON里的语言文字
        /// </summary>
        public static string SetLanguageForJson(string jsonStr, string langCode, string value)
        {
            // Null or empty input starts a new object, so a null string with "en-US" and "Name"
            // gives {"en-US":"Name"}; existing codes are kept and the output is written without
            // indentation.
            JObject json = string.IsNullOrEmpty(jsonStr) ? new JObject() : JObject.Parse(jsonStr);
            if (json[langCode] == null)
            {
                json.Add(langCode, value);
            }
            else
            {
                json[langCode] = value;
            }

            return json.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// 转换XML节点属性为HASHTABLE
        /// </summary>
        public static IgnoreCaseHashtable ConvertXmlNodeToHashtable(XmlElement node)
        {
            return ConvertXmlNodeToHashtable(node, true);
        }

        /// <summary>
        /// 转换XML节点集合为HASHTABLE集合
        /// </summary>
        public static IList<IgnoreCaseHashtable> ConvertXmlNodesToHashtable(XmlElement rootNode, string xpath)
        {
            return ConvertXmlNodesToHashtable(rootNode, xpath, true);
        }

        /// <summary>
        /// 转换XML节点属性为HASHTABLE
        /// </summary>
        public static IgnoreCaseHashtable ConvertXmlNodeToHashtable(XmlElement node, bool addXmlNode)
        {
            // A null node gives an empty table. "_NameTag" and "_xml" are written before the
            // attributes, so an attribute whose name matches either key, in any case, overwrites
            // it.
            IgnoreCaseHashtable ret = new IgnoreCaseHashtable();
            if (node == null)
            {
                return ret;
            }
            ret["_NameTag"] = node.Name;

            if (addXmlNode)
            {
                ret["_xml"] = node;
            }

            foreach (XmlAttribute attr in node.Attributes)
            {
                ret[attr.Name] = attr.Value;
            }
            return ret;
        }

        /// <summary>
        /// 转换XML节点集合为HASHTABLE集合
        /// </summary>
        public static IList<IgnoreCaseHashtable> ConvertXmlNodesToHashtable(XmlElement rootNode, string xpath, bool addXmlNode)
        {
            IList<IgnoreCaseHashtable> ret = new List<IgnoreCaseHashtable>();
            // The XPath is evaluated relative to rootNode; matches that are not elements, such as
            // attributes or text nodes, are skipped.
            foreach (XmlNode node in rootNode.SelectNodes(xpath))
            {
                if (node.NodeType != XmlNodeType.Element)
                {
                    continue;
                }

                ret.Add(ConvertXmlNodeToHashtable((XmlElement)node, addXmlNode));
            }
            return ret;
        }
    }
}
