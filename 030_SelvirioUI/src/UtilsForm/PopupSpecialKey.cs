/*
 * Opens a small modal symbol pad over a text box when Return is pressed twice in a row in it. The
 * pad edits a copy of the text: six buttons insert -, ., /, \, * or # at the caret, OK copies the
 * text and caret back to the target, and Cancel discards the copy. The constructor hooks the
 * target's KeyDown and Dispose unhooks it. A static dictionary shared by all instances remembers
 * which boxes have just seen one Return.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace Selvirio.UI.UtilsForm
{
    /// <summary>
    /// 自动弹出数字键盘窗口
    /// </summary>
    class PopupSpecialKey : IDisposable
    {
        private readonly TextBox targetTextbox;

        /// <summary>
        /// Holds a key for each text box that has just received one Return. The stored int is
        /// always 0, and only the key's presence is read.
        /// </summary>
        private static readonly Dictionary<TextBox, int> KeepTimers = new Dictionary<TextBox, int>();

        private Form keyform;

        private TextBox conceptTextbox;

        public PopupSpecialKey(TextBox targetTextbox)
        {
            this.targetTextbox = targetTextbox;
            this.targetTextbox.KeyDown += TargetTextboxKeyDown;
        }

        private void TargetTextboxKeyDown(object sender, KeyEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            // Any other key clears the pending Return, so Return, A, Return does not open the pad.
            if (e.KeyCode != Keys.Return)
            {
                if (KeepTimers.ContainsKey(tb))
                    KeepTimers.Remove(tb);
            }
            else
                if (!KeepTimers.ContainsKey(tb))
                    KeepTimers.Add(tb, 0);
                else
                {
                    KeepTimers.Remove(tb);
                    // On the second consecutive Return, the marker is removed first so the next
                    // pair starts fresh, and then the pad opens modally.
                    this.ShowUp();
                }
        }


        public void ShowUp()
        {
            this.keyform = new Form();

            // The buttons sit side by side at x = 0, 30 and so on up to 150, filling the form's
            // 180-pixel width.
            for (int i = 0; i < 6; i++)
            {
                Button btn = new Button() { Size = new System.Drawing.Size(30, 30), Location = new System.Drawing.Point(i * 30, 0) };
                switch (i)
                {
                    default:
                    case 0: btn.Text = "-"; break;
                    case 1: btn.Text = "."; break;
                    case 2: btn.Text = "/"; break;
                    case 3: btn.Text = "\\"; break;
                    case 4: btn.Text = "*"; break;
                    case 5: btn.Text = "#"; break;
                }
                btn.Click += new EventHandler(ButtonClick);
                this.keyform.Controls.Add(btn);
            }
            this.keyform.Location = new System.Drawing.Point(40, 130);
            this.keyform.Height = 112;
            this.keyform.Width = 180;
            this.keyform.MaximizeBox = this.keyform.MinimizeBox = false;
            this.keyform.TopMost = true;

            // Edits go to this copy, which starts from the target's text, so nothing reaches the
            // target unless OK is pressed.
            this.conceptTextbox = new TextBox() { Location = new System.Drawing.Point(0, 30), Size = new System.Drawing.Size(180, 35), Text = this.targetTextbox.Text };

            this.keyform.Controls.Add(this.conceptTextbox);

            Button btnCancel = new Button() { Text = "Cancel" };
            btnCancel.Click += new EventHandler(CancelButtonClick);

            Button btnOk = new Button() { Text = "OK" };
            btnOk.Click += new EventHandler(OkButtonClick);

            btnCancel.Size = btnOk.Size = new System.Drawing.Size(90, 30);

            btnCancel.Location = new System.Drawing.Point(0, 60);
            btnOk.Location = new System.Drawing.Point(90, 60);

            this.keyform.Controls.Add(btnCancel);
            this.keyform.Controls.Add(btnOk);

            this.keyform.Load += ((sender, e) =>
                {
                    //容错机制
                    new Thread(new ThreadStart(() =>
                    {
                        // The background thread waits 100 ms and then uses BeginInvoke to set the
                        // caret and focus on the UI thread after Load has returned. If the form is
                        // gone by then, BeginInvoke throws InvalidOperationException.
                        Thread.Sleep(100);
                        try
                        {
                            keyform.BeginInvoke(new ThreadStart(() =>
                                    {
                                        this.conceptTextbox.SelectionStart = this.targetTextbox.SelectionStart;
                                        this.conceptTextbox.Focus();
                                    }));
                        }
                        catch (InvalidOperationException)
                        {
                            // The pad was already closed; nothing to focus.
                        }
                    })).Start();
                }
                );

            // Blocks until OK or Cancel disposes the form.
            this.keyform.ShowDialog();
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            this.targetTextbox.Text = this.conceptTextbox.Text;
            // The caret is copied after Text, because assigning Text resets the selection.
            this.targetTextbox.SelectionStart = this.conceptTextbox.SelectionStart;

            this.keyform.Dispose();
        }

        private void CancelButtonClick(object sender, EventArgs e)
        {
            this.keyform.Dispose();
        }

        private void ButtonClick(object sender, EventArgs e)
        {
            int idxSlection = this.conceptTextbox.SelectionStart;
            // Inserts at the old caret index, then the post-increment moves the caret past the new
            // character. For example, text 12 with the caret at 1 plus - becomes 1-2 with the
            // caret at 2.
            this.conceptTextbox.Text = this.conceptTextbox.Text.Insert(idxSlection++, ((Button)sender).Text);
            this.conceptTextbox.SelectionStart = idxSlection;
            // Focus goes back to the copy, because clicking the button took it away.
            this.conceptTextbox.Focus();
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Only unhooks the key handler; any KeepTimers entry for this box stays until its next
            // key press.
            this.targetTextbox.KeyDown -= TargetTextboxKeyDown;
        }

        #endregion
    }
}
