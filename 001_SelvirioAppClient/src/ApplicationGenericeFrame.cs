/*
 * Holds a row type with head and entry hashtables, an empty test form, and a scanning bill form
 * that keeps WinForms controls in step with fields of the current barcode record. Each
 * RegisterBind call stores a control property, its record field and its edit rules, and captures
 * the control's starting value. When the controller's current record changes, the form loads
 * record values into the controls with change tracking suppressed, hooks change events for
 * editable binds and adjusts ReadOnly. Edits flag the bind. On LostFocus the value is compared,
 * validated and converted back into the record, and the controller is marked modified. Stock,
 * stock place and package scans fill the two stock controls and every current bill entry, and
 * general barcodes are refused until an entry has the stock data it needs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Selvirio.Business;
using Selvirio.Device;
using Selvirio.UI;
using Selvirio.K3ErpBusiness;
using Selvirio.Common;
using Furious.Common;

//1.BillContext->BillManager MUST Sync with UI

namespace Selvirio.AppClient
{
    /// <summary>
    /// Pairs a head hashtable with an entry hashtable; it has no behaviour of its own.
    /// </summary>
    public class ErpBillRow
    {
        public IgnoreCaseHashtable HeadData { get; set; }

        public IgnoreCaseHashtable EntryData { get; set; }

    }

    public partial class ControlsForm : Form
    {
        public ControlsForm()
        {
            InitializeComponent();
        }
    }

    public partial class ScmBarcodeBillChildForm : BarcodeChildForm
    {
        /// <summary>
        /// nullable
        /// </summary>
        public IBarcodeViewControl StockControl { get; protected set; }

        /// <summary>
        /// Paired with StockControl: the two are detached and attached together when the current
        /// record changes, on reset, and when stock, stock place or package scans are handled.
        /// </summary>
        public IBarcodeViewControl StockPlaceControl { get; protected set; }

        /// <summary>
        /// Created on first use by the BillManager property, so read it through that property
        /// rather than directly.
        /// </summary>
        private BillsManager _billManager;
        //普通属性通过数据绑定到自动改变
        private readonly List<BarcodeBindContextSet> _bindContexts = new List<BarcodeBindContextSet>();

        /// <summary>
        /// Set while the form itself writes record values into bound controls, so the resulting
        /// TextChanged/ValueChanged events are not taken as user edits. Callers save and restore
        /// the previous value in a finally block, so nested use keeps the outer state.
        /// </summary>
        private bool DisableBindDataChanged;

        #region CommonMethod
        /// <summary>
        /// Per-registration state for one bound control: the binding itself, the editing rules
        /// passed to RegisterBind, and snapshots of the record and control values used to decide
        /// whether a write-back is needed.
        /// </summary>
        private class BarcodeBindContextSet
        {
            /// <summary>
            /// Guards against attaching the change handlers twice; it is set the first time an
            /// editable bind is loaded from a record.
            /// </summary>
            public bool IsBindEvent;
            //input parameter
            public BarcodeBindContext BindContext;
            //编辑过程中是否改变过数据:为了在删除条码后无法处理数据而返回的标记
            public bool IsBindDataChanged;

            /// <summary>
            /// Record value as last loaded into the control or last written back. ReWriteBindData
            /// compares the control against it.
            /// </summary>
            public object OldValue;
            /// <summary>
            /// Control property value read at the most recent LostFocus write-back attempt.
            /// </summary>
            public object CurrentValue;
            /// <summary>
            /// Control property value captured at registration; it is written back unchanged
            /// whenever no barcode record is current.
            /// </summary>
            public object DefaultValue;

            //能否编辑数据对象
            public bool CanEdit;
            //曾经改变过的原子条码指定属性:比如原子条码ReadOnly属性，原子条控件只读，当切换到包装时需重置为可编辑
            public bool ChangedReadOnly;
            //外层包括一个条码时的编辑方式:AlwaysCanEditExceptPackage
            public bool AlwaysCanEditExceptPackage;
            //用户外部指定可否编辑对象信息:
            //如果当前条码在包装范围内及首选项可编辑情况下，此指定不适用
            public Selvirio.UI.Func<BarcodeBindContext,bool> CanEditFunc;
        }



        #endregion
        #region 注册数据绑定与修改数据刷新代码

        public ScmBarcodeBillChildForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handlers are subscribed here, but binds registered later still take part, because the
        /// data-changed handler walks _bindContexts each time it fires.
        /// </summary>
        protected override void OnInitialization()
        {
            base.OnInitialization();
            BarcodeController.CurrentBarcodeDataChanged += BarcodeController_CurrentBarcodeDataChanged;
            BarcodeController.RefreshUI += BarcodeController_RefreshUI;
        }

        void BarcodeController_RefreshUI(object sender, EventArgs e)
        {
            this.OnRefreshUI();
        }

        protected BillsManager BillManager
        {
            // Lazy creation: the first caller gets a fresh BillsManager and every later call
            // returns the same instance until the form goes away.
            get { return _billManager ?? (_billManager = new BillsManager()); }
        }

        /// <summary>
        /// 注册数据绑定关系
        /// </summary>
        /// <param name="bindContext"></param>
        /// <param name="enableEditBarcodeType">是否可编辑标志:如果为True:扫描包装、折包范围内数据可编辑</param>
        public void RegisterBind(BarcodeBindContext bindContext,bool enableEditBarcodeType)
        {
            // No edit function and alwaysCanEditExceptPackage false, so ChangeEditMode only acts
            // on container records and then uses DefaultCanEditBarcode.
            RegisterBind(bindContext, enableEditBarcodeType,false,null);
        }

        /// <summary>
        /// 注册数据绑定关系
        /// </summary>
        /// <param name="bindContext"></param>
        /// <param name="enableEditBarcodeType">是否可编辑标志:如果为True:扫描包装、折包范围内数据可编辑</param>
        /// <param name="alwaysCanEditExceptPackage">是否可编辑标志（等价enableEditBarcodeType）:如果为True:任意扫描都可编辑</param>
        public void RegisterBind(BarcodeBindContext bindContext, bool enableEditBarcodeType,bool alwaysCanEditExceptPackage)
        {
            // Same as the private overload with no edit function, so any editability check falls
            // back to DefaultCanEditBarcode.
            RegisterBind(bindContext, enableEditBarcodeType,alwaysCanEditExceptPackage,null);
        }


        /// <summary>
        /// 注册数据绑定关系
        /// </summary>
        /// <param name="bindContext"></param>
        /// <param name="enableEditBarcodeType">是否可编辑条码包含情况下，忽视包装情况:如果为True:扫描包装、折包范围内数据可编辑  扫描条码可编辑</param>
        public void RegisterBind(BarcodeBindContext bindContext, bool enableEditBarcodeType, Selvirio.UI.Func<BarcodeBindContext,bool> editFunc)
        {
            // Forces alwaysCanEditExceptPackage to true, so ChangeEditMode consults editFunc for
            // every record and not only for barcode containers.
            this.RegisterBind(bindContext, enableEditBarcodeType, true, editFunc);
        }

        private void RegisterBind(BarcodeBindContext bindContext, bool enableEditBarcodeType,bool alwaysCanEditExceptPackage, Selvirio.UI.Func<BarcodeBindContext, bool> editFunc)
        {
            // The named property must exist as a public instance property of the control.
            // Otherwise GetProperty yields null and the GetValue call throws. The value read here
            // becomes DefaultValue, so register before the form fills the control.
            var propertyInfo = bindContext.BindControl.GetType().GetProperty(bindContext.BindPropertyName,System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            var defaultValue = propertyInfo.GetValue(bindContext.BindControl,null);
            // Registration only records the bind; change events are hooked later, on the first
            // record change, and only when CanEdit is true.
            this._bindContexts.Add(new BarcodeBindContextSet()
                                   {
                                       BindContext = bindContext,
                                       DefaultValue =defaultValue,
                                       CanEdit =enableEditBarcodeType,
                                       AlwaysCanEditExceptPackage = alwaysCanEditExceptPackage,
                                       CanEditFunc = editFunc
                                   });
        }

        /// <summary>
        /// Supports TextBox via TextChanged and DateTimePicker via ValueChanged, subclasses
        /// included because of the is checks. Any other control throws NotSupportedException.
        /// LostFocus on the supported controls starts the write-back.
        /// </summary>
        private void SetControlBindDataChangedEvent(Control bindControl)
        {
            if(bindControl is TextBox)
            {
                bindControl.TextChanged += BindDataChanged; 
            }else if(bindControl is DateTimePicker)
            {
                ((DateTimePicker)bindControl).ValueChanged += BindDataChanged;
            }else
            {
                throw new NotSupportedException("不支持的控件绑定");
            }
            bindControl.LostFocus += BindDataRefresh;
        }

        //ChangedData

        private void BindDataChanged(object sender,EventArgs e)
        {
             // Programmatic fills from CurrentBarcodeDataChanged arrive here while the flag is set
             // and are ignored.
             if(DisableBindDataChanged)
             {
                return;
             }
            // With no current record there is no field to write to, so edits made now are not
            // flagged.
            if(BarcodeController.CurrentBarcodeData == null)
            {
                return;
            }
            // Matching is by reference, so every registration that shares this control is flagged,
            // not just the first.
            foreach (var barcodeBindContextSet in this._bindContexts)
            {
                //比较是否相等
                if (ReferenceEquals(barcodeBindContextSet.BindContext.BindControl, sender))
                {
                    barcodeBindContextSet.IsBindDataChanged = true;
                }
            }
        }

        /// <summary>
        /// 数据视图改变:把修改的数据刷新到数据对象
        /// </summary>
        private void BindDataRefresh(object sender, EventArgs e)
        {
            // Only sets bound to the control losing focus, and flagged by BindDataChanged, are
            // written back.
            foreach (var barcodeBindContextSet in this._bindContexts)
            {
                //比较是否相等
                if(ReferenceEquals(barcodeBindContextSet.BindContext.BindControl,sender) && barcodeBindContextSet.IsBindDataChanged)
                {
                    ReWriteBindData(barcodeBindContextSet);
                    BarcodeController.SetModify();
                }
            }
            
            // After any write-backs, the controller's current context is recorded as modified if
            // the controller reports changes.
            if(BarcodeController.IsChanged)
            {
                BarcodeController.SetModifyData(BarcodeController.CurrentBarcodeContext);                
            }
            //数据改变后刷新
            BarcodeController.RefreshBindControlsUI();
        }

        private void  ReWriteBindData(BarcodeBindContextSet contextSet)
        {
            // Reads the live control value through reflection, using the same property name given
            // at registration.
            var propertyInfo = contextSet.BindContext.BindControl.GetType().GetProperty(contextSet.BindContext.BindPropertyName,System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            var value = propertyInfo.GetValue(contextSet.BindContext.BindControl,null);
            contextSet.CurrentValue = value;

            // A reference match means nothing changed. Boxed value types are fresh objects on each
            // read, so they never match here and go on to DataBindCompare.
            if (ReferenceEquals(contextSet.CurrentValue,contextSet.OldValue))
            {
                return;
            }
            object newValue2;
            // True means control and record hold equal values, in which case nothing is written.
            bool compaerrRlt =false;
            try
            {
                // DataBindCompare may throw while parsing or converting, for example
                // DateTime.Parse on text that is not a date; that lands in the catch below.
                compaerrRlt = DataBindCompare(contextSet.CurrentValue, contextSet.BindContext.BindPropertyType, contextSet.OldValue, contextSet.BindContext.BindMemberType,out newValue2);
            }catch
            {
                // On a format error the user is told, the control is reset to the record value
                // converted to the control's property type, and focus goes back to the control.
                LtMessageBox.MessageError("输入值的格式不正确,请输入正确的值");

                
                propertyInfo.SetValue(contextSet.BindContext.BindControl, ConvertValue(contextSet.OldValue,contextSet.BindContext.BindPropertyType),null);
                contextSet.BindContext.BindControl.Focus();
                return;
            }           
            // Only values judged different go on to validation and the record write.
            if (!compaerrRlt)
            {
                //非相等
                if (contextSet.BindContext.UpdateValueCheck != null)
                {
                    // Valid starts true, so a callback that only inspects the values accepts them.
                    // To reject, it sets Valid to false, optionally with ErrorMsg, or throws.
                    BarcodeUpdateValidResult barcodeUpdateValid = new BarcodeUpdateValidResult() {OldValue = contextSet.OldValue, NewValue = contextSet.CurrentValue, Valid = true};
                    try
                    {
                        // An exception from the check counts as a rejection. The message is shown,
                        // the old value is restored, and the owning tab page is selected before
                        // focusing so the control is visible.
                        contextSet.BindContext.UpdateValueCheck(barcodeUpdateValid);
                    }catch(Exception ex)
                    {
                        LtMessageBox.MessageError(ex.Message);
                        propertyInfo.SetValue(contextSet.BindContext.BindControl, ConvertValue(contextSet.OldValue, contextSet.BindContext.BindPropertyType), null);
                        ActiveCurrentPage(contextSet.BindContext.BindControl);
                        contextSet.BindContext.BindControl.Focus();
                        return;
                    }
                    //VaildResult Setted by closure Func
                    if(!barcodeUpdateValid.Valid)
                    {
                        // Rejected without an exception: the old value is restored, and ErrorMsg
                        // is shown if set, otherwise a fixed message with the raw control value
                        // appended.
                        propertyInfo.SetValue(contextSet.BindContext.BindControl, ConvertValue(contextSet.OldValue, contextSet.BindContext.BindPropertyType), null);
                        //Response errMsg
                        string errMsg = string.IsNullOrEmpty(barcodeUpdateValid.ErrorMsg)?"不能设置值:" + value:barcodeUpdateValid.ErrorMsg;
                        LtMessageBox.MessageExclamation(errMsg);
                        return;
                    }
                    //VaildResult ok,so Code Do Below
                }
                // newValue2 is the value DataBindCompare produced in the record's type. For
                // example, control text "" against record value 5 compares unequal with newValue2
                // still null, so the field is cleared.
                BarcodeController.CurrentBarcodeData[contextSet.BindContext.BindMemberName] = newValue2;
                // Moving OldValue forward makes the next LostFocus compare against what was just
                // written, so an unchanged control is not written twice.
                contextSet.OldValue = newValue2;
                if (contextSet.BindContext.SucceedUpdateValue != null)
                {
                    // Called only after the record field has been updated.
                    contextSet.BindContext.SucceedUpdateValue(contextSet.BindContext);
                }
            }
        }
        
        //设置当前tabpage页Active
        //在只有最多2级关系的情况下，设置某个Control为前焦点,把所属的滑动值TabPage设置到当前TabPage
        private static void ActiveCurrentPage(Control ctl)
        {
            // Walks up from the control's parent. The first TabPage found is selected in its
            // parent TabControl, then the loop stops, so an outer tab control holding that
            // TabControl is left as it is.
            for(Control currentNode =ctl.Parent;currentNode!= null;currentNode =currentNode.Parent )   
            {
                //找到TabPage(可能为多层)
                if(currentNode is TabPage)
                {
                    TabControl tabControl = (TabControl) currentNode.Parent;
                    for(int index =0 ;index < tabControl.TabPages.Count;index++)
                    {
                        if(ReferenceEquals(tabControl.TabPages[index],currentNode))
                        {
                            tabControl.SelectedIndex = index;
                            return;
                        }
                    }
                }
            }
        }

        private static bool IsNumberType(Type numberType)
        {
            // Numeric here means int, Int16, Int64, float, double or decimal; other types such as
            // byte count as non-numeric.
            if(numberType == typeof(int) || numberType == typeof(Int16) || numberType == typeof(Int64) ||  numberType == typeof(float) || numberType == typeof(double) || numberType == typeof(decimal))
            {
                return true;
            }
            return false;
        }



        private static bool DateTimeCompare(DateTime datetime1,DateTime datetime2)
        {
            // Drops the time of day, so two values on the same calendar day compare equal whatever
            // their hours.
            return new DateTime(datetime1.Year,datetime1.Month,datetime1.Day).Equals(new DateTime(datetime2.Year,datetime2.Month,datetime2.Day));
        }



        public static object ConvertValue(object value,Type valueType)
        {
            // A value already of the target type comes back unchanged; a null value never takes
            // this branch.
            if(value != null && value.GetType() == valueType)
            {
                return value;
            }
            if(valueType == typeof(Boolean))
            {
                // This is an unboxing cast, so only a boxed bool converts; any other value throws
                // InvalidCastException.
                return ((Boolean) value);
            }
            if(valueType == typeof(string))
            {
                // String concatenation turns null into an empty string rather than throwing.
                return value + "";
            }
            if(valueType == typeof(DateTime))
            {
                // Parses the value's text form, so an empty or null value throws FormatException,
                // which ReWriteBindData reports as bad input.
                return DateTime.Parse(value+"");
            }
            if(valueType == typeof(double))
            {
                return Convert.ToDouble(value);
            }
            if(valueType == typeof(int))
            {
                return Convert.ToInt32(value);
            }
            if(valueType == typeof(Int16))
            {
                return Convert.ToInt16(value);
            }
            if(valueType == typeof(Single))
            {
                return Convert.ToSingle(value);
            }
            if(valueType == typeof(decimal))
            {
                return Convert.ToDecimal(value);
            }
            // Any other target type throws, with the type's full name in the message.
            throw new Exception(string.Format("不支持的数据类型转换:{0}",valueType.FullName));
        }


        /// <summary>
        /// 比较控件值与数据对象是否相等
        /// </summary>
        /// <param name="controlValue"></param>
        /// <param name="controlValueType"></param>
        /// <param name="oldValue"></param>
        /// <param name="oldValueType"></param>
        /// <returns></returns>
        private static bool DataBindCompare(object controlValue, Type controlValueType, object oldValue, Type oldValueType,out object trueTypeNewValue)
        {
            // Stays null unless a branch below produces a converted value. ReWriteBindData writes
            // whatever ends here when the result is false.
            trueTypeNewValue = null;

            //没有条码设置或设置对象在设置为空情况
            if (controlValue == null || string.IsNullOrEmpty(controlValue + ""))
            {
                // Control empty, meaning null or text "", and record null or DBNull: treated as
                // equal, so nothing is written.
                if (oldValue == null || oldValue== DBNull.Value)
                {
                    return true;
                }
            }
            //whethe contrlvalue is null
            if (controlValue == null || string.IsNullOrEmpty(controlValue + ""))
            {
                // Control cleared while the record has a value: unequal, with the new value left
                // null, so the record field is cleared.
                if (oldValue != null && oldValue!= DBNull.Value)
                {
                    return false;
                }
            }


            //有条码设置且设置对象在没有设置值情况
            if (oldValue == null || oldValue == DBNull.Value)
            {
                // Record empty and control filled: the control value is converted to the record
                // type, so text "12" with an int field becomes 12.
                if (controlValue != null && !string.IsNullOrEmpty(controlValue + ""))
                {
                    trueTypeNewValue = ConvertValue(controlValue, oldValueType);
                    return false;
                }
            }

            //两者都有值
            //同一类型比较
            if (oldValueType == controlValueType)
            {
                // Same declared types: plain Equals, and the control value itself becomes the new
                // record value.
                trueTypeNewValue = controlValue;
                return controlValue.Equals(oldValue);
            }

            //被比较对象进行了转换
            bool isConvert = false;
            //不同类型间的比较
            bool rlt = false;

            //1.string----->oldvalue
            if (controlValueType == typeof(string))
            {
                // String control against a numeric field compares text forms. Text "1.50" against
                // decimal 1.5, whose text is "1.5", is unequal, so 1.50 is written.
                if (IsNumberType(oldValueType))
                {
                    isConvert =true;
                    rlt = (controlValue+"").Equals(oldValue.ToString());
                }
                if (oldValueType == typeof(DateTime))
                {
                    
                    isConvert = true;
                    // String control against a DateTime field compares dates only; either side
                    // failing to parse throws.
                    rlt = DateTimeCompare(DateTime.Parse(oldValue + ""), DateTime.Parse(controlValue + ""));
                }
            }

            if (IsNumberType(controlValueType))
            {
                if (IsNumberType(oldValueType))
                {
                    isConvert =true;
                    // Numeric against numeric compares as double, so int 3 and decimal 3.0 are
                    // equal.
                    rlt = Convert.ToDouble(controlValue).Equals(Convert.ToDouble(oldValue));
                }
                if (oldValueType == typeof(DateTime))
                {
                    rlt = false;
                }

                //ment oldValue String
                if (oldValueType == typeof(string))
                {
                    // Numeric control against a string field compares the field text with the
                    // number's ToString.
                    isConvert =true;
                    rlt = (oldValue+"").Equals(controlValue.ToString());
                }
            }

            if (controlValueType == typeof(DateTime) && oldValueType == typeof(string))
            {
                
                isConvert =true;
                // DateTime control against a string field parses both and compares calendar days.
                rlt = DateTimeCompare(DateTime.Parse(oldValue + ""), DateTime.Parse(controlValue + ""));
            }

            // Conversion into the record type happens only when one of the cross-type branches
            // above matched.
            if(isConvert)
            {
                trueTypeNewValue = ConvertValue(controlValue,oldValueType);
            }
            return rlt;
        }

        //当前是否可编辑条码元素:如果条码中包括(一个或多个)条码时可编辑，如果没有包括条码可编辑
        private bool DefaultCanEditBarcode()
        {
            // No current context means nothing is editable.
            if (BarcodeController.CurrentBarcodeContext == null) return false;
            // True only when the current record holds the ___@PackageParent key; any other record
            // gets false.
            if (BarcodeController.CurrentBarcodeData.ContainsKey("___@PackageParent"))
            {
                return true;
            }
            return false;
        }
        //如果条码类型:如果是在包装修改模式，原子条码控件ReadOnly可编辑
        private void ChangeEditMode(BarcodeBindContextSet contextSet)
        {
            // Editability is changed only for container records or for binds registered with
            // AlwaysCanEditExceptPackage. A supplied CanEditFunc takes precedence over
            // DefaultCanEditBarcode.
            if (BarcodeViewController.IsBarcodeContainer(BarcodeController.CurrentBarcodeData) || contextSet.AlwaysCanEditExceptPackage)
            {
                //check CanEdit,由CanEdit方式而定否可编辑
                bool canEdit = contextSet.CanEditFunc != null ? contextSet.CanEditFunc(contextSet.BindContext) : DefaultCanEditBarcode();
                if (canEdit)
                {
                    var readOnlyProperty = contextSet.BindContext.BindControl.GetType().GetProperty("ReadOnly", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                    // Only a bool ReadOnly property that is currently true is cleared.
                    // ChangedReadOnly records this so the next record change can set it back.
                    if (readOnlyProperty != null && readOnlyProperty.PropertyType == typeof(bool) && (bool)readOnlyProperty.GetValue(contextSet.BindContext.BindControl,null))
                    {
                        readOnlyProperty.SetValue(contextSet.BindContext.BindControl,false,null);
                        contextSet.ChangedReadOnly =true;
                    }
                }
            }
        }

        private void BarcodeController_CurrentBarcodeDataChanged(IgnoreCaseHashtable oldValue)
        {
            // A record is current: load it into the controls. The else branch below resets them to
            // their registration defaults.
            if (BarcodeController.CurrentBarcodeData != null)
            {
                //查看是否定单数据可用于扫描数据
                BillEntryContext billEntry = BillManager.GetCurrentBillEntry();
                //copy stock data
                if (oldValue != null)
                {
                    // Stock and stock place carry over from the previous record's entry only when
                    // the new entry has neither, so an entry that already has stock data keeps it.
                    BillEntryContext oldBillEntry = BillManager.GetBillEntry(oldValue);
                    //如果当前以存在数据对象则stock,stockPlace不做改变,如果当前对象不存在，数据从上次传递
                    if (oldBillEntry != null && billEntry != null && billEntry.StockData == null && billEntry.StockPlaceData == null)
                    {
                        billEntry.StockData = oldBillEntry.StockData;
                        billEntry.StockPlaceData = oldBillEntry.StockPlaceData;
                    }
                }

                // Suppression stays on for the whole fill loop and is restored even if a setter
                // throws.
                bool lastDisable = DisableBindDataChanged;
                try
                {
                    DisableBindDataChanged = true;
                    foreach (var bindContextSet in _bindContexts)
                    {
                        var propertyInfo = bindContextSet.BindContext.BindControl.GetType().GetProperty(bindContextSet.BindContext.BindPropertyName,System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                        // Loading OldValue from the record here gives ReWriteBindData its baseline
                        // for the user's next edit.
                        bindContextSet.OldValue = BarcodeController.CurrentBarcodeData[bindContextSet.BindContext.BindMemberName];
                        // Record values are converted to the control property's type, so a numeric
                        // field shown in a TextBox arrives as its string form.
                        propertyInfo.SetValue(bindContextSet.BindContext.BindControl, ConvertValue(bindContextSet.OldValue, bindContextSet.BindContext.BindPropertyType), null);

                        //数据切换后用户改变的数据恢复到原样

                        //register edit datachanged event
                        if (bindContextSet.CanEdit && !bindContextSet.IsBindEvent)
                        {
                            // Change events are hooked lazily, only once, and only for editable
                            // binds.
                            SetControlBindDataChangedEvent(bindContextSet.BindContext.BindControl);
                            bindContextSet.IsBindEvent = true;
                        }
                        //change control to none readonly
                        if (bindContextSet.ChangedReadOnly)
                        {
                            // ReadOnly cleared for the previous record is set back to true first,
                            // so ChangeEditMode can decide afresh for this record.
                            var changeReadOnlyPropertyInfo = bindContextSet.BindContext.BindControl.GetType().GetProperty("ReadOnly", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                            changeReadOnlyPropertyInfo.SetValue(bindContextSet.BindContext.BindControl, true,null);
                            bindContextSet.ChangedReadOnly = false;
                        }

                        //如果是条码容器
                        ChangeEditMode(bindContextSet);
                    }
                }
                finally
                {
                    DisableBindDataChanged = lastDisable;
                }

                if (billEntry != null)
                {
                    // An entry with no stock data takes whatever the stock controls currently
                    // show, so the data is copied into the entry and not just left on screen.
                    if (billEntry.StockData == null && billEntry.StockPlaceData == null && StockControl.BarcodeResponse != null)
                    {
                        //让编辑的数据也复制，而不是只得控件上
                        billEntry.StockData = StockControl.BarcodeResponse;
                        billEntry.StockPlaceData = StockPlaceControl.BarcodeResponse;
                    }
                }
                // The controls are detached first. When no entry exists they stay empty; otherwise
                // they show that entry's stock data.
                StockControl.Detach();
                StockPlaceControl.Detach();
                if (billEntry != null)
                {
                    StockControl.Attach(billEntry.StockData);
                    StockPlaceControl.Attach(billEntry.StockPlaceData);
                }
            }
            else
            {
                bool lastDisable = DisableBindDataChanged;
                try
                {
                    DisableBindDataChanged = true;
                    foreach (var bindContextSet in _bindContexts)
                    {
                        var propertyInfo = bindContextSet.BindContext.BindControl.GetType().GetProperty(bindContextSet.BindContext.BindPropertyName,System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                        // DefaultValue is written as captured, without type conversion.
                        propertyInfo.SetValue(bindContextSet.BindContext.BindControl, bindContextSet.DefaultValue, null);
                        //recyle readonly
                        if (bindContextSet.ChangedReadOnly)
                        {
                            var readOnlyProperty = bindContextSet.BindContext.BindControl.GetType().GetProperty("ReadOnly", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                            readOnlyProperty.SetValue(bindContextSet.BindContext.BindControl,true,null);
                            bindContextSet.ChangedReadOnly =false;
                        }
                    }
                }
                finally
                {
                    DisableBindDataChanged = lastDisable;
                }
                // With no current record, both stock controls are left empty.
                StockControl.Detach();
                StockPlaceControl.Detach();
            }
        }

        #endregion

        #region StandardMethod

        /// <summary>
        /// not package barcode event.
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        protected virtual bool OnBarcodeHandleStockOrStockPlace(OperationResponse response)
        {
            // Virtual so a derived form can route stock scans to other controls; the base uses the
            // form's two stock controls.
            return HandleStockOrStockPlace(response, StockControl, StockPlaceControl);
        }

        protected bool HandleStockOrStockPlace(OperationResponse response,IBarcodeViewControl stock,IBarcodeViewControl stockPlace)
        {
            // A stock scan sets stock on the current entry and on every current entry, then
            // replaces the stock place with EmptyStockPlace when IsStockManager is false for the
            // attached stock.
            if(response.Category == BarcodeCategory.StockFromStockManager)
            {
                stock.Detach();
                stock.Attach(response);
                BillEntryContext currentBill = BillManager.GetCurrentBillEntry();
                if (currentBill != null)
                {
                    currentBill.StockData = response;
                }
                
                IList<BillEntryContext> bills = BillManager.GetCurrentBillEntrys();
                foreach(var billContext in bills)
                {
                    billContext.StockData = response;
                }
                if (!IsStockManager(stock.BarcodeResponse))
                {
                    stockPlace.Detach();
                    stockPlace.Attach(EmptyStockPlace);
                    foreach(var billContext in bills)
                    {
                        billContext.StockPlaceData = EmptyStockPlace;
                    }
                }
                return true;
            }else if(response.Category == BarcodeCategory.StockPlace)
            {
                //check stock 
                if (stock.IdValue == null)
                {
                    // A stock place is accepted only after a stock has been scanned and that stock
                    // passes IsStockManager; returning false rejects the scan.
                    LtMessageBox.MessageInfo("请先扫描仓库");
                    return false;
                }else
                {
                    if (!IsStockManager(stock.BarcodeResponse))
                    {
                        LtMessageBox.MessageInfo(string.Format("仓库:{0} 未启用仓位",stock.LostFocusCaption));
                        return false;
                    }
                }

                stockPlace.Detach();
                stockPlace.Attach(response);

                IList<BillEntryContext> bills = BillManager.GetCurrentBillEntrys();
                foreach(var billContext in bills)
                {
                    billContext.StockPlaceData = response;
                }
                return true;
            }else if(response.Category == BarcodeCategory.Package)
            {
                //reback : reback  get instance
                stock.Detach();
                // A package barcode is split on '|': the first part names the stock and the second
                // the stock place, so "S1|P1" gives "S1" and "P1". At least two parts are
                // required, or the index lookup throws.
                stockPlace.Detach();

                IgnoreCaseHashtable rowData = BarcodeViewController.GetResponseRowData(response);
                string[] barcodes = response.Barcode.Split('|');
                // Stock and stock-place responses are built from the package's row data, and the
                // attached results are copied into every current entry.
                stock.Attach(CreateStockFrom(barcodes[0], rowData));
                stockPlace.Attach(CreateStockPlaceFrom(barcodes[1], rowData));

                IList<BillEntryContext> bills = BillManager.GetCurrentBillEntrys();
                foreach (var billContext in bills)
                {
                    billContext.StockData = stock.BarcodeResponse;
                    billContext.StockPlaceData = stockPlace.BarcodeResponse;
                }
                return true;
            }else
            {
                // Other categories are not handled here and report false.
                return false;
            }
        }

        protected override bool OnBarcodeHandler(IBarcodeDevice device, OperationResponse response)
        {
            //应该此处事件最好转移到barcode check，而非单据
            //1.如是明细中的条码，扫描如果层级与扫描类型不相等禁用扫描，并提示用户
            //2.扫描仓库、仓位更新其它明细数据

            if(response.Category == BarcodeCategory.StockFromStockManager || response.Category == BarcodeCategory.StockPlace || response.Category == BarcodeCategory.Package)
            {
                // After a successful stock, stock place or package scan, each current entry's
                // barcode record is marked modified.
                bool rlt = OnBarcodeHandleStockOrStockPlace(response);
                if (rlt)
                {
                    foreach(var billContext in BillManager.GetCurrentBillEntrys())
                    {
                        BarcodeController.SetModifyData(billContext.BarcodeData);
                    }
                }
            }
            //仓库是必须的，仓位不是必须的       
            if (BarcodeViewController.IsGeneralBarcode(response.Category))
            {
                // General barcodes need stock on the current entry, and a stock place as well when
                // IsStockManager holds for that stock; returning false refuses the scan.
                BillEntryContext billEntry = BillManager.GetCurrentBillEntry();
                if(billEntry != null)
                {
                    if(billEntry.StockData == null)
                    {
                        LtMessageBox.MessageInfo("仓库不能为空");
                        return false;
                    }

                    if (IsStockManager(billEntry.StockData) && IsStockPlaceEmpty(billEntry.StockPlaceData))
                    {
                        LtMessageBox.MessageInfo("仓位不能为空");
                        return false;
                    }
                }
            }
            // Categories not checked above are accepted.
            return true;
        }

        protected override void OnBarcodeTigger(IBarcodeDevice device, string barcode)
        {
            
            // A package scan needs a stock id and a stock-place response first; otherwise the base
            // handler is skipped and the scan goes no further.
            if (BarcodeViewController.IsPackageBarcode(barcode))
            {
                //仓库数据不能唯一，有可能分布在多个仓位
                if (StockControl.IdValue == null)
                {
                    LtMessageBox.MessageInfo("仓库不能为空,请扫描仓库信息");
                    return;
                }
                if (StockPlaceControl.BarcodeResponse == null) 
                {
                    LtMessageBox.MessageInfo("仓位不能为空,请扫描仓位信息");
                    return;
                }
            }

            base.OnBarcodeTigger(device, barcode);
        }



        protected virtual bool InputValid()
        {
            // No bills or no standard barcodes fails silently; the checks below show a message for
            // the first entry that fails.
            if (BillManager.Bills.Count == 0 || BarcodeController.GetStandardBarcodes().Count == 0)
            {
                return false;
            }

            foreach (var bill in BillManager.Bills)
            {
                foreach (var billEntry in bill.CollectionData)
                {
                    if (billEntry.StockData == null)
                    {
                        LtMessageBox.MessageInfo("仓库不能为空");
                        return false;
                    }

                    if (IsStockManager(billEntry.StockData) && IsStockPlaceEmpty(billEntry.StockPlaceData))
                    {
                        LtMessageBox.MessageInfo("启用仓位管理的仓库所对应仓位不能为空");
                        return false;
                    }
                }
            }
            return true;
        }

        protected override void OnReset()
        {
            // Base reset runs first, then bills are cleared and both stock controls emptied.
            base.OnReset();
            BillManager.Reset();
            StockControl.Detach();
            StockPlaceControl.Detach();
        }

        /// <summary>
        /// 拷贝SP开头的主键信息
        /// </summary>
        /// <param name="toData">目标</param>
        /// <param name="fromData">源</param>
        protected virtual void CopySPDateTo(IgnoreCaseHashtable toData, IgnoreCaseHashtable fromData)
        {
            // Copies every key that starts with "FSP", ignoring case, overwriting existing target
            // keys.
            foreach (var item in fromData)
            {
                if (item.Key.StartsWith("FSP", StringComparison.CurrentCultureIgnoreCase))
                {
                    toData[item.Key] = item.Value;
                }
            }
        }


        /// <summary>
        ///  拷贝Stock开头的主键信息
        /// </summary>
        /// <param name="toData">目标</param>
        /// <param name="fromData">源</param>
        protected virtual void CopyStockDataTo(IgnoreCaseHashtable toData, IgnoreCaseHashtable fromData)
        {
            foreach (var item in fromData)
            {
                // Copies keys starting with "FStock". FIsStockMgr does not match that prefix, so
                // it is copied separately below.
                if (item.Key.StartsWith("FStock", StringComparison.CurrentCultureIgnoreCase))
                {
                    toData[item.Key] = item.Value;
                }
            }
            if (fromData.ContainsKey("FIsStockMgr"))
            {
                toData["FIsStockMgr"] = fromData["FIsStockMgr"];
            }
        }

        //从packageData中获取相关的StockData,一定要有[___@PackageParent]
        private OperationResponse CreateStockFrom(string barcode,IgnoreCaseHashtable rowData)
        {
            // Builds a stock response that has a single primary record holding only the stock
            // fields copied from the package row.
            OperationResponse rlt = new OperationResponse();
            rlt.Category = BarcodeCategory.StockFromStockManager;
            IgnoreCaseHashtable rowData2 = new IgnoreCaseHashtable(); ;
            CopyStockDataTo(rowData2, rowData);
            rlt.Barcode = barcode;
            rlt.PrimaryRecords.Add(rowData2);
            return rlt;
        }

        //从packageData中获取相关的StockPlaceData,一定要有[___@PackageParent]
        private OperationResponse CreateStockPlaceFrom(string barcode, IgnoreCaseHashtable rowData)
        {
            // Same as CreateStockFrom, but for stock place, copying the FSP-prefixed fields.
            OperationResponse rlt = new OperationResponse();
            rlt.Category = BarcodeCategory.StockPlace;
            IgnoreCaseHashtable rowData2 = new IgnoreCaseHashtable(); ;
            CopySPDateTo(rowData2, rowData);
            rlt.Barcode = barcode;
            rlt.PrimaryRecords.Add(rowData2);
            return rlt;
        }

        protected static bool DataEquals(object value1,object value2)
        {
            // null and DBNull are kept apart: null equals only null and DBNull only DBNull, so
            // null against DBNull is false.
            if(value1 == null || value1 == DBNull.Value)
            {
                if(value1 != DBNull.Value)
                {
                    return value2 ==null;
                }
                return value2 == DBNull.Value;
            }
            return value1.Equals(value2);
        }

        #endregion
    }
}
