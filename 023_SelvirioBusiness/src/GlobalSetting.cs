/*
 * Loads key/value settings from a GlobalSettings.properties file on the first lookup and serves
 * them ignoring key case. GetParamValue triggers InitSettings under a lock. InitSettings reads the
 * file line by line and loads $varfile variable files through AppendVarProperties. ReadProperty
 * then substitutes $(name) variables and stores each pair in the shared properties table. Lines
 * are trimmed of spaces and tabs, and blank or '#' lines are skipped.
 */
using System.IO;
using Selvirio.Common;
using log4net;
using System.Text.RegularExpressions;

namespace Selvirio.Business
{
    public static class GlobalSetting
    {
        private static readonly object initLock = new object();
        /// <summary>
        /// Set only after a load that produced at least one property. It is volatile so the
        /// unlocked check sees the value written inside the lock.
        /// </summary>
        private static volatile bool loaded;
        private static readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();
        private static readonly ILog logger = LogManager.GetLogger(typeof(GlobalSetting));

        public static string GetParamValue(string paramName)
        {
            // The outer test skips the lock once loading is done, and the inner test stops a
            // second waiting thread from loading again. If the file is missing or yields nothing,
            // loaded stays false and every call tries again.
            if (!loaded)
            {
                lock (initLock)
                {
                    if (!loaded)
                    {
                        InitSettings();
                        loaded = properties.Count != 0;
                    }
                }
            }

            // A missing key gives an empty string, never null.
            if (!properties.ContainsKey(paramName))
            {
                return string.Empty;
            }
            return properties.GetString(paramName);
        }

        private static void InitSettings()
        {
            string settingLocation = Path.Combine(Global.CurrentDirectory, "configs");
            string settingFileName = Path.Combine(settingLocation, "GlobalSettings.properties");
            // Looks in configs under Global.CurrentDirectory first, then under the application
            // base directory. Whichever folder is used also becomes the base for $varfile paths.
            if (!File.Exists(settingFileName))
            {
                logger.Warn("GlobalSetting: " + settingFileName + " 配置文件不存在");
                settingLocation = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "configs");
                settingFileName = Path.Combine(settingLocation, "GlobalSettings.properties");
            }
            if (!File.Exists(settingFileName))
            {
                logger.Error("GlobalSetting: " + settingFileName + " 配置文件不存在");
                return;
            }
            IgnoreCaseHashtable varProperties = new IgnoreCaseHashtable();
            using (StreamReader reader = File.OpenText(settingFileName))
            {
                while (!reader.EndOfStream)
                {
                    string lineStr = CheckChars(reader.ReadLine());
                    if (string.IsNullOrEmpty(lineStr) || lineStr.StartsWith("#"))
                    {
                        continue;
                    }

                    //load other properties files
                    if (lineStr.StartsWith("$varfile", System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        AppendVarProperties(lineStr, settingLocation, varProperties);
                    }

                    ReadProperty(lineStr, varProperties, properties);
                }
                reader.Close();
            }
        }

        private static void AppendVarProperties(string command, string basePath, IgnoreCaseHashtable varProperties)
        {
            // Splits at the first '=', so "$varfile=vars.properties" loads vars.properties from
            // basePath. A line without '=' is ignored.
            string[] commandParts = command.Split(new[] { '=' }, 2);
            if (commandParts.Length != 2)
            {
                return;
            }
            string filePath = Path.Combine(basePath, commandParts[1]);
            if (!File.Exists(filePath))
            {
                logger.Error("GlobalSetting: " + filePath + " 变量定义文件不存在");
                return;
            }
            using (StreamReader reader = File.OpenText(filePath))
            {
                while (!reader.EndOfStream)
                {
                    string varLine = CheckChars(reader.ReadLine());
                    if (string.IsNullOrEmpty(varLine) || varLine.StartsWith("#"))
                    {
                        continue;
                    }
                    // A bare name defines a variable with an empty value.
                    if (!varLine.Contains("="))
                    {
                        varProperties[varLine] = string.Empty;
                        continue;
                    }
                    string[] varParts = varLine.Split(new[] { '=' }, 2);
                    string varKey = CheckChars(varParts[0]);
                    if (string.IsNullOrWhiteSpace(varKey))
                    {
                        logger.Error("GlobalSetting: $var err! -> " + varLine);
                        continue;
                    }
                    varProperties[varKey] = CheckChars(varParts[1]);
                }
                reader.Close();
            }
        }

        private static void ReadProperty(string lineStr, IgnoreCaseHashtable varProperties, IgnoreCaseHashtable outProperties)
        {
            // With IgnoreCase, this matches one leading character, then letters, then digits, as
            // in $(host1). A name like $(db_host) doesn't match and stays in the text as written.
            Regex regex = new Regex(@"\$\((.[A-Z]*[a-z]*[0-9]*)\)", RegexOptions.IgnoreCase);
            string newLine = lineStr;
            if (regex.IsMatch(lineStr))
            {
                var matches = regex.Matches(lineStr);
                foreach (Match match in matches)
                {
                    string varKey = match.Groups[1].Value;
                    if (!varProperties.ContainsKey(varKey))
                    {
                        // An undefined variable is logged and its $(...) text is left in place.
                        logger.Warn("GlobalSetting: var is not define $(" + varKey + ")");
                        continue;
                    }
                    newLine = newLine.Replace(match.Groups[0].Value, varProperties.GetString(varKey));
                }
            }
            // A line without '=' becomes a key with an empty value. Otherwise only the first '='
            // splits, so values may contain '='. A later key overwrites an earlier one.
            if (!newLine.Contains("="))
            {
                outProperties[newLine] = string.Empty;
                return;
            }
            string[] varParts = newLine.Split(new[] { '=' }, 2);
            string key = CheckChars(varParts[0]);
            if (string.IsNullOrWhiteSpace(key))
            {
                logger.Error("GlobalSetting: property err! -> " + newLine);
                return;
            }
            outProperties[key] = CheckChars(varParts[1]);
        }

        private static string CheckChars(string command)
        {
            // Trims only spaces and tabs, and null stays null.
            return command?.Trim(' ', '\t');
        }
    }
}
