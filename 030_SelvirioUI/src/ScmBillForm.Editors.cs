/*
 * Builds and drives the editor rows of a bill-entry form, moving values between the current record
 * (a case-insensitive hashtable) and its TextBox or DateTimePicker editors and setting which
 * editors are read-only. CreateEditorRow adds each row and registers it in the editors map, which
 * the other methods iterate. UpdateCurrentEditors sets editor states first and values second. For
 * quantity editors tied to quality or protect field types, on bill types ±1 to ±3 and with a
 * container or deducted barcode record, UpdateEditorFromRecord attaches a small capacity panel
 * beside the editor. Attaching or detaching that panel shrinks or restores the neighbouring
 * control, locks related stock and supplier editors, and hooks focus handlers that reject
 * quantities above the stored capacity. The canRaiseEditorChanged flag, the _containerPanels map
 * keyed by column name, and "___key___" entries written into CurrentRecord are the shared state.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Furious;
using Furious.Common;
using Selvirio.Business;
using Selvirio.Business.Terminals;
using Selvirio.Common;
using System.Drawing;
using System.Collections.Generic;
using Selvirio.UI.Properties;
using IgnoreCaseHashtable = Furious.Common.IgnoreCaseHashtable;

namespace Selvirio.UI
{
    /// <summary>
    /// 生鲜录入单基类
    /// 需要实现编辑器值键入事件
    /// </summary>
    public partial class ScmBillForm : ChildForm
    {
        /// <summary>
        /// 是否激活容器条码内容
        /// </summary>
        /// <param name="isActive"></param>
        private void ContainerActiveChange(bool isActive)
        {
            // With isActive true, this locks editors while a container-barcode record is shown;
            // with false, it hands each editor back to EnableControlEditorStatus. Without a
            // current record it does nothing.
            if (CurrentRecord == null) return;
            if (isActive)
            {
                // Quality and protect field types are skipped, the same pair
                // GetCurrentBillQualityFieldTypes returns for choosing which quantity editors
                // carry a capacity panel.
                List<int> notEmptyLimit = new List<int>(new[] { (int)EditorFieldType.Quality, (int)EditorFieldType.Protect });
                List<int> stockfieldTypes = new List<int>(GetCurrentBillStockAndSPFieldTypes());
                // Stock and supplier field types for the bill type go through SetEditorCanUse with
                // the lookup link disabled; other positive field types only toggle read-only;
                // types of zero or below are left alone. Both calls in this method pass false.
                Action<int, Control, bool> SetControlCanuse = (fieldType, control, enabled) =>
                {
                    if (stockfieldTypes.Contains(fieldType))
                    {
                        SetEditorCanUse(control, enabled, true);
                    }
                    else if (fieldType > 0)
                    {
                        SetControlReadonly(control, !enabled);
                    }
                };
                foreach (var varEditor in editors)
                {
                    // An editor without a mapped detail column has no field type and is not
                    // touched.
                    if (varEditor.Key.ValueColumn.MappingDetailColumn == null) continue;
                    int fieldType = Convert.ToInt32(varEditor.Key.ValueColumn.MappingDetailColumn.Properites["FFieldType"]);
                    if (notEmptyLimit.Contains(fieldType)) continue;
                    bool isEmptyStock = IsEmptyStock(CurrentRecord["FBarcodeStockId"]);
                    switch (Math.Abs(CurrentSetting.CurrentBillType))
                    {
                        // For bill type ±2 with RobFlag 2, a primary quantity at or below
                        // 0.00000001 (zero or negative) locks the editor; types ±1 and ±3 add
                        // nothing here.
                        case 2:
                            if (CurrentSetting.CurrentLink.RobFlag == 2)
                            {
                                string qtyColumnName = PrimarySummaryColumn.BufferColumnName;
                                decimal qty = TerminalRecords.GetRecordFloatValue(CurrentRecord, qtyColumnName);
                                if (qty <= 0.00000001M)
                                {
                                    SetControlCanuse.Invoke(fieldType, varEditor.Value, false);
                                }
                            }
                            break;
                        case 1:
                            break;
                        case 3:
                            break;
                    }
                    // A non-empty barcode stock id locks the editor whatever the bill-type branch
                    // decided; this branch only locks, and unlocking comes from a call with false.
                    if (!isEmptyStock)
                    {
                        SetControlCanuse.Invoke(fieldType, varEditor.Value, false);
                    }
                }
            }
            else if (CurrentRecord != null)
            {
                // EnableControlEditorStatus only adjusts TextBox editors of detail columns, so
                // other editors keep the state the lock gave them.
                foreach (var varEditor in editors)
                {
                    EnableControlEditorStatus(varEditor.Value, CurrentRecord);
                }
            }
        }
        /// <summary>
        /// 获取与库存和供应商相关的字段类型
        /// </summary>
        /// <returns></returns>
        protected int[] GetCurrentBillStockAndSPFieldTypes()
        {
            // The sign of the bill type is ignored, so -1 and 1 both give the outbound pair, ±2
            // and ±3 the inbound pair, and any other value an empty array that matches no field
            // type.
            switch (Math.Abs(CurrentSetting.CurrentBillType))
            {
                case 1:
                    return new[] { (int)EditorFieldType.OutStock, (int)EditorFieldType.OutSP };
                case 2:
                case 3:
                    return new[] { (int)EditorFieldType.InboundStock, (int)EditorFieldType.InboundSP };
                default:
                    return new int[0];
            }
        }
        /// <summary>
        /// 获取与素质有关的字段类型
        /// </summary>
        /// <returns></returns>
        protected int[] GetCurrentBillQualityFieldTypes()
        {
            // UpdateEditorFromRecord uses this pair to pick which quantity editors get a capacity
            // panel.
            return new[] { (int)EditorFieldType.Quality, (int)EditorFieldType.Protect };
        }

        private string FormatBackupKey(string key)
        {
            // Wraps the key in three underscores on each side, e.g. "FQty" becomes "___FQty___";
            // such keys keep side values (capacity, focus backup) in the record next to its real
            // columns.
            return string.Format("___{0}___", key);
        }
        private string GetControlBindField(Control ctl)
        {
            // Scans every container panel for the one whose value control is ctl and returns its
            // column key, or an empty string if none matches.
            string bingField = string.Empty;
            foreach (var varPanel in _containerPanels)
            {
                if (ReferenceEquals(varPanel.Value.ValueControl, ctl))
                {
                    bingField = varPanel.Key;
                }
            }
            return bingField;
        }
        private void OutGotFocus(object sender, EventArgs e)
        {
            // Read-only text boxes take no backup, matching OutLostFocus which skips them too.
            if (sender is TextBox && ((TextBox)sender).ReadOnly) return;
            if (CurrentRecord == null) return;
            string bindField = GetControlBindField((Control)sender);
            // Saves the text at focus under e.g. "___backupFQty___" so OutLostFocus can restore it
            // when the new entry is rejected.
            CurrentRecord[FormatBackupKey(string.Format("backup{0}", bindField))] = ((Control)sender).Text;
        }
        private void OutLostFocus(object sender, EventArgs e)
        {
            if (sender is TextBox && ((TextBox)sender).ReadOnly) return;
            if (CurrentRecord == null) return;
            Control ctl = ((Control)sender);
            string bindField = GetControlBindField(ctl);
            string oldValue = CurrentRecord[FormatBackupKey(string.Format("backup{0}", bindField))] + "";
            // Empty or non-numeric text is kept as typed, with no capacity check.
            if (string.IsNullOrEmpty(ctl.Text)) return;
            if (!float.TryParse(ctl.Text, out float ctlValue)) return;
            // The cap is the value RefreshContainerInfo shows in the panel, stored under
            // "___<column>___"; a missing value converts to 0, so any positive entry is then
            // rejected. E.g. cap 10 and entry 12 shows the message and puts back the text saved at
            // focus.
            float ctlSouceValue = Convert.ToSingle(CurrentRecord[FormatBackupKey(bindField)]);
            if (ctlValue > ctlSouceValue)
            {
                LtMessageBox.MessageInfo(Resources.ScmBillForm_OutLostFocus_QtyOver);
                ctl.Text = oldValue;
                EditorInfo editInfo = null;
                // Picks the EditorInfo whose control is the editor that lost focus, and the record
                // is rewritten from that editor.
                foreach (var varBarEditor in editors)
                {
                    if (ReferenceEquals(varBarEditor.Value, ctl))
                    {
                        editInfo = varBarEditor.Key;
                        break;
                    }
                }
                // Rewrites the record from the restored text so record and editor agree, then
                // returns focus to the editor.
                UpdateCurrentRecord(new[] { editInfo }, CurrentRecord);
                ctl.Focus();
            }
        }

        private void ForeachContainerBindControls(Action<KeyValuePair<EditorInfo, Control>> eachRun)
        {
            // Runs nothing unless the bill type is ±1 to ±3; otherwise the callback gets each
            // editor whose value column sums quantity.
            if (!CanUseContainerBarcode()) return;
            foreach (var varEditor in editors)
            {
                if (varEditor.Key.ValueColumn.Summary == SummaryType.Qty)
                {
                    eachRun.Invoke(varEditor);
                }
            }

        }
        /// <summary>
        /// 重新更新容器条码信息
        /// </summary>
        /// <param name="containerPanel"></param>
        /// <param name="bindField"></param>
        private void RefreshContainerInfo(Panel containerPanel, string bindField)
        {
            // When the panel is attached, this lays it out beside its editor row and hooks the
            // focus handlers; when detached, it restores the row and unhooks them. ParentChanged
            // and UpdateEditorFromRecord both call it.
            ContainerBarcodeUiInfo containerInfo = _containerPanels[bindField];
            Action<int> restoreLayout = prevWidth =>
            {
                // Restores the neighbour to the width saved in the panel's Tag at first placement;
                // the argument is not used.
                IgnoreCaseHashtable oldValues = (IgnoreCaseHashtable)containerPanel.Tag;
                Control PrevControl = (Control)oldValues["PrevControl"];
                int PrevControlWidth = (int)oldValues["PrevControlWidth"];
                PrevControl.Width = PrevControlWidth;
            };
            Action<string, bool> registerLost = (key, isRegister) =>
            {
                ContainerBarcodeUiInfo info = _containerPanels[key];
                // IsAddValueControlEvent stops the handlers from being attached twice, which would
                // run the cap check twice per focus change.
                bool isAddEvent = info.IsAddValueControlEvent;
                if (!isAddEvent && isRegister)
                {
                    info.ValueControl.GotFocus += OutGotFocus;
                    info.ValueControl.LostFocus += OutLostFocus;
                    info.IsAddValueControlEvent = true;
                    // A control that already has focus raises no GotFocus, so the backup is taken
                    // here instead.
                    if (info.ValueControl.Focused)
                    {
                        OutGotFocus(info.ValueControl, EventArgs.Empty);
                    }
                }
                else if (!isRegister)
                {
                    info.ValueControl.GotFocus -= OutGotFocus;
                    info.ValueControl.LostFocus -= OutLostFocus;
                    info.IsAddValueControlEvent = false;
                }
            };
            Panel p = containerPanel;
            // A detached panel is hidden, its neighbour's width restored once, and the layout flag
            // and Tag cleared so the next attach measures afresh.
            if (p.Parent == null)
            {
                p.Visible = false;
                if (p.Tag != null)
                {
                    restoreLayout.Invoke(0);
                    containerInfo.IsEditDefaultLayout = false;
                    p.Tag = null;
                }
                if (CurrentSetting.CurrentBillType == 0) return;
                switch (Math.Abs(CurrentSetting.CurrentBillType))
                {
                    case 1:
                    case 2:
                    case 3:
                        // On bill types ±1 to ±3 the handlers of every container panel are
                        // unhooked, not only this one; bill type 0 leaves them as they are.
                        foreach (var varPanel in _containerPanels)
                        {
                            if (varPanel.Value.IsAddValueControlEvent)
                            {
                                registerLost.Invoke(varPanel.Key, false);
                            }
                        }
                        break;
                }
                return;
            }
            Control beforeActionControl = null;
            int maxCellLeft = -1;
            int cellWidth = p.Parent.ClientSize.Width;
            int maxWidth = cellWidth;
            // The sibling with the greatest Left, the right-most control other than the panel,
            // becomes the neighbour. maxWidth is the client width minus the previous right-most
            // candidate's width minus 3; for a label-then-editor row that is e.g. 300 - 60 - 3 =
            // 237.
            foreach (Control ctl in p.Parent.Controls)
            {
                if (!ReferenceEquals(ctl, p) && ctl.Left > maxCellLeft)
                {
                    if (beforeActionControl != null)
                    {
                        maxWidth = cellWidth - beforeActionControl.Width - 3;
                    }
                    beforeActionControl = ctl;
                    maxCellLeft = ctl.Left;
                }
            }
            if (beforeActionControl == null)
            {
                // A parent holding no other control gives the panel nothing to sit beside, so this
                // throws.
                throw new Exception(Resources.ScmBillForm_RefreshContainerInfo_CantFindInfo);
            }
            // The neighbour and its width are saved only before the first placement, so later
            // refreshes don't overwrite the width restored on detach.
            if (!containerInfo.IsEditDefaultLayout)
            {
                IgnoreCaseHashtable oldValues = new IgnoreCaseHashtable();
                oldValues["PrevControl"] = beforeActionControl;
                oldValues["PrevControlWidth"] = beforeActionControl.Width;
                p.Tag = oldValues;
            }
            //如果本身控件的宽度大于最大可以的宽度，按最大可用宽度计算
            if (beforeActionControl.Width > maxWidth)
            {
                beforeActionControl.Width = maxWidth;
            }
            if (CurrentSetting.CurrentBillType != 0)
            {
                // A missing FBarcodeType counts as 0, which is neither container nor deducted, so
                // no handlers are hooked.
                int barcodeType = CurrentRecord["FBarcodeType"] != null ? Convert.ToInt32(CurrentRecord["FBarcodeType"]) : 0;
                ContainerBarcodeUiInfo uiInfo = _containerPanels[bindField];
                // Container and deducted barcodes share one rule: bill type ±1 hooks the cap check
                // when RobFlag is 2, ±2 when RobFlag is 1, ±3 always.
                if (barcodeType == (int)BarcodeType.Container)
                {
                    switch (Math.Abs(CurrentSetting.CurrentBillType))
                    {
                        case 1:
                            if (CurrentSetting.CurrentLink.RobFlag == 2 && !uiInfo.IsAddValueControlEvent)
                            {
                                registerLost.Invoke(bindField, true);
                            }
                            break;
                        case 2:
                            if (CurrentSetting.CurrentLink.RobFlag == 1 && !uiInfo.IsAddValueControlEvent)
                            {
                                registerLost.Invoke(bindField, true);
                            }
                            break;
                        case 3:
                            if (!uiInfo.IsAddValueControlEvent)
                            {
                                registerLost.Invoke(bindField, true);
                            }
                            break;
                    }
                }
                else if (barcodeType == (int)BarcodeType.Deducted)
                {
                    switch (Math.Abs(CurrentSetting.CurrentBillType))
                    {
                        case 1:
                            if (CurrentSetting.CurrentLink.RobFlag == 2 && !uiInfo.IsAddValueControlEvent)
                            {
                                registerLost.Invoke(bindField, true);
                            }
                            break;
                        case 2:
                            if (CurrentSetting.CurrentLink.RobFlag == 1 && !uiInfo.IsAddValueControlEvent)
                            {
                                registerLost.Invoke(bindField, true);
                            }
                            break;
                        case 3:
                            if (!uiInfo.IsAddValueControlEvent)
                            {
                                registerLost.Invoke(bindField, true);
                            }
                            break;
                    }
                }
            }
            // Controls[1] is the read-only text box CreateContainerPanel adds after the label; it
            // shows the capacity from the "___<column>___" key, or empty text when that key is
            // missing.
            p.Controls[1].Text = CurrentRecord[FormatBackupKey(bindField)] + "";
            if (!containerInfo.IsEditDefaultLayout)
            {
                // Places the panel so its right edge sits one pixel past the neighbour's and
                // shrinks the neighbour to end where the panel starts; neighbour Left 63 and Width
                // 231 with a 109-wide panel give panel Left 186 and neighbour Width 123.
                p.Left = beforeActionControl.Left + (beforeActionControl.Width - p.Width) + 1;
                p.Top = beforeActionControl.Top;
                beforeActionControl.Width = p.Left - beforeActionControl.Left;
                p.Visible = true;
                p.BringToFront();
                containerInfo.IsEditDefaultLayout = true;
            }
        }
        /// <summary>
        /// 创建容器条码面板
        /// </summary>
        /// <param name="bindField"></param>
        /// <returns></returns>
        protected virtual Panel CreateContainerPanel(string bindField)
        {
            Panel containerpanel = new Panel();
            // Child order matters: the label goes in first and the text box second, since
            // RefreshContainerInfo writes to Controls[1].
            Label lb1 = new Label { Text = Resources.ScmBillForm_CreateContainerPanel_Capacity, Width = 35, Font = new Font("宋体", 9, FontStyle.Regular), Location = new Point(0, 0) };
            TextBox tbValue = new TextBox { ReadOnly = true, Width = 70, Font = lb1.Font, Location = new Point(lb1.Left + lb1.Width + 1, lb1.Top) };
            lb1.Top = 3;
            containerpanel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Size uses the text box's first Left of 36, so the panel is 36 + 70 + 3 = 109 wide;
            // the text box is moved to Left 37 afterwards.
            containerpanel.Size = new Size(tbValue.Left + tbValue.Width + 3, Math.Max(lb1.Height, tbValue.Height));
            containerpanel.Controls.Add(lb1);
            containerpanel.Controls.Add(tbValue);
            lb1.Left = 0;
            tbValue.Left = lb1.Width + lb1.Left + 2;
            // Adding the panel to a parent or removing it runs RefreshContainerInfo, which is how
            // UpdateEditorFromRecord's Parent changes lay out or restore the row.
            containerpanel.ParentChanged += (sender, e) => RefreshContainerInfo(containerpanel, bindField);
            return containerpanel;
        }
        /// <summary>
        /// 是否控件是需要根据值更改的控件
        /// </summary>
        /// <param name="ctl"></param>
        /// <returns></returns>
        protected bool IsDataControl(Control ctl)
        {
            return ctl is TextBox || ctl is ComboBox;
        }
        /// <summary>
        /// 是否是容器条码单据
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        protected bool IsContainerBarcodeRecord(IgnoreCaseHashtable record)
        {
            // A null record or one without FBarcodeType is not a container record; otherwise the
            // value must convert to an int.
            if (record == null || record.ContainsKey("FBarcodeType") == false) return false;
            return IsContainerBarcodeType(Convert.ToInt32(record["FBarcodeType"]));
        }
        /// <summary>
        /// 是否容器条码录入单据
        /// </summary>
        /// <param name="barcodeType"></param>
        /// <returns></returns>
        protected bool IsContainerBarcodeType(int barcodeType)
        {
            return (barcodeType == (int)BarcodeType.Container || barcodeType == (int)BarcodeType.Deducted);
        }
        /// <summary>
        /// 是否可以使用容器条码
        /// </summary>
        /// <returns></returns>
        public bool CanUseContainerBarcode()
        {
            // Only the absolute bill type counts: ±1, ±2 and ±3 allow container barcodes, 0 and
            // all others don't.
            switch (Math.Abs(CurrentSetting.CurrentBillType))
            {
                case 1:
                case 2:
                case 3:
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 是否容器条码的包
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        public static bool IsBelongsToPackage(IgnoreCaseHashtable record)
        {
            // Only the key's presence counts, whatever its value; the record must not be null.
            return record.ContainsKey("__PackageID__");
        }
        /// <summary>
        /// 根据单据数据刷新控件数据
        /// </summary>
        /// <param name="control"></param>
        /// <param name="record"></param>
        protected void UpdateEditorFromRecord(Control control, IgnoreCaseHashtable record)
        {
            // Exits at once while the flag is cleared, and it stays cleared until finally, so
            // nested calls to this method made during the update return straight away; since entry
            // needs the flag set, finally puts it back to true.
            if (!canRaiseEditorChanged) return;
            bool oldCanActiveChange = canRaiseEditorChanged;
            try
            {
                canRaiseEditorChanged = false;
                // Tag must hold the EditorInfo that CreateEditorRow stores there.
                if (control.Tag == null)
                {
                    throw new FuriousException("Call UpdateEditorFromRecord Error, control Tag is null");
                }
                var editorInfo = (EditorInfo)control.Tag;
                List<int> qualityFieldTypes = new List<int>(GetCurrentBillQualityFieldTypes());
                // Only quantity editors whose mapped field type is quality or protect get a
                // capacity panel, and only on bill types ±1 to ±3.
                if (CanUseContainerBarcode() && editorInfo.ValueColumn.Summary == SummaryType.Qty && editorInfo.ValueColumn.MappingDetailColumn != null
                    && qualityFieldTypes.Contains(Convert.ToInt32(editorInfo.ValueColumn.MappingDetailColumn.Properites["FFieldType"])))
                {
                    //初始化
                    Panel containerpanel;
                    // One panel per column name, created on first use and reused; the first
                    // control seen for that column becomes its ValueControl.
                    if (!_containerPanels.ContainsKey(editorInfo.ValueColumn.ColumnName))
                    {
                        ContainerBarcodeUiInfo uiInfo = new ContainerBarcodeUiInfo();
                        containerpanel = CreateContainerPanel(editorInfo.ValueColumn.ColumnName);
                        uiInfo.ShowPanel = containerpanel;
                        uiInfo.ValueControl = control;
                        _containerPanels.Add(editorInfo.ValueColumn.ColumnName, uiInfo);
                    }
                    else
                    {
                        ContainerBarcodeUiInfo uiInfo = _containerPanels[editorInfo.ValueColumn.ColumnName];
                        containerpanel = uiInfo.ShowPanel;
                    }
                    //加载数据
                    if (CurrentRecord != null && IsContainerBarcodeRecord(CurrentRecord) && !IsBelongsToPackage(CurrentRecord))
                    {
                        // Setting Parent fires ParentChanged and so RefreshContainerInfo; a panel
                        // already in place is refreshed directly so its capacity text and handlers
                        // still update.
                        if (!ReferenceEquals(containerpanel.Parent, control.Parent))
                        {
                            containerpanel.Parent = control.Parent;
                        }
                        else
                        {
                            RefreshContainerInfo(containerpanel, editorInfo.ValueColumn.ColumnName);
                        }
                        // Locks stock, supplier and other editors by the rules in
                        // ContainerActiveChange.
                        ContainerActiveChange(true);
                    }
                    else
                    {
                        //清除容器绑定信息，让他的左边可以回归原来的位置
                        if (containerpanel.Parent != null)
                        {
                            containerpanel.Parent.Controls.Remove(containerpanel);
                        }
                        containerpanel.Parent = null;
                        ContainerActiveChange(false);
                    }
                }
                // A focused editor shows the value column and an unfocused one the display column;
                // if that column name is empty the editor keeps its text. A missing record or
                // value becomes an empty string.
                if (control.Focused && string.IsNullOrEmpty(editorInfo.ValueColumn.ColumnName)) return;
                if (!control.Focused && string.IsNullOrEmpty(editorInfo.DisplayColumn.ColumnName)) return;
                object dbValue = control.Focused ? record?[editorInfo.ValueColumn.ColumnName] : record?[editorInfo.DisplayColumn.ColumnName];
                if (dbValue == null) dbValue = string.Empty;
                object value = dbValue;
                bool isSupriseValue = false;
                // A derived form can set isSupriseValue in OnUpdateEditorFromRecord to handle the
                // value itself and skip the default assignment.
                OnUpdateEditorFromRecord(editorInfo, record, ref isSupriseValue);
                if (isSupriseValue) return;
                try
                {
                    // Failures in SetEditorValue, such as a date DateTime.Parse rejects, are
                    // rethrown with the editor title and value.
                    SetEditorValue(control, value.ToString());
                }
                catch (Exception)
                {
                    throw new Exception(string.Format(Resources.ScmBillForm_UpdateEditorFromRecord, editorInfo.Title, value));
                }
            }
            finally
            {
                canRaiseEditorChanged = oldCanActiveChange;
            }
        }
        /// <summary>
        /// 设置编辑器只读（同时设置对应的监管按钮状态）
        /// </summary>
        /// <param name="control"></param>
        /// <param name="isReadonly"></param>
        protected void SetControlReadonly(Control control, bool isReadonly)
        {
            // Only TextBox and DateTimePicker are handled; a ComboBox or other control keeps its
            // state.
            if (control is TextBox)
            {
                ((TextBox)control).ReadOnly = isReadonly;
            }
            else if (control is DateTimePicker)
            {
                control.Enabled = !isReadonly;
            }
        }
        /// <summary>
        /// 更换编辑器状态
        /// </summary>
        /// <param name="control"></param>
        /// <param name="canUse"></param>
        /// <param name="disabledLinkLabel"></param>
        protected void SetEditorCanUse(Control control, bool canUse, bool disabledLinkLabel)
        {
            // The control must have a parent. The first LinkLabel among its siblings, the lookup
            // link of a FindText row, gets Enabled set from disabledLinkLabel alone, independent
            // of canUse.
            Control ctl = control;
            SetControlReadonly(ctl, !canUse);
            LinkLabel linkLabel = null;
            foreach (Control linkctl in ctl.Parent.Controls)
            {
                if (linkctl is LinkLabel)
                {
                    linkLabel = (LinkLabel)linkctl;
                    break;
                }
            }
            if (linkLabel == null) return;
            linkLabel.Enabled = !disabledLinkLabel;
        }
        /// <summary>
        /// 设置编辑器可以用，并同时看监管链级联是否更换
        /// </summary>
        /// <param name="control"></param>
        /// <param name="canUse"></param>
        protected void SetEditorCanUse(Control control, bool canUse)
        {
            // Passes false, so the lookup link stays enabled whatever canUse is.
            SetEditorCanUse(control, canUse, false);
        }
        /// <summary>
        /// 获取编辑器是否可用
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        protected bool GetEditorCanuse(Control control)
        {
            Control ctl = control;
            LinkLabel linkLabel = null;
            // When the row has a lookup link, its Enabled alone decides; otherwise a TextBox
            // reports by ReadOnly, a DateTimePicker by Enabled, and any other control reports
            // false.
            foreach (Control linkctl in ctl.Parent.Controls)
            {
                if (linkctl is LinkLabel)
                {
                    linkLabel = (LinkLabel)linkctl;
                    break;
                }
            }
            if (linkLabel == null)
            {
                if (control is TextBox)
                {
                    return !((TextBox)control).ReadOnly;
                }
                else if (control is DateTimePicker)
                {
                    return control.Enabled;
                }
            }
            else
            {
                return linkLabel.Enabled;
            }
            return false;
        }
        /// <summary>
        /// 获取编辑器值
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        protected string GetEditorValue(Control control)
        {
            if (control is DateTimePicker)
            {
                // Dates come back as the current culture's short date string, other editors as
                // trimmed text.
                return ((DateTimePicker)control).Value.ToShortDateString();
            }
            return control.Text.Trim();
        }
        /// <summary>
        /// 设置编辑器值
        /// </summary>
        /// <param name="control"></param>
        /// <param name="value"></param>
        protected void SetEditorValue(Control control, string value)
        {
            // A non-empty value for a date picker is parsed with DateTime.Parse in the current
            // culture and throws on bad text; Text is then set on every control type.
            if (control is DateTimePicker && !string.IsNullOrEmpty(value))
            {
                ((DateTimePicker)control).Value = DateTime.Parse(value);
            }
            control.Text = value;
        }
        /// <summary>
        /// 根据编辑器更新表
        /// </summary>
        /// <param name="editorInfos"></param>
        /// <param name="record"></param>
        protected void UpdateCurrentRecord(IEnumerable<EditorInfo> editorInfos, IgnoreCaseHashtable record)
        {
            foreach (EditorInfo info in editorInfos)
            {
                // Infos with no editor in the map are skipped; UpdateRecordFromEditor does each
                // copy.
                if (editors.ContainsKey(info))
                {
                    UpdateRecordFromEditor(editors[info], record);
                }
            }
        }
        /// <summary>
        /// 根据表刷新编辑器
        /// </summary>
        /// <param name="editorInfos"></param>
        /// <param name="record"></param>
        protected void UpdateCurrentEditors(IEnumerable<EditorInfo> editorInfos, IgnoreCaseHashtable record)
        {
            // Read-only states are set for all editors before any value; the value pass can call
            // ContainerActiveChange, whose locks would be undone if EnableControlEditorStatus ran
            // after it.
            if (editorInfos == null) return;
            foreach (EditorInfo info1 in editorInfos)
            {
                if (editors.ContainsKey(info1))
                {
                    EnableControlEditorStatus(editors[info1], record);
                }
            }
            foreach (EditorInfo info in editorInfos)
            {
                if (editors.ContainsKey(info))
                {
                    UpdateEditorFromRecord(editors[info], record);
                }
            }
        }
        /// <summary>
        /// 调整编辑器状态
        /// </summary>
        /// <param name="control"></param>
        /// <param name="record"></param>
        protected void EnableControlEditorStatus(Control control, IgnoreCaseHashtable record)
        {
            var editorInfo = (EditorInfo)control.Tag;
            // Only TextBox editors of detail columns are adjusted; header editors and other
            // control types keep their state.
            if ((control is TextBox) && !editorInfo.ValueColumn.IsHeader)
            {
                //单据录入界面支持容器条码的情况
                if (CanUseContainerBarcode() && CurrentRecord != null && IsContainerBarcodeRecord(CurrentRecord)
                    && editorInfo.ValueColumn.Summary == SummaryType.Qty)
                {
                    // A package record is read-only here; otherwise container and deducted
                    // barcodes each follow their own column flag, and IsContainerBarcodeRecord
                    // guarantees barType is one of those two.
                    bool isBelongsPackage = IsBelongsToPackage(CurrentRecord);
                    if (isBelongsPackage)
                    {
                        SetControlReadonly(control, true);
                        return;
                    }
                    int barType = Convert.ToInt32(CurrentRecord["FBarcodeType"]);
                    bool CanInputContainerBarcode = editorInfo.ValueColumn.CanModifyContainerBarcode;
                    bool CanInputDeductedBarcode = editorInfo.ValueColumn.CanModifyDeductedBarcode;
                    if (barType == (int)BarcodeType.Container)
                    {
                        SetControlReadonly(control, !CanInputContainerBarcode);
                    }
                    else if (barType == (int)BarcodeType.Deducted)
                    {
                        SetControlReadonly(control, !CanInputDeductedBarcode);
                    }
                }
                else
                {
                    // Package records are read-only in this branch too; otherwise the editor is
                    // editable when a record is given and the column isn't read-only, with its
                    // lookup link enabled.
                    if (CurrentRecord != null && IsBelongsToPackage(CurrentRecord))
                    {
                        SetControlReadonly(control, true);
                        return;
                    }
                    SetEditorCanUse(control, record != null && !editorInfo.ValueColumn.IsReadOnly);
                }
            }
        }
        /// <summary>
        /// 创建编辑器控件
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        protected virtual Control OnCreateEditor(EditorInfo info)
        {
            // Date inputs get a DateTimePicker with fixed minimum and maximum dates; returning
            // null for other types makes CreateEditorRowControls fall back to a TextBox.
            if (info.InputType == InputType.Date)
            {
                return new DateTimePicker { MinDate = new DateTime(1900, 1, 1), MaxDate = new DateTime(9000, 12, 30) };
            }
            return null;
        }
        /// <summary>
        /// 创建编辑器
        /// </summary>
        protected virtual void OnInitializeEditors()
        {
        }

        protected virtual Panel CreateEditorRowControls(BuildEditRowInfo rowInfo, Func<EditorInfo, Control> createEditor, out Label titleControl, out Control valueControl)
        {
            // FindText rows get a LinkLabel title as a clickable lookup, other rows a plain Label;
            // the title is sized to its measured text plus 5 pixels.
            Control ctl = createEditor(rowInfo.Tag) ?? new TextBox();
            Graphics g = CreateGraphics();
            var sizef = g.MeasureString(rowInfo.Title, Font);
            Label lb1 = rowInfo.InputType == InputType.FindText
                ? (Label)new LinkLabel()
                : new Label();
            lb1.Font = Font;
            lb1.Size = sizef.ToSize();
            lb1.Width += 5;
            lb1.Height = lb1.Height;
            lb1.Text = rowInfo.Title;
            // Centres the title against the editor, e.g. an editor 20 high and a title 14 high
            // give Top 3.
            lb1.Top = (ctl.Height - lb1.Height) / 2;
            lb1.Left = 3;
            ctl.Top = 0;
            ctl.Font = Font;
            ctl.Left = lb1.Left + lb1.Width;
            ctl.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // Row height is the larger of the editor's height and the title's height plus twice
            // its top offset, e.g. 20 against 3 * 2 + 14 = 20.
            Panel rowPanel = new Panel { Height = Math.Max(ctl.Top * 2 + ctl.Height, lb1.Top * 2 + lb1.Height), Dock = DockStyle.Top };
            rowPanel.Controls.Add(lb1);
            rowPanel.Controls.Add(ctl);
            // The editor fills the row width minus its Left and a 3-pixel margin; the Resize
            // handler keeps this when the row panel resizes.
            ctl.Width = rowInfo.MaxWidth - ctl.Left - 3;
            ctl.Parent.Resize += (sender, e) =>
            {
                Control ct = (Control)sender;
                ctl.Width = ct.Width - ctl.Left - 3;
            };
            g.Dispose();
            titleControl = lb1;
            valueControl = ctl;
            return rowPanel;
        }
        /// <summary>
        /// 创建编辑器并添加到页面上
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="info"></param>
        /// <param name="top"></param>
        protected Control CreateEditorRow(Control parent, EditorInfo info, int top)
        {

            BuildEditRowInfo rowInfo = new BuildEditRowInfo();
            rowInfo.InputType = info.ValueColumn is BufferRelationColumn
                && !info.ValueColumn.IsReadOnly
                && info.InputType == InputType.FindText ? InputType.FindText : info.InputType;
            rowInfo.MaxHeight = parent.Height;
            rowInfo.MaxWidth = parent.Width;
            rowInfo.Tag = info;
            rowInfo.Title = info.Title;
            Panel rowPanel = CreateEditorRowControls(rowInfo, OnCreateEditor, out Label lb1, out Control ctl);
            // With Dock Top, bringing each new row to the front docks it below the rows added
            // before it.
            parent.Controls.Add(rowPanel);
            rowPanel.BringToFront();
            // Detail columns, read-only columns and FindText inputs start read-only; FindText
            // values come in through LookupLabelClick on the title link.
            SetControlReadonly(ctl, !info.ValueColumn.IsHeader
                || info.ValueColumn.IsReadOnly
                || info.InputType == InputType.FindText);
            // Both controls carry the EditorInfo so handlers and UpdateEditorFromRecord can read
            // it back from Tag.
            ctl.Tag = lb1.Tag = info;
            if (ctl is TextBox)
            {
                ctl.KeyPress += TextBoxEditorKeyPress;
            }
            if (lb1 is LinkLabel)
            {
                var linkLabel = (LinkLabel)lb1;
                linkLabel.Click += LookupLabelClick;
            }
            // Every other method in this form finds editors through this map.
            editors.Add(info, ctl);
            return ctl;
        }

        private bool GetMatchRegexWithType(InputType inputType, out string pattern)
        {
            switch (inputType)
            {
                // Only Number inputs get a pattern; any other type returns false with an empty
                // pattern, and TextBoxEditorKeyPress then lets every key through.
                case InputType.Number:
                    //整数或者小数
                    pattern = @"\d+.\d+|\d+";
                    return true;
            }
            pattern = string.Empty;
            return false;
        }



        /// <summary>
        /// 编辑器值键入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBoxEditorKeyPress(object sender, KeyPressEventArgs e)
        {
            // A '.' or a backspace (char 8) always passes, before any pattern check.
            if (!CanRaiseEditorChanged) return;
            TextBox textBox = (TextBox)sender;
            EditorInfo editorInfo = (EditorInfo)textBox.Tag;
            if (textBox.ReadOnly) return;
            //小数点可以输入
            if (e.KeyChar == '.') return;
            //退格可以输入
            if (e.KeyChar == 8) return;
            // Filtering applies only to editors bound to a summary column, compared
            // case-insensitively; other editors accept any key.
            foreach (var varCol in CurrentSetting.SummaryColumns)
            {
                if (string.Equals(varCol.BufferColumnName, editorInfo.ValueColumn.ColumnName, StringComparison.CurrentCultureIgnoreCase))
                {
                    if (GetMatchRegexWithType(editorInfo.InputType, out string pattern))
                    {
                        // The candidate is the current text with the key appended at the end,
                        // whatever the caret or selection. It passes only if the first match
                        // covers all of it: "12" plus '3' gives "123", all matched; "12" plus 'a'
                        // gives "12a", whose match "12" differs, so the key is dropped.
                        string content = string.Format("{0}{1}", textBox.Text, e.KeyChar);
                        Regex re = new Regex(pattern);
                        Match match = re.Match(content);
                        //不符合正则表达式               
                        if (!match.Success)
                        {
                            e.Handled = true;
                            return;
                        }
                        //如果不为空的情况下,多输入了            
                        if (!object.Equals(content, match.Value))
                        {
                            e.Handled = true;
                            return;
                        };
                    }
                    return;
                }
            }
        }
        /// <summary>
        /// 更新表达式
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="record"></param>
        private void UpdateExpression(string expression, IgnoreCaseHashtable record)
        {
            // Expressions look like "#FAmount#=#FQty#*#FPrice#": with FQty 2 and FPrice 3 the
            // right side becomes "2*3", MathEval evaluates it and the result is stored under
            // FAmount.
            Regex re = new Regex("#\\w+#", RegexOptions.IgnoreCase);
            string[] eqVariant = expression.Split('=');
            // Exactly one '=' is allowed; none or more than one throws.
            if (eqVariant.Length != 2) throw new FuriousException(Resources.ScmBillForm_UpdateExpression_ExpError, expression);
            string calc = re.Replace(eqVariant[1], match =>
            {
                string exp = match.Value.Substring(1, match.Value.Length - 2);
                // Each referenced column must exist in the record, else this throws with its name;
                // values are inserted through ToString.
                if (!record.ContainsKey(exp)) throw new FuriousException(Resources.ScmBillForm_UpdateExpression_NoColumn, exp);
                return record[exp].ToString();
            });
            try
            {
                MathEval eval = new MathEval();
                object value = eval.Calc(calc);
                string columnName = eqVariant[0].Trim();
                // The target name drops the first and last character of the trimmed left side, so
                // it must be wrapped in single '#' marks.
                columnName = columnName.Substring(1, columnName.Length - 2);
                record[columnName] = value;
            }
            catch (Exception)
            {
                // Any evaluation or assignment failure is logged with the original and substituted
                // expressions and rethrown as a general error.
                Logger.ErrorFormat(Resources.ScmBillForm_UpdateExpression_ExpValid, expression, calc);
                throw new FuriousException(Resources.ScmBillForm_UpdateExpression_ExpValidMsg);
            }
        }
    }
}
