// Written from its callers (MakingLabelLookupForm, LabelDocumentBase, GeneralLabelControlBase, BaseLabelDocumentControl,
// GridViewHelper, SystemConfigForm; 014's LoginWindow): the client's local user settings (GridOrder, GridColor, RememberUser,
// RememberPwd, DefaultPrinter, DefaultRecourdCount), kept as JSON in the user's LabelCloud data folder, and a column helper.
using System.Collections.Generic;
using System.Data;
using System.IO;
using Newtonsoft.Json;
using Selvirio.Common;

namespace Selvirio.UI
{
    public static class ConstantsClient
    {
        private static string LocalUserSettingPath
        {
            get { return Path.Combine(Global.CurrentUserAppDataDir, "LocalUserSetting.json"); }
        }

        /// <summary>
        /// The saved local settings; none saved yet reads as an empty table.
        /// </summary>
        public static IgnoreCaseHashtable GetLocalUserSetting()
        {
            string path = LocalUserSettingPath;
            if (!File.Exists(path))
            {
                return new IgnoreCaseHashtable();
            }
            var values = JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(path));
            return values == null ? new IgnoreCaseHashtable() : new IgnoreCaseHashtable(values);
        }

        public static void SaveLocalUserSetting(IgnoreCaseHashtable setting)
        {
            File.WriteAllText(LocalUserSettingPath, JsonConvert.SerializeObject(setting));
        }

        /// <summary>
        /// Removes the named columns the table has.
        /// </summary>
        public static void RemoveColumns(DataTable table, params string[] columnNames)
        {
            foreach (string columnName in columnNames)
            {
                if (table.Columns.Contains(columnName))
                {
                    table.Columns.Remove(columnName);
                }
            }
        }
    }
}
