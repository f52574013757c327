/*
 * Holds a vendor/product ID pair, as stored in the HID.IntVidPid list.
 */
namespace HIDClass
{
    ///VID PID值
    [System.Serializable]
    public class intvp
    {
        public int vid;
        public int pid;
    }
}
