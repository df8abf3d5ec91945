/*
 * Runs InputForm as the message loop on a multithreaded-apartment main thread.
 */
using System;
using System.Windows.Forms;

namespace Selvirio.Device.HandInputClient
{
    static class Program
    {
        [MTAThread]
        static void Main()
        {
            Application.Run(new InputForm());
        }
    }
}
