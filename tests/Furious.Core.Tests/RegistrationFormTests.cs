/*
 * Runs CheckCopyright.Check(true), which the test expects to wait on a RegistrationForm dialog,
 * and closes that dialog from a timer. The timer is a System.Windows.Forms.Timer, which ticks on
 * this thread's message loop. Its handler therefore runs only while the check is pumping messages
 * for its open form.
 */
using System.Linq;
using System.Windows.Forms;
using Furious.Design;
using NUnit.Framework;

namespace Furious.Core.Tests
{
    /// <summary>019's design-tool licence check under Mono, where WMI gives no processor id.</summary>
    [TestFixture]
    public class RegistrationFormTests
    {
        [Test]
        public void WithoutAnActiveCodeTheCheckShowsThisMachinesCodeAndCancellingLeavesItRefused()
        {
            string shown = null;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                var form = System.Windows.Forms.Application.OpenForms.OfType<RegistrationForm>().FirstOrDefault();
                // Ticks before the form exists or is shown are ignored, so polling every 200 ms
                // simply waits for it.
                if (form == null || !form.Visible)
                    return;
                // Stopping first keeps a later tick from reading or cancelling the form a second
                // time.
                timer.Stop();
                shown = form.Controls.OfType<TextBox>().First(t => t.ReadOnly).Text;
                form.DialogResult = DialogResult.Cancel;
            };
            timer.Start();
            bool licensed = CheckCopyright.Check(true);
            timer.Dispose();

            // The code shown must equal the local machine code and be four groups of eight
            // uppercase hex digits joined by hyphens.
            Assert.That(shown, Is.EqualTo(Cryptography.RsaVerifyHelper.GetLocalMachineCode()).And.Match("^[0-9A-F]{8}(-[0-9A-F]{8}){3}$"));
            Assert.That(licensed, Is.False);
        }
    }
}
