// Stand-in for Microsoft.WindowsCE.Forms' MessageWindow, Message and KeyModifiers. There are no native windows
// here: each MessageWindow gets a handle of its own, and SendMessage hands a message addressed to that handle
// to the window's WndProc on the sender's thread.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.WindowsCE.Forms
{
    /// <summary>The modifier flags of a hot key (the values WM_HOTKEY carries in the low word of lParam).</summary>
    [Flags]
    public enum KeyModifiers
    {
        None = 0,
        Alt = 1,
        Control = 2,
        Shift = 4,
        Win = 8
    }

    public struct Message
    {
        public IntPtr HWnd { get; set; }

        public int Msg { get; set; }

        public IntPtr WParam { get; set; }

        public IntPtr LParam { get; set; }

        public IntPtr Result { get; set; }

        public static Message Create(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            return new Message { HWnd = hWnd, Msg = msg, WParam = wParam, LParam = lParam };
        }
    }

    public class MessageWindow : IDisposable
    {
        private static readonly Dictionary<IntPtr, MessageWindow> windows = new Dictionary<IntPtr, MessageWindow>();
        private static int lastHandle;

        public MessageWindow()
        {
            Hwnd = new IntPtr(Interlocked.Increment(ref lastHandle));
            lock (windows)
                windows.Add(Hwnd, this);
        }

        public IntPtr Hwnd { get; private set; }

        public string Text { get; set; }

        protected virtual void WndProc(ref Message m)
        {
        }

        /// <summary>Delivers <paramref name="m"/> to the window its HWnd names, if that window is open.</summary>
        public static void SendMessage(ref Message m)
        {
            MessageWindow window;
            lock (windows)
                windows.TryGetValue(m.HWnd, out window);
            if (window != null)
                window.WndProc(ref m);
        }

        public void Dispose()
        {
            lock (windows)
                windows.Remove(Hwnd);
            GC.SuppressFinalize(this);
        }
    }
}
