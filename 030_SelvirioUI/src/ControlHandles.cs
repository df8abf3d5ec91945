namespace Selvirio.UI {
    /// <summary>
    /// 遍历所有文本框的控件(DevExpress.XtraEditors.&lt;br/&gt;.TextEdit)(DevExpress.XtraEditors.&lt;br/&gt;.MemoEdit)，以便超类在编辑模式下修改其属性值。
    /// </summary>
    /// <param name="updateStatus">超类调用其自类的处理方式</param>
    /// <param name="editModeValue">是否修改为编辑模式</param>
    /// <param name="control">被遍历的当前控件</param>
    /// <param name="findChildControl">查找控件内部的子控件开关</param>
    public delegate void EnumControlHandler(UpdateStatus updateStatus, bool editModeValue, System.Windows.Forms.Control control, ref bool findChildControl);
}
