/*
 * Gathers the Win32 imports and constants that the HID class uses to open and read a HID device
 * and to act on the desktop. The kernel32 part works as one sequence: CreateFile opens a device
 * path for overlapped I/O, ReadFile starts a read tied to an event, WaitForSingleObject waits on
 * that event, then GetOverlappedResult collects the byte count or CancelIo drops the read. The
 * user32 imports synthesize mouse and keyboard input, post or send window messages, find windows
 * and change system settings. Everything is static or const, so nothing here holds state between
 * calls.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace HIDClass
{
    //定义文件处理
    //将非托管函数直接导入.net程序代码
    /// <summary>
    /// 定义文件的操作，包括外部函数的声明，全局变量和常量的声明
    /// </summary>
    public sealed class FileIO
    {
        #region Automouse参数

        public const int LEFTHIGH = 0x0000;
        public const int LEFTLEFT = 546; //0x0222;
        public const int RIGHTHIGH = 0x0000;
        public const int RIGHTLEFT = 472;//0x01d8;

        #endregion
        #region HID常量


        
        /// <summary>
        /// GuidWrite and GuidRead are substrings of the full paths beside them. A path search, such
        /// as the one in HID.FindTheHid, looks for a token like this inside each enumerated
        /// interface path.
        /// </summary>
        public const string GuidWriteFull = "\\\\?\\hid#vid_1a81&pid_1004&mi_01&col06#7&b59f931&0&0005#{4d1e55b2-f16f-11cf-88cb-001111000030}";
        public const string GuidWrite = "col06";
        public const string GuidRead = "col02";
        public const string GuidReadFull = "\\\\?\\hid#vid_1a81&pid_1004&mi_01&col02#7&b59f931&0&0001#{4d1e55b2-f16f-11cf-88cb-001111000030}";
        /// <summary>
        /// USER equals WM_USER, so WM_MYCOSTOM is 0x400 + 101 = 0x465 (1125). The read thread posts
        /// it to the main window with a report value in wParam, and lParam 1 or 0 tells the two
        /// report kinds apart.
        /// </summary>
        public const int USER = 0x400;
        public const int WM_MYCOSTOM = USER + 101;
        public const string DriverName = "X300 Mouse";

        //C#
        //用于生成HID设备(调用CreateFile())的常量
        public const int FILE_FLAG_OVERLAPPED = 0x40000000;    
        /// <summary>
        /// The share flags are OR'd to 1 | 2 = 3, so several handles can read and write one device
        /// at the same time. FindTheHid relies on this, because it opens the same path twice
        /// (hidHandle and readHandle).
        /// </summary>
        public const int FILE_SHARE_READ = 0x00000001;     //订阅:
        public const int FILE_SHARE_WRITE = 0x00000002;     //发布:
        /// <summary>
        /// GENERIC_READ has the top bit set, so these access masks are uint. Combined they give
        /// 0xC0000000, the access that writeHandle is opened with.
        /// </summary>
        public const uint GENERIC_READ = 0x80000000;//对象可以被读:
        public const uint GENERIC_WRITE = 0x40000000;              

        public const int INVALID_HANDLE_VALUE = -1;
        /// <summary>
        /// CreateFile's creation disposition in HID: it opens only devices that already exist.
        /// </summary>
        public const int OPEN_EXISTING = 3;
        /// <summary>
        /// These are WaitForSingleObject results: 0 when the event is signalled, 0x102 when the
        /// timeout runs out. The read thread treats any other result the same way as a timeout.
        /// </summary>
        public const int WAIT_TIMEOUT = 0x102;
        public const int WAIT_OBJECT_0 = 0;

        /// <summary>
        /// SystemParametersInfo takes the SPIF flags OR'd together, so 1 | 2 = 3 saves a setting
        /// and also broadcasts the change.
        /// </summary>
        public const int HWND_BROADCAST=0xffff;
        public const int SPIF_UPDATEINIFILE=0x0001;
        public const int SPIF_SENDWININICHANGE=0x0002;

      

        //CPP
        public const  uint move = 0x0001; 
        /// <summary>
        /// Each press and release is its own bit, so one mouse_event call can carry both. leftdown
        /// | leftup = 0x6 gives a full click. xdown and xup need the data argument set to 1 or 2 to
        /// pick the X button.
        /// </summary>
        public const  uint leftdown = 0x0002; 
        public const  uint leftup = 0x0004; 
        public const  uint rightdown = 0x0008; 
        public const  uint rightup = 0x0010; 
        public const  uint middledown = 0x0020; 
        public const  uint middleup = 0x0040; 
        public const  uint xdown = 0x0080; 
        public const uint xup = 0x0100; 
        public const uint wheel = 0x0800; 
        public const uint virtualdesk = 0x4000; 
        public const uint absolute = 0x8000;	
        /// <summary>
        /// With this flag, mouse_event's data is a horizontal wheel amount in steps of 120, where
        /// negative means left.
        /// </summary>
        public const uint MOUSEEVENTF_HWHEEL=0x00001000; 
        /// <summary>
        /// keybd_event flags.
        /// </summary>
        public const uint KEYEVENTF_EXTENDEDKEY = 0x0001;
        /// <summary>
        /// For the release of an extended key, KEYEVENTF_KEYUP | KEYEVENTF_EXTENDEDKEY gives 3.
        /// </summary>
        public const uint KEYEVENTF_KEYUP = 0x0002;
        /// <summary>
        /// These SB_ codes go in the low word of wParam for WM_HSCROLL and WM_VSCROLL.
        /// </summary>
        public const int SB_LINELEFT=0;
        public const int SB_LINERIGHT=1;
        public const int SB_ENDSCROLL=8;
        public const int WM_HSCROLL=0x0114;
        public const int WM_VSCROLL=0x0115;
        public const int WM_MOUSEWHEEL=0x020A;
        public const int WM_KEYDOWN=0x0100;
        public const int WM_KEYUP=0x0101;
        public const int SB_THUMBPOSITION=4;

        /// <summary>
        /// GetWindow takes the GW_ relationship codes as nIndex, and GetWindowLong takes GWL_STYLE
        /// (-16) to read window style bits.
        /// </summary>
        public const int GW_HWNDFIRST=0;
        public const int GW_HWNDLAST=1;
        public const int GW_HWNDNEXT=2;
        public const int GW_HWNDPREV=3;
        public const int GW_OWNER=4;
        public const int GW_CHILD=5;
        public const int GWL_STYLE=(-16);

        /// <summary>
        /// AnimateWindow's dwFlags takes these values OR'd together, for example AW_SLIDE |
        /// AW_HOR_POSITIVE.
        /// </summary>
        public const int AW_HOR_POSITIVE=0x00000001;
        public const int AW_HOR_NEGATIVE=0x00000002;
        public const int AW_VER_POSITIVE=0x00000004;
        public const int AW_VER_NEGATIVE=0x00000008;
        public const int AW_CENTER=0x00000010;
        public const int AW_HIDE=0x00010000;
        public const int AW_ACTIVATE=0x00020000;
        public const int AW_SLIDE=0x00040000;
        public const int AW_BLEND=0x00080000;
 #endregion
 

       //中断方法，可派送操作任何线程完成
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int CancelIo(SafeFileHandle hFile);

        //kernel处理，获取信号
        [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr CreateEvent(
               IntPtr SecurityAttributes,
               bool bManualReset,
               bool bInitialState,
               string lpName);


        //该方案生成HID设备驱动的句柄
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern SafeFileHandle CreateFile(
            string lpFileName, //文件名称
            uint dwDesiredAccess, // 获得管理全
            int dwShareMode,    // 共享方式
            IntPtr lpSecurityAttributes, // 继承,文件对象的限制
            int dwCreationDisposition, // 操作方法
            int dwFlagsAndAttributes, // 处理异步请求的设备
            int hTemplateFile // 模板方案创建设备
        );


        //转换重叠结果
       [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool GetOverlappedResult(
          SafeFileHandle hFile,       // 操作文件句柄
          IntPtr lpOverlapped,       // 返回结果
          ref int lpNumberOfBytesTransferred, // 收到的字节
          bool bWait       // 小于传送字节
          );

         //本方案的目标执行文件的HID类型文件返回数据
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool ReadFile(
          SafeFileHandle hFile,        // 操作文件句柄
          IntPtr lpBuffer,        // 缓冲区数据
          int nNumberOfBytesToRead,       //数据返回大小
          ref int lpNumberOfBytesRead,      // 读取数据的结果
          IntPtr lpOverlapped        // 重叠输出缓冲区
          );

         //kernel处理，获取信号
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int WaitForSingleObject(
                IntPtr hHandle,
                int dwMilliseconds);


        //该方案的目标执行文件的HID类型文件返回数据
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool WriteFile(
          SafeFileHandle hFile,         // 操作文件句柄
          byte[] lpBuffer,         //缓冲区格式的数据
          int nNumberOfBytesToWrite,        // 客户范围内的字节
          ref int lpNumberOfBytesWritten,      // 传输字节不同步
          IntPtr lpOverlapped        // 异步缓冲区
          );


        /// <summary>
        /// The callers in the HID class always pass a scan code of 0, so each key is named only by
        /// its virtual key code.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, uint dwExtraInfo);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern byte MapVirtualKey(byte wCode,int wMap);


        /// <summary>
        /// EntryPoint binds this lower-case managed name to the SetCursorPos export.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true, EntryPoint = "SetCursorPos")]
        public static extern bool setcursorpos(int x, int y);

        [DllImport("user32.dll", SetLastError = true)] 
        public static extern void mouse_event(uint flags,int dx,int dy,int data,uint extrainfo);

	    /// <summary>
	    /// System.Drawing.Point is two ints, which matches the native POINT. GetCursorPos fills it
	    /// by ref, while WindowFromPoint takes it by value.
	    /// </summary>
	    [DllImport("User32.dll ",SetLastError = true)] 
	    public static extern int GetCursorPos(ref System.Drawing.Point  lpPoint);
	
	    [DllImport("user32.dll" ,SetLastError = true)] 
	    public static extern System.IntPtr WindowFromPoint(System.Drawing.Point lpPoint);

        /// <summary>
        /// PostMessage queues the message and returns without waiting, so the read thread never
        /// blocks on the window's thread. SendMessage waits until the message has been handled.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)] 
	    public static extern IntPtr PostMessage(IntPtr hwnd, int wMsg, int wParam, int lParam); 
  
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SendMessage(IntPtr hwnd, int wMsg, uint wParam, uint lParam);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow); 

        /// <summary>
        /// The callback for EnumChildWindows returns true to go on to the next child window, or
        /// false to stop.
        /// </summary>
        public delegate bool EnumWindowProc(IntPtr hWnd, IntPtr parameter); 

        [DllImport("user32")] 
	    public static extern bool  EnumChildWindows(IntPtr window, EnumWindowProc callback, IntPtr i); 

        [DllImport("user32.dll", SetLastError = true)]
	    public static extern  IntPtr GetParent(IntPtr hwnd);

        [DllImport("user32.dll", SetLastError = true)]
	    public static extern int GetWindowLong(IntPtr hwnd,int nIndex); 

        [DllImport("user32.dll", SetLastError = true)]
	    public static extern IntPtr GetWindow(IntPtr hwnd,int nIndex );


        /// <summary>
        /// These three overloads cover the forms lpvParam takes: ref int to read a value back, a
        /// plain int to pass a value, and int[] for array data.
        /// </summary>
        [DllImport("user32.dll ",SetLastError = true)] 
	    public static extern int SystemParametersInfo(int uAction,int uParam,ref int lpvParam,int fuWinIni);

        [DllImport("user32.dll ",SetLastError = true)] 
	    public static extern int SystemParametersInfo(int uAction,int uParam,int lpvParam,int fuWinIni);
        
        [DllImport("user32.dll ",SetLastError = true)] 
        public static extern int SystemParametersInfo(int uAction, int uParam, int[] lpvParam, int fuWinIni);

	
        [DllImport("user32.dll")]
	    public static extern bool AnimateWindow(IntPtr hwnd,int dwTime,int dwFlags);

        /// <summary>
        /// The double-click interval is read and set in milliseconds.
        /// </summary>
        [DllImport("user32.dll ",SetLastError = true)] 
        public static extern int GetDoubleClickTime();

        [DllImport("user32.dll ",SetLastError = true)] 
	    public static extern int SetDoubleClickTime(int wCount);
	
        [DllImport("shell32.dll")]
        public static extern int ShellExecute(
            IntPtr hwnd,
            string lpOperation,
            string lpFile,
            string lpParameters,
            string lpDirectory,
            int nShowCmd);

        [StructLayout(LayoutKind.Sequential)]
        public class SECURITY_ATTRIBUTES
        {
            public int nLength;
            public int lpSecurityDescriptor;
            public int bInheritHandle;

        }

        /// <summary>
        /// "#61" imports the function by its ordinal number, because shell32 exports it without a
        /// name.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto, EntryPoint = "#61")]
        public static extern void RunFileDlg(
            IntPtr hwndOwner,
            IntPtr hIcon,
            string lpstrDirectory,
            string lpstrTitle,
            string lpstrDescription,
            int uFlags
            ); 

        /// <summary>
        /// ShowWindowAsync sets the show state without waiting for the window's thread.
        /// SetForegroundWindow then brings the window to the front.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);



    }//自定义类
}
