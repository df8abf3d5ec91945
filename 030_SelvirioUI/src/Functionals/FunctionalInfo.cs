// The LabelCloud generation's FunctionalInfo (written from its callers: MdiChildControl and the label screens read the
// key, id, caption, permissions and action groups; 010's WinFormPage builds it and fills Record with the function's
// record and start arguments), over Selvirio.Common collections.
using System;
using System.Collections.Generic;

namespace Selvirio.Common
{
    public class FunctionalInfo
    {
        private readonly List<ActionInfoGroup> actionGroups = new List<ActionInfoGroup>();
        private readonly IgnoreCaseDictionary<bool> permissions = new IgnoreCaseDictionary<bool>();
        private readonly IgnoreCaseHashtable record = new IgnoreCaseHashtable();

        public List<ActionInfoGroup> ActionGroups
        {
            get { return actionGroups; }
        }

        public Guid Id { get; set; }

        public string Key { get; set; }

        public string Caption { get; set; }

        /// <summary>
        /// The function's record (its fields and start arguments).
        /// </summary>
        public IgnoreCaseHashtable Record
        {
            get { return record; }
        }

        /// <summary>
        /// true: the action key may be used.
        /// </summary>
        public IgnoreCaseDictionary<bool> Permissions
        {
            get { return permissions; }
        }
    }
}
