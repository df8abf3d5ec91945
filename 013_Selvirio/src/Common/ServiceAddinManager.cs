/*
 * Keeps a list of add-in objects and a list of Python script file names, and runs them together.
 * StartServers calls Start on every entry that implements IServiceAddin and then runs each script
 * from the "scripts" folder under the shared Global Python engine; StopServices calls Stop on
 * those entries. AppendService adds one more add-in to the same list and starts it at once.
 */
using System.Collections.Generic;
using IronPython.Hosting;
using Microsoft.Scripting.Hosting;
using System.IO;

namespace Selvirio.Common
{
    /// <summary>
    /// 服务插件管理
    /// </summary>
    public class ServiceAddinManager : IServiceAddinManager
    {
        /// <summary>
        /// 插件列表
        /// </summary>
        readonly List<object> serviceAddins;
        /// <summary>
        /// Script names relative to the "scripts" folder under Global.CurrentDirectory.
        /// </summary>
        private readonly string[] pythonFiles;

        /// <summary>
        /// 启动服务
        /// </summary>
        public void StartServers()
        {
            if (serviceAddins != null)
            {
                foreach (object simpleServiceAddin in serviceAddins)
                {
                    // Entries that are not IServiceAddin are kept in the list but never started or
                    // stopped.
                    if (simpleServiceAddin is IServiceAddin)
                    {
                        ((IServiceAddin)simpleServiceAddin).Start();
                    }
                }
            }

            if (pythonFiles == null)
            {
                return;
            }

            ScriptEngine engine = Global.Instance.PythonEngine;
            // The search paths are changed on the shared engine, so later scripts anywhere in the
            // process can import from these folders; each call appends both folders again.
            List<string> searchPaths = new List<string>(engine.GetSearchPaths());
            searchPaths.Add(Global.CurrentDirectory);
            searchPaths.Add(Path.Combine(Global.CurrentDirectory, "scripts"));
            engine.SetSearchPaths(searchPaths);

            foreach (string file in pythonFiles)
            {
                // A new scope per script keeps one script's top-level names out of the next, while
                // the engine and search paths are shared.
                ScriptScope scope = engine.CreateScope();
                string pythonFile = Path.Combine(Global.CurrentDirectory, "scripts", file);
                // Scripts run one after another on the calling thread, and an exception in one
                // stops the loop, so later scripts do not run.
                engine.ExecuteFile(pythonFile, scope);
            }
        }

        /// <summary>
        /// 停止服务
        /// </summary>
        public void StopServices()
        {
            if (serviceAddins != null)
            {
                foreach (object simpleServiceAddin in serviceAddins)
                {
                    if (simpleServiceAddin is IServiceAddin)
                    {
                        ((IServiceAddin)simpleServiceAddin).Stop();
                    }
                }
            }
        }

        /// <summary>
        /// 追加并启动服务
        /// </summary>
        public void AppendService(IServiceAddin service)
        {
            serviceAddins.Add(service);
            service.Start();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ServiceAddinManager(object[] serviceAddins, string[] pythonFiles)
        {
            // The array is copied into a new list so AppendService can add to it without touching
            // the caller's array.
            this.serviceAddins = new List<object>(serviceAddins);
            this.pythonFiles = pythonFiles;
        }
    }
}
