/*
 * Shows one column's Chinese, Traditional and English titles, its bound field, a check box and a
 * control picker, and hands out shared objects kept in the frame's Properties store by key.
 * RegisterEditors ties each box's EditValue to a field of the same name, after the base
 * registrations. UpdateValue writes the four text boxes directly; those boxes are read-only, so
 * users cannot type into them.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Furious.Data;
namespace Selvirio.UI
{
    /// <summary>
    /// 布局列框架
    /// </summary>
    public partial class LayoutColumnFrame : FrameBase
    {
        /// <summary>
        /// 构造该类的实例。
        /// </summary>
        public LayoutColumnFrame()
        {
            // Builds the panel and its controls; it must run before RegisterEditors, which uses
            // them.
            InitializeComponent();
        }

        /// <summary>
        /// 获取小图标列表。
        /// </summary>
        public ImageCollection ImageSmall
        {
            // Casts the stored entry; an entry of another type makes the cast throw.
            get { return (ImageCollection)Properties["ImageSmall"]; }
        }

        /// <summary>
        /// 数据
        /// </summary>
        public SmartSource ReportSource
        {
            get { return (SmartSource)Properties["ReportSource"]; }
        }

        /// <summary>
        /// 字段
        /// </summary>
        public SmartSource ReportColumnSource
        {
            get { return (SmartSource)Properties["ReportColumnSource"]; }
        }

        /// <summary>
        /// 注册编辑控件。
        /// </summary>
        public override void RegisterEditors()
        {

            // The base registrations come first, then this frame's five controls.
            base.RegisterEditors();

            RegisterEditor("FChsName", "FChsName", "EditValue", txtChsName);
            RegisterEditor("FChtName", "FChtName", "EditValue",txtChtName);
            RegisterEditor("FEnName", "FEnName", "EditValue",txtEnName);
            RegisterEditor("FName", "FName", "EditValue",txtName);
            // Unlike the four text boxes, this check box stays editable.
            RegisterEditor("FIsDisplayColumn", "FIsDisplayColumn", "EditValue", chkReadOnly);
        }

        /// <summary>
        /// 更新中英繁体标题。
        /// </summary>
        /// <param name="chsName">中文标题。</param>
        /// <param name="chtName">繁体标题。</param>
        /// <param name="enName">英文标题。</param>
        /// <param name="name">绑定字段。</param>
        public void UpdateValue(string chsName, string chtName, string enName,string name)
        {
            // Each argument goes to its own box, so callers must pass them in this order: Chinese,
            // Traditional, English, bound field.
            txtChsName.EditValue = chsName;
            txtChtName.EditValue = chtName;
            txtEnName.EditValue = enName;
            txtName.EditValue = name;
        }
    }
}
