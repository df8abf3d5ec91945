// The LabelCloud generation's action contracts (written from the callers of MdiChildControl, LabelDocumentBase and the
// plug-ins): the same shape as Selvirio.Business.ActionInfo of the Furious generation, over Selvirio.Common collections
// and with the shortcut as Keys.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selvirio.Common
{
    /// <summary>
    /// Handlers receive the fired action through ActionEventArgs, so one handler can serve several
    /// actions by checking its Key.
    /// </summary>
    public delegate void ActionHandler(object sender, ActionEventArgs e);

    public class ActionEventArgs : EventArgs
    {
        /// <summary>
        /// Set once in the constructor and exposed read-only, so an event argument always carries
        /// the action it was raised with.
        /// </summary>
        private readonly ActionInfo actionInfo;

        public ActionInfo ActionInfo { get { return actionInfo; } }

        public ActionEventArgs(ActionInfo actionInfo)
        {
            this.actionInfo = actionInfo;
        }
    }

    public class ActionInfo
    {
        /// <summary>
        /// Created once for each action and exposed only through a getter, so callers add entries
        /// to this table but cannot replace it.
        /// </summary>
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();
        /// <summary>
        /// Defaults to true, so a bar shows the caption unless a caller turns it off.
        /// </summary>
        private bool displayCaptionInBar = true;
        private string description;

        public string Key { get; set; }

        public string Caption { get; set; }

        public Image Glyph { get; set; }

        public Keys Shortcut { get; set; }

        public string Description
        {
            get
            {
                // A null or empty description falls back to Caption. For example, with Caption
                // "Print" and Description set to "", the getter returns "Print".
                if (string.IsNullOrEmpty(description))
                {
                    return Caption;
                }

                return description;
            }
            set
            {
                description = value;
            }
        }

        public bool DisplayCaptionInBar
        {
            get { return displayCaptionInBar; }
            set { displayCaptionInBar = value; }
        }

        public IgnoreCaseHashtable Properties { get { return properties; } }
    }

    public class ActionInfoGroup : IgnoreCaseDictionary<ActionInfo>
    {
        public void Add(ActionInfo actionInfo)
        {
            // The action's own Key is used as the dictionary key. This two-argument call resolves
            // to the base Add, not back to this method, and a null actionInfo fails when Key is
            // read.
            this.Add(actionInfo.Key, actionInfo);
        }
    }
}
