/*
 * A named, captioned group of SettingItem entries, held in an IgnoreCaseDictionary exposed
 * read-only through Items.
 */
using Furious.Common;

namespace Selvirio.UI
{
    /// <summary>
    /// 设置分组
    /// </summary>
    public class SettingGroup
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public IgnoreCaseDictionary<SettingItem> Items
        {
            get { return items; }
        }

        readonly IgnoreCaseDictionary<SettingItem> items = new IgnoreCaseDictionary<SettingItem>();
    }
}
