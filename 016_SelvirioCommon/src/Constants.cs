/*
 * Holds shared application constants: company and version strings, lookup keys for database
 * factories and formatters, login background images, and titles loaded from embedded resources.
 * The two title properties let a runtime entry in Global.Instance take precedence over the
 * built-in text, and the full title appends a version that can be replaced the same way.
 */
using System.Drawing;
using Furious.Common;

namespace Selvirio.Common
{
    /// <summary>
    /// 常量。
    /// </summary>
    public static class Constants
    {
        #region 静态(共享)字段
        /// <summary>
        /// 公司或组织名。
        /// </summary>
        public const string Company = "ShangHai Selvirio Co., Ltd";
        /// <summary>
        /// 版权。
        /// </summary>
        public const string Copyright = "Copyright @ Selvirio Corporation 2008 - 2010";
        /// <summary>
        /// 程序集版本。
        /// </summary>
        public const string AssemblyVersion = "7.0.1.2678";
        /// <summary>
        /// 文件版本。
        /// </summary>
        public const string FileVersion = "7.0.1.2678";

        /// <summary>
        /// MsSql数据库工厂键。
        /// </summary>
        public const string MsSqlDbFactoryKey = "MsSql";
        /// <summary>
        /// Firebird数据库工厂键。
        /// </summary>
        public const string FirebirdDbFactoryKey = "Firebird";

        /// <summary>
        /// Basic格式化键。
        /// </summary>
        public const string BasicFormatterKey = "BasicFormatter";
        /// <summary>
        /// GZip格式化键。
        /// </summary>
        public const string GZipFormatterKey = "GZipFormatter";
        #endregion

        /// <summary>
        /// Returns the "RunTitle" entry from Global.Instance, converted with ToString, when that
        /// key is present; otherwise falls back to the embedded ApplicationTitle resource string.
        /// </summary>
        public static string ApplicationTitle
        {
            get
            {
                if (Global.Instance.ContainsKey("RunTitle"))
                    return (Global.Instance["RunTitle"]).ToString();
                else
                    return Properties.Resources.ApplicationTitle;
            }
        }

        public static string ApplicationFullTitle
        {
            get
            {
                string version;
                // A "RunVersion" entry in Global.Instance takes precedence over the compiled
                // AssemblyVersion constant.
                if (Global.Instance.ContainsKey("RunVersion"))
                    version = (Global.Instance["RunVersion"]).ToString();
                else
                    version = AssemblyVersion;
                // Example: with a title of "Demo" and no RunVersion key, the result is "Demo
                // V7.0.1.2678"; with RunVersion "8.0" it is "Demo V8.0".
                return string.Format("{0} V{1}", ApplicationTitle, version);
            }
        }

        #region 登录界面常量
        /// <summary>
        /// 登录界面背景图片。
        /// </summary>
        public static Image LoginBackground = Properties.Resources.LoginForm_Image_Selvirio3;
        /// <summary>
        /// 登录界面背景图片。
        /// </summary>
        public static Image DevLoginBackground = Properties.Resources.LoginForm_Image_Dev3;
        #endregion

        #region 应用程序标题
        /// <summary>
        /// 应用程序标题(常规开发者)。
        /// </summary>
        public static readonly string DevApplicationTitle = Properties.Resources.DevApplicationTitle;
        /// <summary>
        /// 功能操作工具。
        /// </summary>
        public static readonly string FunctionalOperationToolTitle = Properties.Resources.FunctionalOperationToolTitle;
        #endregion
    }
}
