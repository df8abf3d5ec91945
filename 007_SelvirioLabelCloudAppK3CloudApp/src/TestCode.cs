/*
 * Runs a console exercise. It adds paths to the Python engine's search list, runs
 * scripts/scriptloader.py in a scope where DEBUG is true, and prints every field of each account.
 * It then calls the local service's source-data query five times with fixed login arguments and an
 * XML config. A failure in a single query attempt is swallowed, and any other exception's message
 * is printed.
 */
using Selvirio.Business;
using Selvirio.Common;
using Microsoft.Practices.Unity;
using Microsoft.Scripting.Hosting;
using System;
using System.Collections.Generic;
using System.IO;

namespace Selvirio.LabelCloudApp.K3CloudApp
{
    public class TestCode
    {
        public void Test()
        {
            try
            {
                ScriptEngine pythonEngine = Global.Instance.PythonEngine;
                List<string> sp = new List<string>(pythonEngine.GetSearchPaths());
                // The current directory and its scripts folder are appended so that modules placed
                // there resolve when the loader imports them.
                sp.Add(Global.CurrentDirectory);
                sp.Add(Path.Combine(Global.CurrentDirectory, "scripts"));
                pythonEngine.SetSearchPaths(sp);
                //动态加载带共享变量的python脚本,用ScriptScope解决python脚本字段与方法的共享问题,通常用于IDE环境中
                ScriptScope scope = pythonEngine.CreateScope(new Dictionary<string, object>() { { "DEBUG", true} });
                string sourceFile = Path.Combine(Global.CurrentDirectory, "scripts", "scriptloader.py");
                pythonEngine.ExecuteFile(sourceFile, scope);

                #region
                // Each account is an IgnoreCaseHashtable, and its key/value pairs are printed
                // under a dashed separator.
                foreach (IgnoreCaseHashtable account in Global.Instance.Container.Resolve<ISettingHelper>("LocalObj").GetAccounts())
                {
                    Console.WriteLine("---------------------------");
                    foreach (var pair in account)
                    {
                        Console.WriteLine(string.Format("C#:>{0}:{1}", pair.Key, pair.Value));
                    }
                }
                #endregion
                #region
                IMelnomexService local = Global.Instance.Container.Resolve<IMelnomexService>("LocalObj");
                IgnoreCaseHashtable args = new IgnoreCaseHashtable();
                args["LinkUserTag"] = "001|demo|101.1";
                args["LinkUserPw"] = "<password>";
                string xml = File.ReadAllText(Path.Combine(Global.CurrentDirectory, "configs", "Desktop_基础物料.xml"));
                // All five calls pass the same args and xml. Their results are discarded.
                for (int i = 0; i < 5; i++)
                {
                    try
                    {
                        local.QuerySourceData(args, xml, new IgnoreCaseHashtable());
                    }
                    catch
                    {
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }
    }
}
