/*
 * Installs a Windows keyboard hook on the calling thread and turns key presses into a short
 * key-combination record and a display string. Start clears the record list and installs
 * KeyboardHookProc through SetWindowsHookEx unless a hook handle is already stored, and Stop
 * removes the hook. Each accepted press is added to hkKeyRecordList as a KeyRecord, at most three
 * per Start, with names joined like "ControlKey+ShiftKey+A", and HaveReceiveDateEvent is raised
 * with the newest name. Because hKeyboardHook is static, all instances share one hook handle.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace HIDClass
{
    public class KeyBordHook
    {

        //键盘结构
        [StructLayout(LayoutKind.Sequential)]
        public class KeyboardHookStruct
        {
            public int vkCode;
            public int scanCode;
            public int flags;
            public int time;
            public int dwExtraInfo;
        }
        //定义钩子回调
        public delegate int HookProc(int nCode, Int32 wParam, IntPtr lParam);

        // 定义事件、大委托
        public event KeyEventHandler OnKeyDownEvent;

        public event KeyEventHandler OnKeyUpEvent;

        public event KeyPressEventHandler OnKeyPressEvent;
  
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);

        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern bool UnhookWindowsHookEx(int idHook);

        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int CallNextHookEx(int idHook, int nCode, Int32 wParam, IntPtr lParam);


        [DllImport("user32")]
        public static extern int ToAscii(int uVirtKey, int uScanCode, byte[] lpbKeyState, byte[] lpwTransKey, int fuState);

        [DllImport("user32")]
        public static extern int GetKeyboardState(byte[] pbKeyState);


        [DllImport("kernel32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetModuleHandle(string lpModuleName);
        [DllImport("kernel32.dll")]
        private static extern int GetCurrentThreadId();

        const int WM_KEYDOWN = 0x100;   //按键按下
        const int WM_KEYUP = 0x101;     //按键释放
        const int WM_SYSKEYDOWN = 0x104;    //Alt down
        const int WM_SYSKEYUP = 0x105;  //Alt up
        public const int WH_KEYBOARD_LL = 13;
        public const int WH_KEYBOARD = 2;

        //Hook Procedure
        private HookProc KeyboardHookProcedure;

        //按键时间
        private DateTime keyNow = DateTime.Now;
        /// <summary>
        /// Time of the previous key press that reached the filter in KeyboardHookProc, used to
        /// measure the gap to the next one.
        /// </summary>
        private DateTime keyPre = DateTime.Now;

        /// <summary>
        /// Last key that raised the display event; the hook procedure ignores repeats of this key
        /// that come within 0.5 s.
        /// </summary>
        private Keys keyData;

        //按键记录列表  
        public ArrayList hkKeyRecordList = new ArrayList();
        //自定义的键盘钩子段
        private static int hKeyboardHook;
        //接收事件转发委托
        public delegate void HaveReceiveStrShow(string strshow);    //Re Show Event    
        public event HaveReceiveStrShow HaveReceiveDateEvent;
        //接收字符串
        public string StrShow = string.Empty;

        public KeyBordHook()
        {
        }
        ~KeyBordHook()
        {
        }

        public void Start()
        // install Keyboard hook
        {
            hkKeyRecordList.Clear();

            keyData = Keys.None;
            if (hKeyboardHook == 0)
            {
                try
                {
                    // The delegate is kept in a field so it stays reachable while native code
                    // holds a pointer to it; if it were collected, the next callback would fail.
                    KeyboardHookProcedure = new HookProc(KeyboardHookProc);

                    // WH_KEYBOARD with a null module and the current thread id installs a
                    // thread-local hook, so only keys sent to this thread's windows are seen; a 0
                    // result leaves the hook uninstalled and lets Start try again.
                    hKeyboardHook = SetWindowsHookEx(WH_KEYBOARD,
                                KeyboardHookProcedure, IntPtr.Zero,
                                GetCurrentThreadId());

                }
                catch (Exception)
                {
                }
            }
        }

        public void Stop()
        //uninstall Keyboard hook 
        {
            bool retKeyboard = true;


            try
            {
                if (hKeyboardHook != 0)
                {
                    retKeyboard = UnhookWindowsHookEx(hKeyboardHook);
                    // The handle is reset even if unhooking failed, so a later Start installs a
                    // new hook.
                    hKeyboardHook = 0;
                }

                if (!retKeyboard)
                {
                    throw (new Exception("UnhookWindowsHookEx failed."));
                }
            }
            catch (Exception )
            {
            }
        }

        //Keyboard Event
        public bool chkSleep;
        /// <summary>
        /// Windows calls this for each keyboard message on the hooked thread; wParam is the
        /// virtual-key code and lParam carries the keystroke flags.
        /// </summary>
        private int KeyboardHookProc(int nCode, Int32 wParam, IntPtr lParam)
        {
            string strDln = "";
            KeyRecord keyRc = new KeyRecord();

            try
            {
                // nCode 0 means the message is to be processed, and a clear bit 31 of lParam means
                // a press rather than a release; auto-repeated presses also pass. Once three
                // records exist, further keys are ignored until Start clears the list.
                if ((nCode == 0) && (hkKeyRecordList.Count < 3) && (((long)lParam & 0x80000000) == 0))
                {
                    //扩展键
                    if (((long)lParam & 0x1000000) != 0)
                    {
                        // Bit 24 of lParam marks extended keys such as the right-hand Ctrl and Alt
                        // or the separate arrow keys.
                        keyRc.extKey = true;
                    }
                    else
                    {
                        keyRc.extKey = false;
                    }
 
                    keyRc.vCode = wParam;
                    if (hkKeyRecordList.Count > 0)
                    {
                        // Each key after the first is prefixed with "+" so the names join into a
                        // combination string.
                        strDln = "+";
                    }
                    else
                    {
                        strDln = "";
                    }
                    keyRc.vKName = strDln + ((Keys)wParam).ToString();
                    
                    // time since the previous key
                    keyNow = System.DateTime.Now;
                    // DateTime ticks are 100 ns, so 10,000 ticks make 1 ms and 5,000,000 make 0.5
                    // s.
                    long nowTmp = keyNow.Ticks - keyPre.Ticks;
                    keyPre = keyNow;

                    keyRc.downUp = true;

                    if (chkSleep)
                    {
                        // With chkSleep set, every press is recorded with its gap in milliseconds;
                        // for example, 3,500,000 ticks gives 350.
                        keyRc.sleeptime = Convert.ToInt32(nowTmp / 10000);
                        hkKeyRecordList.Add(keyRc);
                    }
                    else if (keyData != (Keys)wParam || nowTmp > 5000000)
                    {
                        // Otherwise a repeat of the last key within 0.5 s is dropped, so holding A
                        // yields one record, while pressing A again after 0.6 s yields a second
                        // one.
                        hkKeyRecordList.Add(keyRc);
                    }

                    //数据变化或者时间大于0.5S
                    if (keyData != (Keys)wParam || nowTmp > 5000000)
                    {
                        StrShow = strDln + ((Keys)wParam).ToString();
                        if (HaveReceiveDateEvent != null)
                        {
                            HaveReceiveDateEvent(StrShow);
                        }
                        // keyData changes only here, so the repeat filter compares against the
                        // last key shown, not the last key recorded.
                        keyData = (Keys)wParam;
                    }
                }
                // The message is passed on to the next hook in every case, so other hooks and the
                // target window still receive it.
                return CallNextHookEx(hKeyboardHook, nCode, wParam, lParam);
            }
            catch (Exception )
            {
                return CallNextHookEx(hKeyboardHook, nCode, wParam, lParam);
            }
        }
    }
}
