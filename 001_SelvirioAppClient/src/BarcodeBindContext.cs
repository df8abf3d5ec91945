/*
 * Describes one binding between a control property and a field of the current barcode record, with
 * types for converting in each direction and optional validation and success callbacks.
 * BarcodeUpdateValidResult carries the old and new values to the validation callback, which
 * decides the outcome by setting Valid and ErrorMsg.
 */
using System;
using System.Windows.Forms;

namespace Selvirio.AppClient
{
    public class BarcodeBindContext
    {
        private Control _bindControl;
        private string _bindPropertyName;
        private Type _bindpropertyType;
        private string _bindMemberName;
        private Type _bindMemberType;
        private Action<BarcodeUpdateValidResult> _updateValueCheck;
        private Action<BarcodeBindContext> _succed;

        public BarcodeBindContext()
        {
        }

        /// <summary>
        /// Chains to the full constructor with no validation callback.
        /// </summary>
        public BarcodeBindContext(Control bindControl, string bindPropertyName, Type bindPropertyType,string bindMemberName, Type bindMemberType):this(bindControl, bindPropertyName, bindPropertyType, bindMemberName, bindMemberType,null)
        {
        }

        public BarcodeBindContext(Control bindControl, string bindPropertyName, Type bindPropertyType, string bindMemberName, Type bindMemberType,Action<BarcodeUpdateValidResult> updateValueCheck)
        {
            this.BindControl = bindControl;
            this.BindPropertyName = bindPropertyName;
            this.BindPropertyType = bindPropertyType;
            this.BindMemberName = bindMemberName;
            this.BindMemberType = bindMemberType;
            this.UpdateValueCheck = updateValueCheck;
        }


        public Control BindControl
        {
            get { return _bindControl; }
            set { _bindControl = value; }
        }

        public string BindPropertyName
        {
            get { return _bindPropertyName; }
            set { _bindPropertyName = value; }
        }

        /// <summary>
        /// Target type when record values are loaded into the control; BindMemberType is the target
        /// when the control value is written back.
        /// </summary>
        public Type BindPropertyType
        {
            get { return _bindpropertyType; }
            set { _bindpropertyType = value; }
        }

        public string BindMemberName
        {
            get { return _bindMemberName; }
            set { _bindMemberName = value; }
        }

        public Type BindMemberType
        {
            get { return _bindMemberType; }
            set { _bindMemberType = value; }
        }

        /// <summary>
        /// Receives the old value, the new value and Valid set to true. It rejects by setting Valid
        /// to false or by throwing.
        /// </summary>
        public Action<BarcodeUpdateValidResult> UpdateValueCheck
        {
            get { return _updateValueCheck; }
            set { _updateValueCheck = value; }
        }

        /// <summary>
        /// Runs only after a value has been written into the record.
        /// </summary>
        public Action<BarcodeBindContext> SucceedUpdateValue
        {
            get { return _succed; }
            set { _succed = value; }
        }
    }

    public class BarcodeUpdateValidResult
    {
        private object _oldValue;
        private object _newValue;
        private bool _valid;
        public string ErrorMsg;

        public BarcodeUpdateValidResult()
        {
            // Valid starts true, so a check that leaves it untouched accepts the new value.
            Valid = true;
        }

        public object OldValue
        {
            get { return _oldValue; }
            set { _oldValue = value; }
        }

        public object NewValue
        {
            get { return _newValue;}
            set { _newValue = value; }
        }

        public bool Valid
        {
            get { return _valid; }
            set { _valid = value; }
        }
        
    }
}
