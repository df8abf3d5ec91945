/*
 * Holds everything a layout needs to be rebuilt: the control, group and data source to work on,
 * plus the saved editor string and a layout stored either as XML or as a binary stream. It is
 * plain storage; DataLayoutBuilder reads and writes each member.
 */
using System.IO;
using DevExpress.XtraDataLayout;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using Furious.Data;

namespace Selvirio.UI
{
    /// <summary>
    /// 数据布局信息
    /// </summary>
    public class LayoutInfo
    {
        /// <summary>
        /// 是否以XML保存布局，否则以二进制流保存
        /// </summary>
        public bool IsXml
        {
            get { return isXml; }
            set { isXml = value; }
        }

        /// <summary>
        /// 编辑框信息字符串
        /// </summary>
        public string EditTypeString
        {
            get
            {
                // Never returns null, so DataLayoutBuilder parses an empty string instead of
                // skipping an unset value.
                return editTypeString ?? string.Empty;

            }
            set { editTypeString = value; }
        }

        /// <summary>
        /// 布局Xml
        /// </summary>
        public string LayoutXml
        {
            get
            {
                // Never returns null; an unset layout reads as an empty string and is treated as
                // nothing to restore.
                return layoutXml ?? string.Empty;

            }
            set { layoutXml = value; }
        }

        /// <summary>
        /// 布局流
        /// </summary>
        public MemoryStream LayoutStream
        {
            // May be null; it is filled only when a layout is saved while IsXml is false.
            get { return layoutStream; }
            set { layoutStream = value; }
        }

        /// <summary>
        /// 智能数据源
        /// </summary>
        public SmartSource SmartSource
        {
            get;
            set;

        }

        /// <summary>
        /// 布局控件
        /// </summary>
        public DataLayoutControl LayoutControl
        {
            get;
            set;

        }

        /// <summary>
        /// 布局组
        /// </summary>
        public LayoutControlGroup LayoutGroup
        {
            get;
            set;

        }



        /// <summary>
        /// 是否使用XML解析
        /// </summary>
        private bool isXml = true;

        /// <summary>
        /// Field string in the form "|field=code=readonly" kept for EditTypeString.
        /// </summary>
        private string editTypeString;

        private string layoutXml;

        private MemoryStream layoutStream;




    }
}
