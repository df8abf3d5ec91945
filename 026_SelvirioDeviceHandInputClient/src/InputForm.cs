/*
 * Reads text from an always-on-top input form and, when the button is pressed, sends it to another
 * window found by a fixed title, using a WM_COPYDATA message. MapWnd finds and caches that
 * window's handle, and looks it up again when the cached handle is no longer a live window. The
 * click handler copies the text as UTF-16 bytes into unmanaged memory, sends it, and then frees
 * that memory.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;

namespace Selvirio.Device.HandInputClient
{
    public class InputForm : Form
    {
        [DllImport("Coredll.dll")]
        static extern int SendMessage(
            IntPtr hWnd,
            int Msg,
            int wParam,
            ref COPYDATASTRUCT lParam
        );

        [DllImport("Coredll.dll")]
        static extern bool IsWindow(IntPtr hWnd);

        [DllImport("Coredll.dll")]
        static extern IntPtr FindWindow(
            [MarshalAs(UnmanagedType.LPWStr)]
            string lpClassName,
            [MarshalAs(UnmanagedType.LPWStr)]
            string lpWindowName
        );

        const int WM_COPYDATA = 0x4A;

        /// <summary>
        /// Cached handle of the receiving window. It stays zero until a window with the title is
        /// found.
        /// </summary>
        IntPtr mapWnd = IntPtr.Zero;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.TextBox txtBarcode;

        /// <summary>
        /// Finds the window on first use, and again whenever the cached handle no longer names a
        /// live window, so a restarted receiver is picked up. Returns zero when no such window
        /// exists.
        /// </summary>
        private IntPtr MapWnd
        {
            get
            {
                if (mapWnd == IntPtr.Zero)
                {
                    mapWnd = FindWindow(null, "C3B0F9F2-176F-4AB1-9EE3-614F3F59F3B7");
                }
                if (!IsWindow(mapWnd))
                {
                    mapWnd = FindWindow(null, "C3B0F9F2-176F-4AB1-9EE3-614F3F59F3B7");
                }
                return mapWnd;
            }
        }

        public InputForm()
        {
            InitializeComponent();
            this.Load += new EventHandler(Form1_Load);
            this.txtBarcode.GotFocus += new EventHandler(txtBarcode_GotFocus);
        }

        /// <summary>
        /// Selecting all the text on focus lets the next input replace the previous value.
        /// </summary>
        void txtBarcode_GotFocus(object sender, EventArgs e)
        {
            txtBarcode.Select(0, txtBarcode.Text.Length);
        }

        void Form1_Load(object sender, EventArgs e)
        {
            this.Width = Screen.PrimaryScreen.WorkingArea.Width - 20;
        }
        private void btnSend_Click(object sender, EventArgs e) 
        {
            // The send is skipped when there is no text or no receiving window.
            if (string.IsNullOrEmpty(txtBarcode.Text))
            {
                return;
            }
            if (MapWnd == IntPtr.Zero)
            {
                return;
            }
            // For example, "AB" becomes 4 bytes, so cbData is 4 and no terminating null is sent.
            byte[] buf = Encoding.Unicode.GetBytes(txtBarcode.Text);
            COPYDATASTRUCT cpd = new COPYDATASTRUCT();
            cpd.dwData = 0;
            cpd.cbData = buf.Length;
            cpd.lpData = Marshal.AllocHGlobal(buf.Length);
            try
            {
                for (int i = 0; i < buf.Length; i++)
                {
                    Marshal.WriteByte(cpd.lpData, i, buf[i]);
                }
                // SendMessage waits until the receiver has handled the message, so the buffer can
                // be freed right after it in the finally block.
                SendMessage(MapWnd, WM_COPYDATA, 0, ref cpd);
            }
            finally
            {
                Marshal.FreeHGlobal(cpd.lpData);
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

        void InitializeComponent()
        {
            this.btnSend = new System.Windows.Forms.Button();
            this.txtBarcode = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(208, 40);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(65, 23);
            this.btnSend.TabIndex = 0;
            this.btnSend.Text = "发送";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // txtBarcode
            // 
            this.txtBarcode.Location = new System.Drawing.Point(13, 13);
            this.txtBarcode.Name = "txtBarcode";
            this.txtBarcode.Size = new System.Drawing.Size(260, 23);
            this.txtBarcode.TabIndex = 1;
            // 
            // InputForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(285, 68);
            this.Controls.Add(this.txtBarcode);
            this.Controls.Add(this.btnSend);
            this.MaximizeBox = false;
            this.Name = "InputForm";
            this.Text = "条码输入";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
