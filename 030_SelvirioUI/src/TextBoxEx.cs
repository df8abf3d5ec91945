/*
 * Shows captions taken from an attached OperationResponse row: the focus caption while the box has
 * focus and the lost-focus caption otherwise, switching in focus handlers that Attach registers
 * and Detach removes. IdValue reads the row's key field the same way. Pressing Enter in an
 * editable box raises KeyEnter once, from OnKeyDown or, failing that, from OnKeyPress, with the
 * _processKeyDown flag shared between them to avoid raising it twice.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;


namespace Selvirio.UI
{
    public class TextBoxEx : TextBox, IBarcodeViewControl
    {
        /// <summary>
        /// Backing delegate for KeyEnter, kept private so that only ProcessKeyDown invokes it.
        /// </summary>
        private EventHandler _keyEnterHandle;
        public event EventHandler KeyEnter { add { _keyEnterHandle += value; } remove { _keyEnterHandle -= value; } }


        /// <summary>
        /// Guards against adding the focus handlers more than once when Attach is called
        /// repeatedly.
        /// </summary>
        private bool isRegisterEvents = false;

        //编辑时用到的存储主键ID
        private object _idValue;

        /// <summary>
        /// Set when OnKeyDown has already raised KeyEnter for the current key, and cleared at the
        /// start of every key down.
        /// </summary>
        private bool _processKeyDown = false;







        private System.ComponentModel.IContainer components;



        public TextBoxEx()
        {
            InitializeComponent();
            CanRaiseEnteryWithEmpty = false;
        }



        private string _idKey;
        /// <summary>
        /// 主键的字段或键
        /// </summary>
        public string IdKey
        {
            get { return _idKey; }
            set { _idKey = value; }
        }


        /// <summary>
        /// 返回数据行的主键值
        /// </summary>
        public object IdValue
        {
            get 
            {
                if (BarcodeResponse!=null)
                {
                   // While a response is attached, every read looks up IdKey in its row again and
                   // caches the result, so a value given through the setter is overwritten. After
                   // Detach the field is null until it is set again.
                   _idValue = BarcodeViewController.GetResponseRowData(BarcodeResponse)[IdKey];
                }
                return _idValue; 
            }

            set { _idValue = value; }
        }


        private Selvirio.Business.OperationResponse _barcodeResponse;
        /// <summary>
        /// 条码对象
        /// </summary>
        public Selvirio.Business.OperationResponse BarcodeResponse
        {
            get { return _barcodeResponse; }
            private set { _barcodeResponse = value; }
        }


        /// <summary>
        /// 焦点获得的标题
        /// </summary>
        public string FocusCaption
        {
            get
            {
                if (BarcodeResponse != null)
                {
                    // Appending "" turns a null field value into an empty string.
                    return BarcodeViewController.GetResponseRowData(BarcodeResponse)[FocusCaptionKey] + "";
                }
                else
                {
                    return this.Text;
                }
            }
        }


        /// <summary>
        /// 失去焦点时的标题
        /// </summary>
        public string LostFocusCaption
        {
            get
            {
                if (BarcodeResponse != null)
                {
                    return BarcodeViewController.GetResponseRowData(BarcodeResponse)[LostFocusCaptionKey] + "";
                }
                else
                {
                    return this.Text;
                }
            }
        }




        private string _focusCaptionKey;
        /// <summary>
        /// 焦点获得的字段或键
        /// </summary>
        public string FocusCaptionKey 
        {
            get 
            {
                return _focusCaptionKey;
            
            }
            set { _focusCaptionKey = value; }
        
        }



        private string _lostFocusCaptionKey;
        /// <summary>
        /// 失去焦点的字段或键
        /// </summary>
        public string LostFocusCaptionKey
        {
            get { return _lostFocusCaptionKey; }
            set { _lostFocusCaptionKey = value; }
        }





        /// <summary>
        /// 绑定控件与返回的数据
        /// </summary>
        /// <param name="barcodeResponse">数据对象</param>
        public void Attach(Selvirio.Business.OperationResponse barcodeResponse)
        {
            // Setting the response first matters because FocusCaption and LostFocusCaption read it
            // when the text is chosen below.
            BarcodeResponse = barcodeResponse;

            if (!isRegisterEvents)
            {
                isRegisterEvents = true;
                this.GotFocus += new EventHandler(TextBoxEx_GotFocus);
                this.LostFocus += new EventHandler(TextBoxEx_LostFocus);

            }

            // Focus() tries to move input focus to this box and returns whether it succeeded. The
            // caption is chosen from that result, so attaching also pulls focus here.
            this.Text = this.Focus() ? FocusCaption : LostFocusCaption;

        }


        /// <summary>
        /// 分离控件与返回的数据
        /// </summary>
        public void Detach()
        {
            if (BarcodeResponse != null)
            {
                _idValue = null;
                BarcodeResponse = null;
            }

            if (isRegisterEvents)
            {
                isRegisterEvents = false;
                // A new delegate for the same instance method compares equal, so this removes the
                // handler added in Attach.
                this.GotFocus -= new EventHandler(TextBoxEx_GotFocus);
                this.LostFocus -= new EventHandler(TextBoxEx_LostFocus);
            }
            this.Text = "";
        }




        private bool _isFocusSelectAll = false;


        public bool IsFocusSelectAll 
        {
            get 
            {
                return _isFocusSelectAll;
            }
            set 
            {
                _isFocusSelectAll = value;
            
            }
        
        }





        void TextBoxEx_LostFocus(object sender, EventArgs e)
        {
            this.Text = LostFocusCaption;

        }

        void TextBoxEx_GotFocus(object sender, EventArgs e)
        {


            this.Text = FocusCaption;
            if (IsFocusSelectAll)
            {
                // Selecting the whole caption lets the next typed or scanned input replace it.
                this.Select(0, this.Text.Length);
            }
        }


        /// <summary>
        /// 是否按键响应 在 回车 键按下的时候可以允许输入框为空，默认不允许空
        /// </summary>
        private bool _canRaiseEnteryWithEmpty;
        /// <summary>
        /// 是否按键响应 在 回车 键按下的时候可以允许输入框为空，默认不允许空
        /// </summary>
        public bool CanRaiseEnteryWithEmpty 
        {
            get 
            {
                return _canRaiseEnteryWithEmpty;
            
            }
            set 
            {
                _canRaiseEnteryWithEmpty = value;
            
            }
        
        }



        private void ProcessKeyDown()
        {



            // Copying to a local keeps the null check and the call on the same delegate if a
            // subscriber is removed in between.
            EventHandler handle = _keyEnterHandle;
            if (handle !=null)
            {
                handle(this, EventArgs.Empty);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            // (char)Keys.Enter is the carriage-return character that a KeyPress for Enter carries.
            if (e.KeyChar == (char)Keys.Enter)
            {
                if (!this.ReadOnly)
                {

                    // The same conditions as in OnKeyDown. When they held at key down, KeyEnter
                    // was already raised there, so this path raises only if OnKeyDown did not.
                    if (this.CanRaiseEnteryWithEmpty || (!String.IsNullOrEmpty(this.Text)))
                    {
                        if (!_processKeyDown)
                        {
                            ProcessKeyDown();
                        }
                    }
                }
            }
        }


        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Resetting here lets each new key press decide again, so one Enter never counts for
            // the next.
            _processKeyDown = false;

            base.OnKeyDown(e);


            if (e.KeyCode == Keys.Enter)
            {
                if (!this.ReadOnly) 
                {

                    // An empty box raises KeyEnter only when CanRaiseEnteryWithEmpty is true,
                    // which the constructor sets to false.
                    if (this.CanRaiseEnteryWithEmpty || (!String.IsNullOrEmpty(this.Text)))
                    {
                        // Set before the call so the KeyPress that follows for the same Enter is
                        // skipped.
                        _processKeyDown = true;

                        ProcessKeyDown();

                        
                    }
                }
            }
        }



        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);

        }
        #region IBarcodeViewControl 成员

        /// <summary>
        /// Explicit interface implementation that forwards to the TextBox ReadOnly property.
        /// Because of that, a read-only box never raises KeyEnter.
        /// </summary>
        bool IBarcodeViewControl.ReadOnly
        {
            get
            {
                return this.ReadOnly;
            }
            set
            {
                this.ReadOnly = value;
            }
        }

        #endregion
    }
}
