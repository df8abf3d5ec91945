// The LabelCloud generation's FunctionalInfo (written from its callers in MdiChildControl, LabelDocumentBase and the
// label controls): the function's key, caption, permissions, extra properties and action groups, over Selvirio.Common
// collections.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Selvirio.Common
{
    public class FunctionalInfo
    {
        private readonly List<ActionInfoGroup> actionGroups = new List<ActionInfoGroup>();
        private readonly IgnoreCaseDictionary<bool> permissions = new IgnoreCaseDictionary<bool>();
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();

        public List<ActionInfoGroup> ActionGroups
        {
            get { return actionGroups; }
        }

        public Guid Id { get; set; }

        public string Key { get; set; }

        public string Caption { get; set; }

        public Image Glyph { get; set; }

        /// <summary>
        /// All actions of all groups by key.
        /// </summary>
        public IgnoreCaseDictionary<ActionInfo> ActionInfos
        {
            get
            {
                IgnoreCaseDictionary<ActionInfo> actionInfos = new IgnoreCaseDictionary<ActionInfo>();

                foreach (var actionGroupInfo in ActionGroups)
                {
                    foreach (KeyValuePair<string, ActionInfo> pair in actionGroupInfo)
                    {
                        actionInfos.Add(pair.Key, pair.Value);
                    }
                }
                return actionInfos;
            }
        }

        public IgnoreCaseHashtable Properties
        {
            get { return properties; }
        }

        public IgnoreCaseDictionary<bool> Permissions
        {
            get { return permissions; }
        }
    }
}
