/*
 * Holds one key event of the combination the HID class plays back: virtual key, extended flag and
 * delay.
 */
using System;

namespace HIDClass
{
    [Serializable]
    public class KeyRecord
    {
        public int vCode;           //虚拟键码
        public bool extKey;         //是否为扩展按键
        public bool downUp;         //是否上升沿
        public int sleeptime;       //模拟该操作停留的时间

        public string vKName;     //该按键的名称

    }
}
