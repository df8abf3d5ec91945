using System;
using System.IO;
using System.Reflection;
using System.Text;
using IronPython.Hosting;
using Microsoft.Scripting.Hosting;
using Microsoft.Practices.Unity;
using Furious.Properties;

namespace Furious.Common
{
    /// <summary>
    /// 全局变量管理
    /// </summary>
    public class Global
    {
        /// <summary>
        /// One shared instance, since the constructor is private.
        /// </summary>
        public static readonly Global Instance = new Global();
        // One property store for both generations: the newer Selvirio.Common.Global holds it.
        private readonly Selvirio.Common.IgnoreCaseHashtable items = Selvirio.Common.Global.Instance.Properties;
        private object timeLock = new object();

        private Global()
        {
        }

        /// <summary>
        /// 当前执行文件的文件夹
        /// </summary>
        public static string CurrentDirectory
        {
            // CodeBase is a URI string, read as a local path. GetFullPath only probes it, and its
            // result is discarded. Only ArgumentException falls back to BaseDirectory.
            get
            {
                string filePath = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath;
                try
                {
                    Path.GetFullPath(filePath);
                    return Path.GetDirectoryName(filePath);
                }
                catch (ArgumentException)
                {
                    return AppDomain.CurrentDomain.BaseDirectory;
                }
            }
        }

        public IContainerAdapter ContainerAdapter { set; get; }

        /// <summary>
        /// The container the program's start builds: Unity's in the servers (032, 033), the own Furious.Unity
        /// container in the clients (001, 028), whose screens register into it with that container's API.
        /// Each call is bound against the container it holds.
        /// </summary>
        public dynamic UnityContainer { set; get; }

        #region 动态指向的Python引擎
        private ScriptEngine pythonEngine;
        public ScriptEngine PythonEngine
        {
            get
            {
                // Double-checked so the engine and its init script are created once. __Path__ is
                // visible only to the init script's scope.
                if (null == pythonEngine)
                {
                    lock (this)
                    {
                        if (null == pythonEngine)
                        {
                            pythonEngine = Python.CreateEngine();
                            var moduleScope = pythonEngine.CreateScope();
                            moduleScope.SetVariable("__Path__", AppDomain.CurrentDomain.BaseDirectory);//默认加载路径
                            pythonEngine.Execute(Resources.PythonInit, moduleScope);
                        }
                    }
                }
                return pythonEngine;
            }
        }
        #endregion

        public object this[string key]
        {
            set { items[key] = value; }
            get { return items[key]; }
        }

        public bool ContainsKey(string key)
        {
            return items.ContainsKey(key);
        }

        public bool ContainsValue(object value)
        {
            return items.ContainsValue(value);
        }

        public string CurrentKeys
        {
            get { return items.CurrentKeys; }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public static string ByteArrayToHexString(byte[] buffer)
        {
            StringBuilder stringBuilder = new System.Text.StringBuilder();
            //格式化 buffer 
            foreach (byte b in buffer)
            {
                // Always two uppercase digits per byte, e.g. 0x0A gives "0A". An empty buffer
                // gives "".
                string bStr = string.Format("{0:x}", b).PadLeft(2, '0');
                stringBuilder.Append(bStr.ToUpper());
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// 指定对象时间计算（单位：毫秒）
        /// </summary>
        public double TimeCountByKey(string key)
        {
            // The prefix shares the items table with other keys. The first call stores the time
            // and returns 0. Each later call returns the milliseconds since the previous call and
            // restarts the timer.
            string timeKey = "__MELNOMEXTimeCount_" + key;
            if (!ContainsKey(timeKey))
            {
                // The lock only guards the first insert. The later read and update run outside it.
                lock (timeLock)
                {
                    if (!ContainsKey(timeKey))
                    {
                        items[timeKey] = DateTime.Now;
                        return 0;
                    }
                }
            }
            DateTime lastTime = (DateTime)items[timeKey];
            var span = DateTime.Now.Subtract(lastTime);
            items[timeKey] = DateTime.Now;
            return span.TotalMilliseconds;
        }
    }
}
