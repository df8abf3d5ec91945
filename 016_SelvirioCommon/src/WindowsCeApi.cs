/*
 * Lets one managed binary call the same Win32 functions on Windows CE and on desktop Windows. Each
 * native function is imported twice, from Coredll.dll or Toolhelp.dll for CE and from User32.dll
 * or Kernel32.dll for the desktop. Each public static wrapper checks
 * Environment.OSVersion.Platform on every call and forwards to the matching import. The wrappers
 * cover windows and messages, hooks, hot keys, synthetic key input, mutexes, global atoms, handles
 * and error codes. GetProcesses walks a Toolhelp snapshot through one reused unmanaged buffer and
 * turns each entry into a SimpleProcessInfo, which copies the process ID and executable name out
 * of that buffer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace Selvirio.Common
{
    /// <summary>
    /// Sequential message record fixed at 28 bytes: five 4-byte fields (hwnd, message, wParam,
    /// lParam, time) take 20 bytes, and the 8-byte point fills the remaining 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    public struct WindowsMsg
    {
        /// <summary>
        /// The handle is marshalled as a 4-byte integer, which matches the 28-byte size only with
        /// 32-bit handles.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public IntPtr hwnd;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 message;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 wParam;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 lParam;
        [MarshalAs(UnmanagedType.U4)]
        public UInt32 time;
        /// <summary>
        /// Embedded by value and occupying the last 8 of the 28 bytes.
        /// </summary>
        public WindowsMsgPoint pt;
    }

    /// <summary>
    /// Two 4-byte signed coordinates, which gives the fixed size of 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct WindowsMsgPoint
    {
        [MarshalAs(UnmanagedType.I4)]
        public Int32 X;
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Y;
    }

    /// <summary>
    /// 钩子回调
    /// </summary>
    /// <param name="nCode"></param>
    /// <param name="wParam"></param>
    /// <param name="lParam"></param>
    /// <returns></returns>
    public delegate int HookCallback(int nCode, int wParam, int lParam);

    /// <summary>
    /// 封装Windows C API
    /// </summary>
    public class WindowsCeApi
    {
        /// <summary>
        /// 共享常量
        /// </summary>
        private const int INVALID_HANDLE_VALUE = -1;
        /// <summary>
        /// GetProcesses ORs these two flags into a single snapshot request: 0x40000000 | 0x00000002
        /// = 0x40000002.
        /// </summary>
        private const uint TH32CS_SNAPNOHEAPS = 0x40000000;
        private const uint TH32CS_SNAPPROCESS = 0x00000002;
        /// <summary>
        /// Serves as the bound of the character-read loop in SimpleProcessInfo, which steps by 2.
        /// </summary>
        private const int MAX_PATH = 260;
        /// <summary>
        /// This is the error code CreateMutex leaves behind when a mutex with the requested name
        /// already exists; the CreateMutex wrapper compares GetLastWin32Error against it to set
        /// isExist.
        /// </summary>
        private const int ERROR_ALREADY_EXISTS = 183;

        //IsWindow为Windows CE和Desktop使用的函数名
        //函数签名与返回值一致，但函数名称不一致，需要指定入口函数名
        [DllImport("Coredll.dll", EntryPoint = "IsWindow")]
        private static extern bool CE_IsWindow(IntPtr hWnd);
        [DllImport("User32.dll", EntryPoint = "IsWindow")]
        private static extern bool Windows_IsWindow(IntPtr hWnd);

        /// <summary>
        /// The CE import takes both a class name and a window name as wide strings.
        /// </summary>
        [DllImport("Coredll.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr CE_FindWindow([MarshalAs(UnmanagedType.LPWStr)] string lpClassName, [MarshalAs(UnmanagedType.LPWStr)] string lpWindowName);
        /// <summary>
        /// The desktop side binds to FindWindowExW, which adds parent and child-after handles and
        /// takes the class as a raw pointer.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "FindWindowExW")]
        private static extern IntPtr Windows_FindWindow(IntPtr hParent, IntPtr hAfter, IntPtr hClassName, [MarshalAs(UnmanagedType.LPWStr)] string lpWindowName);

        [DllImport("Coredll.dll", EntryPoint = "PostMessage")]
        private static extern bool CE_PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("User32.dll", EntryPoint = "PostMessage")]
        private static extern bool Windows_PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// SendMessage returns the window procedure's result, whereas PostMessage only reports
        /// whether the message was queued.
        /// </summary>
        [DllImport("Coredll.dll", EntryPoint = "SendMessage")]
        private static extern int CE_SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int Windows_SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// The message is written into whatever unmanaged memory lpMsg points to, so the caller
        /// supplies a buffer at least as large as the record, which is 28 bytes for WindowsMsg.
        /// </summary>
        [DllImport("Coredll.dll", EntryPoint = "GetMessage")]
        private static extern bool CE_GetMessage(IntPtr lpMsg, IntPtr hWnd, int wMsgFilterMin, int wMsgFilterMax);
        [DllImport("User32.dll", EntryPoint = "GetMessage")]
        private static extern bool Windows_GetMessage(IntPtr lpMsg, IntPtr hWnd, int wMsgFilterMin, int wMsgFilterMax);


        /// <summary>
        /// 设置消息钩子，监视消息处理过程，也可修改消息处理过程
        /// </summary>
        /// <param name="idHook"></param>
        /// <param name="hookProc"></param>
        /// <param name="hinstance"></param>
        /// <param name="dwThreadId"></param>
        /// <returns></returns>
        [DllImport("CoreDll.dll", EntryPoint = "SetWindowsHookExW")]
        private static extern int CE_SetWindowsHookExW(int idHook, HookCallback hookProc, IntPtr hinstance, uint dwThreadId);
        /// <summary>
        /// The desktop hook handle comes back as an int, the same type that UnhookWindowsHookEx and
        /// CallNextHookEx take as their handle.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "SetWindowsHookEx")]
        private static extern int Windows_SetWindowsHookEx(int idHook, HookCallback hookProc, IntPtr hinstance, uint dwThreadId);

        /// <summary>
        /// 取消由 SetWindowsHookEx 函数对指定钩子链设置的钩子过程。
        /// </summary>
        /// <param name="idHook"></param>
        /// <returns></returns>
        [DllImport("User32.dll", EntryPoint = "UnhookWindowsHookEx")]
        private static extern bool Windows_UnhookWindowsHookEx(int idHook);
        [DllImport("CoreDll.dll", EntryPoint = "UnhookWindowsHookEx")]
        private static extern bool CE_UnhookWindowsHookEx(int idHook);

        /// <summary>
        /// 将当前消息传递到钩子链中的下一个钩子过程。一个钩子过程可以在处理一个消息之前或之后调用该函数。
        /// </summary>
        /// <param name="hhk"></param>
        /// <param name="nCode"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        [DllImport("User32.dll", EntryPoint = "CallNextHookEx")]
        private static extern int Windows_CallNextHookEx(int hhk, int nCode, int wParam, int lParam);
        [DllImport("CoreDll.dll", EntryPoint = "CallNextHookEx")]
        private static extern int CE_CallNextHookEx(int hhk, int nCode, int wParam, int lParam);


        /// <summary>
        /// MessageBox
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="lpText"></param>
        /// <param name="lpCaption"></param>
        /// <param name="uType"></param>
        /// <returns></returns>
        [DllImport("CoreDll.dll", EntryPoint = "MessageBoxW")]
        private static extern int CE_MessageBoxW(IntPtr hWnd, string lpText, string lpCaption, uint uType);
        /// <summary>
        /// Only the desktop import sets CharSet.Unicode, so the strings are marshalled as UTF-16 as
        /// the W entry point expects.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "MessageBoxW", CharSet = CharSet.Unicode)]
        private static extern int Windows_MessageBoxW(IntPtr hWnd, string lpText, string lpCaption, uint uType);


        /// <summary>
        /// 获取GetLastError
        /// </summary>
        /// <returns></returns>
        [DllImport("CoreDll.dll", EntryPoint = "GetLastError")]
        private static extern int CE_GetLastError();
        [DllImport("Kernel32.dll", EntryPoint = "GetLastError")]
        private static extern int Windows_GetLastError();


        /// <summary>
        /// 获取线程ID
        /// </summary>
        /// <returns></returns>
        [DllImport("Kernel32.dll", EntryPoint = "GetCurrentThreadId")]
        private static extern uint Windows_GetCurrentThreadId();


        /// <summary>
        /// 获取进程ID
        /// </summary>
        /// <returns></returns>
        [DllImport("CoreDll.dll", EntryPoint = "GetCurrentProcessId")]
        private static extern int CE_GetCurrentProcessId();
        [DllImport("Kernel32.dll", EntryPoint = "GetCurrentProcessId")]
        private static extern int Windows_GetCurrentProcessId();


        /// <summary>
        /// 快捷键
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="id"></param>
        /// <param name="fsModifiers"></param>
        /// <param name="vk"></param>
        /// <returns></returns>
        [DllImport("CoreDll.dll", EntryPoint = "RegisterHotKey")]
        private static extern bool CE_RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);
        [DllImport("User32.dll", EntryPoint = "RegisterHotKey")]
        private static extern bool Windows_RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);
        /// <summary>
        /// A hot key is removed by passing the same window and id pair that RegisterHotKey used.
        /// </summary>
        [DllImport("User32.dll", EntryPoint = "UnregisterHotKey")]
        private static extern bool Windows_UnregisterHotKey(IntPtr hWnd, int id);
        [DllImport("CoreDll.dll", EntryPoint = "UnregisterHotKey")]
        private static extern bool CE_UnregisterHotKey(IntPtr hWnd, int id);


        /// <summary>
        /// Synthesizes one key event: bVk is the virtual key code, and dwFlags distinguishes
        /// key-down from key-up.
        /// </summary>
        [DllImport("CoreDll.dll", EntryPoint = "keybd_event")]
        private static extern void CE_keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);
        [DllImport("User32.dll", EntryPoint = "keybd_event")]
        private static extern void Windows_keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        /// <summary>
        /// 关闭内核对象。其中包括文件、文件映射、进程、线程、安全和同步对象等
        /// </summary>
        /// <param name="hObject"></param>
        /// <returns></returns>
        [DllImport("Coredll.dll", EntryPoint = "CloseHandle")]
        private static extern int CE_CloseHandle(IntPtr hObject);
        /// <summary>
        /// GetProcesses also uses this import to close the desktop snapshot handle.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "CloseHandle")]
        private static extern int Windows_CloseHandle(IntPtr hObject);


        /// <summary>
        /// MUTEX
        /// </summary>
        /// <param name="lpMutexAttributes"></param>
        /// <param name="bInitialOwner"></param>
        /// <param name="lpName"></param>
        /// <returns></returns>
        [DllImport("Coredll.dll", SetLastError = true, EntryPoint = "CreateMutex")]
        private static extern IntPtr CE_CreateMutex(IntPtr lpMutexAttributes, bool bInitialOwner, [MarshalAs(UnmanagedType.LPWStr)] string lpName);
        /// <summary>
        /// The desktop import uses the wide entry CreateMutexW and takes the initial-ownership flag
        /// as an int. Both mutex creators set SetLastError so that the wrapper can read
        /// ERROR_ALREADY_EXISTS afterwards.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true, EntryPoint = "CreateMutexW")]
        private static extern IntPtr Windows_CreateMutex(IntPtr lpMutexAttributes, int bInitialOwner, [MarshalAs(UnmanagedType.LPWStr)] string lpName);
        [DllImport("Coredll.dll", EntryPoint = "ReleaseMutex")]
        private static extern bool CE_ReleaseMutex(IntPtr hMutex);
        [DllImport("Kernel32.dll", EntryPoint = "ReleaseMutex")]
        private static extern bool Windows_ReleaseMutex(IntPtr hMutex);


        /// <summary>
        /// Atom
        /// </summary>
        /// <param name="lpString"></param>
        /// <returns></returns>
        [DllImport("Coredll.dll", EntryPoint = "GlobalAddAtom")]
        private static extern int CE_GlobalAddAtom(string lpString);
        /// <summary>
        /// An atom is a 16-bit value, which is why the delete imports below take a short.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "GlobalAddAtom")]
        private static extern int Windows_GlobalAddAtom(string lpString);

        [DllImport("Coredll.dll", EntryPoint = "GlobalDeleteAtom")]
        private static extern int CE_GlobalDeleteAtom(short nAtom);
        [DllImport("Kernel32.dll", EntryPoint = "GlobalDeleteAtom")]
        private static extern int Windows_GlobalDeleteAtom(short nAtom);




        /// <summary>
        /// Process Toolhelp API
        /// </summary>
        /// <param name="dwFlags"></param>
        /// <param name="th32ProcessID"></param>
        /// <returns></returns>
        [DllImport("Toolhelp.dll", EntryPoint = "CreateToolhelp32Snapshot")]
        private static extern IntPtr CE_CreateToolhelp32Snapshot(uint dwFlags, uint th32ProcessID);
        /// <summary>
        /// On CE the snapshot and process-walk imports come from Toolhelp.dll; on the desktop they
        /// come from Kernel32.dll.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "CreateToolhelp32Snapshot")]
        private static extern IntPtr Windows_CreateToolhelp32Snapshot(uint dwFlags, uint th32ProcessID);

        [DllImport("Toolhelp.dll", EntryPoint = "Process32First")]
        private static extern bool CE_Process32First(IntPtr hSnapshot, IntPtr lppe);
        /// <summary>
        /// The desktop side uses the W entry points, so the executable name in the entry is UTF-16,
        /// which SimpleProcessInfo reads as 2-byte characters.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "Process32FirstW")]
        private static extern bool Windows_Process32First(IntPtr hSnapshot, IntPtr lppe);


        [DllImport("Toolhelp.dll", EntryPoint = "Process32Next")]
        private static extern bool CE_Process32Next(IntPtr hSnapshot, IntPtr lppe);
        [DllImport("Kernel32.dll", EntryPoint = "Process32NextW")]
        private static extern bool Windows_Process32Next(IntPtr hSnapshot, IntPtr lppe);


        /// <summary>
        /// GetProcesses closes CE snapshots through this import and closes desktop snapshots with
        /// CloseHandle.
        /// </summary>
        [DllImport("Toolhelp.dll", EntryPoint = "CloseToolhelp32Snapshot")]
        private static extern bool CE_CloseToolhelp32Snapshot(
            IntPtr hSnapshot
            );
        [DllImport("Kernel32.dll", EntryPoint = "CloseToolhelp32Snapshot")]
        private static extern bool Windows_CloseToolhelp32Snapshot(
            IntPtr hSnapshot
            );



        /// <summary>
        /// 全局字符串类型的Atom
        /// </summary>
        /// <param name="lpString"></param>
        /// <returns></returns>
        public static int GlobalAddAtom(string lpString)
        {
            // Every wrapper below repeats this per-call test: PlatformID.WinCE selects the CE
            // import, and any other platform selects the desktop import.
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                return CE_GlobalAddAtom(lpString);
            }
            else
                return Windows_GlobalAddAtom(lpString);
        }

        /// <summary>
        /// 全局字符串类型的Atom
        /// </summary>
        /// <param name="nAtom"></param>
        /// <returns></returns>
        public static int GlobalDeleteAtom(Int16 nAtom)
        {
            // Takes the 16-bit atom, so the int returned by GlobalAddAtom must be narrowed to
            // short before it is passed here.
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                return CE_GlobalDeleteAtom(nAtom);
            }
            else
                return Windows_GlobalDeleteAtom(nAtom);
        }

        /// <summary>
        /// Mutex
        /// </summary>
        /// <param name="lpName"></param>
        /// <param name="isExist"></param>
        /// <returns></returns>
        public static IntPtr CreateMutex(string lpName, out bool isExist)
        {
            IntPtr handle;
            // On CE the mutex is requested with initial ownership (true). On the desktop
            // bInitialOwner is 0, so the calling thread does not own the mutex on return.
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                handle = CE_CreateMutex(IntPtr.Zero, true, lpName);
            }
            else
            {
                handle = Windows_CreateMutex(IntPtr.Zero, 0, lpName);
            }


            // Read immediately after the native call; because SetLastError = true is set on both
            // imports, the runtime saves CreateMutex's own error code for this call.
            int lError = Marshal.GetLastWin32Error();

            // Opening an existing named mutex still returns a valid handle to it, so isExist is
            // the only sign that the name was already in use.
            if (lError == ERROR_ALREADY_EXISTS)
                isExist = true;
            else
                isExist = false;

            // The handle is returned in both cases and is later closed with CloseHandle.
            return handle;
        }

        /// <summary>
        /// Mutex
        /// </summary>
        /// <param name="hMutex"></param>
        /// <returns></returns>
        public static bool ReleaseMutex(IntPtr hMutex)
        {
            // Native ReleaseMutex succeeds only for a mutex that the calling thread owns.
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                return CE_ReleaseMutex(hMutex);
            }
            else
                return Windows_ReleaseMutex(hMutex);
        }

        /// <summary>
        /// 关闭内核对象Handle
        /// </summary>
        /// <param name="hObject"></param>
        /// <returns></returns>
        public static int CloseHandle(IntPtr hObject)
        {
            // Returns the native BOOL as an int: nonzero on success, zero on failure.
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                return CE_CloseHandle(hObject);
            else
                return Windows_CloseHandle(hObject);
        }

        /// <summary>
        /// keybd_event
        /// </summary>
        /// <param name="bVk"></param>
        /// <param name="bScan"></param>
        /// <param name="dwFlags"></param>
        /// <param name="dwExtraInfo"></param>
        public static void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo)
        {
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                CE_keybd_event(bVk, bScan, dwFlags, dwExtraInfo);
            else
                Windows_keybd_event(bVk, bScan, dwFlags, dwExtraInfo);
        }


        /// <summary>
        /// 注销快捷键
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool UnregisterHotKey(IntPtr hWnd, int id)
        {
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                return CE_UnregisterHotKey(hWnd, id);
            else
                return Windows_UnregisterHotKey(hWnd, id);
        }

        /// <summary>
        /// 注册快捷键
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="id"></param>
        /// <param name="fsModifiers"></param>
        /// <param name="vk"></param>
        /// <returns></returns>
        public static bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk)
        {
            // Returns false if the native call fails, for example when the key combination is
            // already registered.
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                return CE_RegisterHotKey(hWnd, id, fsModifiers, vk);
            else
                return Windows_RegisterHotKey(hWnd, id, fsModifiers, vk);
        }


        /// <summary>
        /// 获取当前进程ID
        /// </summary>
        /// <returns></returns>
        public static int GetCurrentProcessId()
        {
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                return CE_GetCurrentProcessId();
            else
                return Windows_GetCurrentProcessId();
        }

        /// <summary>
        /// 获取进程列表
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<SimpleProcessInfo> GetProcesses()
        {
            
            // The list is created before the try so that every exit, including the catch, returns
            // the entries gathered so far, possibly none.
            List<SimpleProcessInfo> list = new List<SimpleProcessInfo>();
            try
            {
                // Requests a snapshot with flags 0x40000002. Process ID 0 stands for the current
                // process, and process snapshots ignore that argument.
                IntPtr Snapshot = Environment.OSVersion.Platform == PlatformID.WinCE ? CE_CreateToolhelp32Snapshot(TH32CS_SNAPNOHEAPS | TH32CS_SNAPPROCESS, 0) : Windows_CreateToolhelp32Snapshot(TH32CS_SNAPNOHEAPS | TH32CS_SNAPPROCESS, 0);
                // An invalid handle value (-1) yields an empty list.
                if (Snapshot == new IntPtr(INVALID_HANDLE_VALUE))
                    return list;
                // One 564-byte buffer is reused for every entry. Toolhelp requires its first 4
                // bytes, dwSize, to be set before Process32First, and that value stays in place
                // for the Process32Next calls.
                IntPtr prsInfo = Marshal.AllocHGlobal(564);
                Marshal.WriteInt32(prsInfo, 564);
                // If the first entry cannot be read, the empty list is returned.
                if (!(Environment.OSVersion.Platform == PlatformID.WinCE ? CE_Process32First(Snapshot, prsInfo) : Windows_Process32First(Snapshot, prsInfo)))
                    return list;
                // Each SimpleProcessInfo copies the ID and name out of the buffer immediately,
                // because the next Process32Next call overwrites it.
                SimpleProcessInfo spInfo = new SimpleProcessInfo(prsInfo);
                list.Add(spInfo);
                // Toolhelp signals that no entries remain by returning false, which ends the loop.
                while (Environment.OSVersion.Platform == PlatformID.WinCE ? CE_Process32Next(Snapshot, prsInfo) : Windows_Process32Next(Snapshot, prsInfo))
                {
                    spInfo = new SimpleProcessInfo(prsInfo);
                    list.Add(spInfo);
                }

                // CE snapshots are closed with CloseToolhelp32Snapshot, and desktop snapshots with
                // CloseHandle.
                if (Snapshot != new IntPtr(INVALID_HANDLE_VALUE))
                    if (Environment.OSVersion.Platform == PlatformID.WinCE)
                        CE_CloseToolhelp32Snapshot(Snapshot);
                    else
                        Windows_CloseHandle(Snapshot);
                // The buffer is freed only after the walk, because every entry was read from it.
                if (prsInfo != IntPtr.Zero)
                    Marshal.FreeHGlobal(prsInfo);
                return list;
            }
            catch (Exception e)
            {
                // Any exception is shown in a native message box (uType 0, which gives an OK
                // button only), and the partial list is returned rather than rethrown.
                MessageBoxW(IntPtr.Zero, "枚举进程错误\t原因:" + e.Message, "Error", 0);
                return list;
            }
        }

        /// <summary>
        /// 获取线程ID
        /// </summary>
        /// <returns></returns>
        public static uint GetCurrentThreadId()
        {
            // There is no CE import for GetCurrentThreadId, so callers on CE get a
            // NotSupportedException.
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                throw new NotSupportedException();
            else
                return Windows_GetCurrentThreadId();
        }

        /// <summary>
        /// 获取上一个操作
        /// </summary>
        /// <returns></returns>
        public static int GetLastError()
        {
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                return CE_GetLastError();
            else
                return Windows_GetLastError();
        }

        /// <summary>
        /// GetProcesses uses this to show enumeration errors; uType selects the buttons and icon as
        /// in the native MessageBox.
        /// </summary>
        public static int MessageBoxW(IntPtr hWnd, string lpText, string lpCaption, uint uType)
        {
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                return CE_MessageBoxW(hWnd, lpText, lpCaption, uType);
            else
                return Windows_MessageBoxW(hWnd, lpText, lpCaption, uType);
        }

        /// <summary>
        /// 将当前消息传递到钩子链中的下一个钩子过程
        /// </summary>
        /// <param name="hhk"></param>
        /// <param name="nCode"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        public static int CallNextHookEx(int hhk, int nCode, int wParam, int lParam)
        {
            // hhk is the int handle that SetWindowsHookEx returned. A hook callback forwards
            // nCode, wParam and lParam here so that later hooks in the chain still see the
            // message.
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                return CE_CallNextHookEx(hhk, nCode, wParam, lParam);
            else
                return Windows_CallNextHookEx(hhk, nCode, wParam, lParam);
        }


        /// <summary>
        /// 取消钩子
        /// </summary>
        /// <param name="idHook"></param>
        /// <returns></returns>
        public static bool UnhookWindowsHookEx(int idHook)
        {
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                return CE_UnhookWindowsHookEx(idHook);
            else
                return Windows_UnhookWindowsHookEx(idHook);
        }

        /// <summary>
        /// 设置钩子
        /// </summary>
        /// <param name="idHook"></param>
        /// <param name="hookProc"></param>
        /// <param name="hinstance"></param>
        /// <param name="dwThreadId"></param>
        /// <returns></returns>
        public static int SetWindowsHookEx(int idHook, HookCallback hookProc, IntPtr hinstance, uint dwThreadId)
        {
            // hookProc is marshalled to a native function pointer, so the caller must keep the
            // delegate referenced for as long as the hook is installed, because the garbage
            // collector does not track the native reference. The returned int is the handle for
            // CallNextHookEx and UnhookWindowsHookEx, and zero means failure.
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                return CE_SetWindowsHookExW(idHook, hookProc, hinstance, dwThreadId);
            else
                return Windows_SetWindowsHookEx(idHook, hookProc, hinstance, dwThreadId);
        }


        public static bool IsWindow(IntPtr hWnd)
        {
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                return CE_IsWindow(hWnd);
            }
            else
                return Windows_IsWindow(hWnd);
        }

        /// <summary>
        /// On the desktop lpClassName is not passed on. FindWindowExW receives zero for the parent,
        /// child-after and class arguments, so the match is made by title alone among top-level
        /// windows.
        /// </summary>
        public static IntPtr FindWindow(string lpClassName, string lpWindowName)
        {
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                return CE_FindWindow(lpClassName, lpWindowName);
            else
                return Windows_FindWindow(IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, lpWindowName);
        }

        public static bool PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam)
        {
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                return CE_PostMessage(hWnd, Msg, wParam, lParam);
            else
                return Windows_PostMessage(hWnd, Msg, wParam, lParam);
        }

        /// <summary>
        /// Blocks until the target window has processed the message, then returns that window's
        /// result.
        /// </summary>
        public static int SendMessage(IntPtr hwnd, int msg, int wParam, int lParam)
        {
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                return CE_SendMessage(hwnd, msg, wParam, lParam);
            else
                return Windows_SendMessage(hwnd, msg, wParam, lParam);
        }

        /// <summary>
        /// Native GetMessage returns zero when it retrieves WM_QUIT, which a message loop uses as
        /// its exit condition.
        /// </summary>
        public static bool GetMessage(IntPtr lpMsg, IntPtr hWnd, int wMsgFilterMin, int wMsgFilterMax)
        {
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                return CE_GetMessage(lpMsg, hWnd, wMsgFilterMin, wMsgFilterMax);
            else
                return Windows_GetMessage(lpMsg, hWnd, wMsgFilterMin, wMsgFilterMax);
        }

        /// <summary>
        /// Holds one process entry copied out of the shared snapshot buffer in the constructor, so
        /// it stays valid after the buffer is overwritten or freed.
        /// </summary>
        public class SimpleProcessInfo
        {
            private string _processName;
            private int _processId;

            public SimpleProcessInfo(IntPtr processEntry)
            {
                // Offset 8 is th32ProcessID in the 32-bit PROCESSENTRY32 layout, following dwSize
                // and cntUsage.
                this.ProcessId = Marshal.ReadInt32(processEntry, 8);
                this.ProcessName = string.Empty;
                // Offset 36 is where szExeFile starts in that layout; each character is 2 bytes
                // wide.
                int num = 36;
                // i and num both advance by 2, so the loop reads at most 130 characters, at
                // offsets 36 through 294.
                for (int i = 0; i < MAX_PATH; i += 2)
                {
                    char ch = (char)Marshal.ReadInt16(processEntry, num);
                    // Stops at the NUL terminator and keeps the name built so far; a NUL as the
                    // first character leaves string.Empty.
                    if (ch == '\0')
                        return;

                    num += 2;

                    this.ProcessName = this.ProcessName + ch;
                }
            }


            public string ProcessName
            {
                get { return _processName; }
                set { _processName = value; }
            }

            public int ProcessId
            {
                get { return _processId; }
                set { _processId = value; }
            }


            /// <summary>
            /// Example output: "ProcessName:app.exe ProcessId:1234".
            /// </summary>
            public override string ToString()
            {
                return string.Format("ProcessName:{0} ProcessId:{1}", ProcessName, ProcessId);
            }
        }

    }
}
