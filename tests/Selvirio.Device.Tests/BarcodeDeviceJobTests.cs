/*
 * Joins barcode devices to a BarcodePortal and checks what reaches the portal's OnBarcode event.
 * The manual device is driven through a form that is shown and focused, and the test waits until
 * portal.GetActiveForm() returns a form before typing the barcode. The socket device is driven by
 * a TcpClient on a free loopback port. The client either echoes or alters the Int32 the device
 * sends first, then writes the barcode bytes. Each socket test stops its device in a finally
 * block, so the listening port is released even when an assertion fails.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Furious.Communication;
using NUnit.Framework;

namespace Selvirio.Device.Tests
{
    /// <summary>
    /// Devices are joined to the portal the way ApplicationRun does it: Initialize, RegisterDevice, Start.
    /// </summary>
    [TestFixture]
    public class BarcodeDeviceJobTests
    {
        /// <summary>
        /// Binding to port 0 makes the OS pick a free port; the number is read and the listener
        /// stopped. Another process could take the port before the device binds it, so the port is
        /// only likely to be free.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The device is given its portal before it is registered, and it is started only after
        /// both steps.
        /// </summary>
        private static void Join(IBarcodePortal portal, IBarcodeDevice device)
        {
            device.Initialize(portal);
            portal.RegisterDevice(device);
            device.Start();
        }

        /// <summary>
        /// STA is required because this test shows a Windows Forms window and pumps its messages on
        /// this thread.
        /// </summary>
        [Test, Timeout(20000), Apartment(ApartmentState.STA)]
        public void ManualDeviceDeliversTypedBarcodeToThePortal()
        {
            var portal = new BarcodePortal();
            string received = null;
            portal.OnBarcode += (device, barcode) => received = barcode;
            var manual = new ManualBarcodeDevice();
            Join(portal, manual);

            using (var form = new Form())
            {
                form.Show();
                form.Activate();
                // Without a window manager the focus arrives through the X server: wait for it, bounded.
                var until = System.DateTime.Now.AddSeconds(10);
                // Focus and DoEvents are repeated every 20 ms until the form counts as active or
                // the 10 s deadline passes. If the deadline passes, the barcode is still sent and
                // the assertion below decides the outcome.
                do
                {
                    form.Focus();
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep(20);
                } while (portal.GetActiveForm() == null && System.DateTime.Now < until);
                // The barcode is sent while the form is still shown, before the using disposes it.
                manual.SendBarcode("6901234567892");
            }

            Assert.AreEqual("6901234567892", received);
        }

        [Test, Timeout(20000)]
        public void SocketDeviceDeliversBarcodeAfterTheHandshake()
        {
            var portal = new BarcodePortal();
            string received = null;
            IBarcodeDevice sender = null;
            // The event lets the test wait, with a time bound, for a barcode that may be raised on
            // the device's own thread.
            var arrived = new ManualResetEvent(false);
            portal.OnBarcode += (device, barcode) => { sender = device; received = barcode; arrived.Set(); };
            var socketDevice = new SocketBarcodeDevice { Port = FreePort() };
            Join(portal, socketDevice);
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, socketDevice.Port);
                    client.ReceiveTimeout = 5000;
                    var reWriter = new StreamReWriter(client.GetStream());
                    // This is the handshake: the client reads the Int32 the device sends and
                    // writes the same value back. The drop test below sends that value plus one
                    // instead.
                    reWriter.WriteInt32(reWriter.ReadInt32());
                    reWriter.WriteBytes(Encoding.ASCII.GetBytes("PKG-0001"));

                    // Waiting inside the using keeps the connection open until the event fires or
                    // 5 s pass.
                    Assert.IsTrue(arrived.WaitOne(5000), "no barcode event");
                }
            }
            finally
            {
                socketDevice.Stop();
            }
            Assert.AreEqual("PKG-0001", received);
            // The handler's first argument must be this same SocketBarcodeDevice instance, not a
            // copy or wrapper.
            Assert.AreSame(socketDevice, sender);
        }

        [Test, Timeout(20000)]
        public void SocketDeviceDropsClientThatFailsTheHandshake()
        {
            var portal = new BarcodePortal();
            bool raised = false;
            portal.OnBarcode += (device, barcode) => raised = true;
            var socketDevice = new SocketBarcodeDevice { Port = FreePort() };
            Join(portal, socketDevice);
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, socketDevice.Port);
                    client.ReceiveTimeout = 5000;
                    var stream = client.GetStream();
                    var reWriter = new StreamReWriter(stream);
                    // Writing the value off by one fails the handshake, so the barcode written
                    // after it must never reach the portal.
                    reWriter.WriteInt32(reWriter.ReadInt32() + 1);
                    reWriter.WriteBytes(Encoding.ASCII.GetBytes("PKG-0002"));

                    // The device closes the connection (end of stream or reset) instead of reading the barcode.
                    int read;
                    try
                    {
                        // A read that returns 0 bytes means the device closed the connection at
                        // end of stream.
                        read = stream.Read(new byte[1], 0, 1);
                    }
                    catch (IOException e) when (!(e.InnerException is SocketException se && se.SocketErrorCode == SocketError.TimedOut))
                    {
                        // A reset arrives as an IOException and counts as a close. A receive
                        // timeout is excluded by the filter, so if the connection is still open
                        // after 5 s the exception escapes and the test fails.
                        read = 0;
                    }
                    Assert.AreEqual(0, read);
                }
            }
            finally
            {
                socketDevice.Stop();
            }
            // Only the OnBarcode handler sets raised, so false shows that PKG-0002 was never
            // delivered.
            Assert.IsFalse(raised);
        }
    }
}
