/*
 * Describes an action shown to the user (key, caption, icon, shortcut and tooltip) along with a
 * table of extra properties. An event-args class carries one action, and a group indexes actions
 * by their Key.
 */
using System;
using System.ComponentModel;
using Furious.Common;
using System.Windows.Forms;
using System.Drawing;

namespace Selvirio.Business
{
    public class ActionEventArgs : EventArgs
    {
        private readonly ActionInfo actionInfo;

        public ActionInfo ActionInfo { get { return actionInfo; } }

        public ActionEventArgs(ActionInfo actionInfo)
        {
            this.actionInfo = actionInfo;
        }
    }

    public class ActionInfo
    {
        private readonly IgnoreCaseHashtable properties = new IgnoreCaseHashtable();
        /// <summary>
        /// Starts true, so an action shows its caption in the bar unless the five-argument
        /// constructor or the setter turns it off.
        /// </summary>
        private bool displayCaptionInBar = true;
        private string description;

        /// <summary>
        /// 唯一码
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// 图标
        /// </summary>
        public Image Glyph { get; set; }

        /// <summary>
        /// 快捷键
        /// </summary>
        public Shortcut Shortcut { get; set; }

        /// <summary>
        /// 提示内容
        /// </summary>
        public string Description { 
            get 
            {
                // Falls back to Caption when no description was set or it was set to an empty
                // string. For example, Caption "Save" with no description gives the tooltip
                // "Save".
                if (string.IsNullOrEmpty(description)) 
                { 
                    return Caption; 
                } 

                return description; 
            } 
            set { 
                description = value; 
            } 
        }

        /// <summary>
        /// 是否显示标题栏
        /// </summary>
        public bool DisplayCaptionInBar
        {
            get { return displayCaptionInBar; }
            set { displayCaptionInBar = value; }
        }

        /// <summary>
        /// 扩展属性表
        /// </summary>
        public IgnoreCaseHashtable Properties { get { return properties; } }

        public ActionInfo() { }
        /// <summary>
        /// Leaves Shortcut at its default value and DisplayCaptionInBar at true.
        /// </summary>
        public ActionInfo(string key, string caption, Image glyph)
        {
            Key = key;
            Caption = caption;
            Glyph = glyph;
        }

        public ActionInfo(string key, string caption, Image glyph, Shortcut shortcut)
        {
            Key = key;
            Caption = caption;
            Glyph = glyph;
            Shortcut = shortcut;
        }

        /// <summary>
        /// The only constructor that sets the caption-in-bar flag; it writes the field directly.
        /// </summary>
        public ActionInfo(string key, string caption, Image glyph, Shortcut shortcut, bool displayCaptionInBar)
        {
            Key = key;
            Caption = caption;
            Glyph = glyph;
            Shortcut = shortcut;
            this.displayCaptionInBar = displayCaptionInBar;
        }
    }

    public class ActionInfoGroup : IgnoreCaseDictionary<ActionInfo>
    {
        /// <summary>
        /// Uses the action's Key as the dictionary key, so Key must be set before adding; caption
        /// and the other fields play no part in lookup.
        /// </summary>
        public void Add(ActionInfo actionInfo)
        {
            this.Add(actionInfo.Key, actionInfo);
        }

    }


}
