/*
 * Finds a HID device through SetupAPI and opens a read handle and a write handle on two of its
 * interfaces. A background thread then turns its input reports into posted messages and
 * synthesized mouse and keyboard events. InitVariable must run first, to supply the window handle
 * and the key-function table. OnDeviceChange sends device notifications to ExitfindMyDevice. That
 * method stops the reader through the endthread flag, joins it and searches again: first for a
 * fixed vendor/product pair, then against the IntVidPid list. The reader thread shares
 * writeHandle, _conKeyVar and the SensorMode/SensorLevel fields with other callers.
 */
#region 命名空间命名空间
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using System.Security.Principal;
using System.Windows.Forms;
using System.Security.Permissions;
#endregion
namespace HIDClass
{
  #region HIDclass
  
  #region Variables


  public class HID
  {
    /// <summary>
    /// endthread is set to false only just before FindTheHid starts a reader thread. After a
    /// search, ExitfindMyDevice reads it to tell whether a reader was started.
    /// </summary>
    private bool endthread = true;//用于线程的解脱!
    /// <summary>
    /// ExitfindMyDevice tries this pair first, and a match sets wiremode to true.
    /// </summary>
    private int MOUSEVID = 0x1a81;
    private int MOUSEPID = 0x2207;
    /// <summary>
    /// The key combination that function 9 plays, saved with FileToData.SaveFile.
    /// </summary>
    public const string KeyRecordFile = "KeyRecord.dat";

    private DeviceManagement MyDeviceManagement = new DeviceManagement();
    public Hid MyHid = new Hid();


    #region Discovered

    private System.Threading.Thread myThread;

    public bool myDeviceDetected;
    string myDevicePathName; //定义一个变量，用于保存设备的DevicePathName
    SafeFileHandle hidHandle;  //全局变量声明
    string myDevicePathOutput;
    string hidUsage;
    public SafeFileHandle readHandle;
    public SafeFileHandle writeHandle;
    IntPtr deviceNotificationHandle;
    IntPtr frmMainHandle;//应用程序自己的窗口句柄!
    /// <summary>
    /// Each entry is cast to intvp. The list is consulted only when FindTheHid runs with a vendor
    /// ID of 0.
    /// </summary>
    public System.Collections.ArrayList IntVidPid = new ArrayList();
    #endregion

    #region 按键对应相关的变量

    private byte[] outputBuffer = new byte[8];
	//公共变量:
    public byte SensorMode = 0;                     //传感器模式
    /// <summary>
    /// The reader indexes entry 17 (bit 1 selects the debounce byte) and entries 20 to 27 (function
    /// codes for the eight button bits), so the list needs at least 28 entries.
    /// </summary>
    private List<int> _conKeyVar = new List<int>();  //用于保存所有按键对应功能的变量
    //keypress
    private bool[] boolKeyPress = new bool[8];      //用于检测按键是否已经按下
    public byte SensorLevel = 1;                   //精度等级

    //debounce:
    private int myProductID;
    private int myVendorID;
    public bool wiremode = false;

    #endregion
    #endregion

    /// <summary>
    /// Stores the caller's list reference without copying it, so the reader thread sees any later
    /// changes to it. It must be called before any search, or the reader finds too few entries.
    /// </summary>
    public bool InitVariable(IntPtr frmHandle, List<int> conKeyVar)
    {
        frmMainHandle = frmHandle;

        _conKeyVar = conKeyVar;
            
        return true;
    }

    /// <summary>
    /// 结束读线程并重新查找设备
    /// </summary>
    public void ExitfindMyDevice()
    {
        // Setting endthread makes the reader loop exit at its next check. Each pass waits at most
        // 200 ms on the read event, so Join returns after about that long. Any exception from the
        // search is swallowed.
        try
        {
            endthread = true;//线程是否结束线程
            if (myThread != null)
            {
                myThread.Join();
            }
            FindTheHid(MOUSEVID, MOUSEPID);       //转接

            // If endthread is still true, the first search started no reader, either because
            // nothing matched or because a later setup step failed. In that case the list-based
            // search runs.
            if (endthread)
            {
                FindTheHid(0, 0);               //直插
            }
        }
        catch (Exception)
        {
        }
    }

    //当设备状态更改时被调用
    public void OnDeviceChange(Message m)
    {
        try
        {

                    
            // Either of these two raw wParam values forces a full rescan, whatever the current
            // detection state.
            if (m.WParam.ToInt32() == 0x12)
            {
                ExitfindMyDevice();


            }
            if (m.WParam.ToInt32() == 0x07)
            {

                ExitfindMyDevice();

            }
            // An arrival rescans only while nothing is detected, so a running reader isn't
            // restarted when some other device arrives.
            if (m.WParam.ToInt32() == DeviceManagement.DBT_DEVICEARRIVAL)
            {  //开机时执行
                if (!myDeviceDetected)
                {
                    ExitfindMyDevice();
                }
            }

            else if (m.WParam.ToInt32() == DeviceManagement.DBT_DEVICEREMOVECOMPLETE)
            {//关机或者拔掉接触接口时执行

                // This stops the reader only when DeviceNameMatch accepts the message for
                // myDevicePathName. The thread isn't joined and no handles are closed here.
                if (MyDeviceManagement.DeviceNameMatch(m, myDevicePathName))
                {
                    endthread = true;
                    myDeviceDetected = false;
                }
            }
        }
        catch (Exception)
        {
        }
    }



    #region 相关方法
    // 函数: FindTheHid    在USB 上搜索自定义设备
    bool FindTheHid(int myVendorID, int myProductID)
    {
        
        string   DevicePathName;
        
        Guid hidGuid = Guid.Empty;       //声明一个空的GUID
        Int32 memberIndex;
        bool success;
        bool checkSuccess = false;
        bool searchingInputDevice = true;
        Int32 MyBufSize=0;
        IntPtr MyBuffer = IntPtr.Zero;

        IntPtr hidInfoSet = IntPtr.Zero;

        DeviceManagement.SP_DEVICE_INTERFACE_DATA deviceInfoData = new DeviceManagement.SP_DEVICE_INTERFACE_DATA();

        

        try
        {
            // The flag is cleared first, so a search that fails or throws reports that nothing was
            // found.
            myDeviceDetected = false;
            Hid.HidD_GetHidGuid(ref hidGuid);//通过API函数获取HID的GUID并且赋值给GUID
            // The flags limit the set to the HID-class interfaces of devices that are attached
            // now. The set is released in the finally block.
            hidInfoSet = DeviceManagement.SetupDiGetClassDevs(ref hidGuid, IntPtr.Zero,IntPtr.Zero, DeviceManagement.DIGCF_PRESENT | DeviceManagement.DIGCF_DEVICEINTERFACE);
            memberIndex = 0;  //声明一个用于循环的变量

            // cbSize must be set before the first enumeration call.
            deviceInfoData.cbSize = Marshal.SizeOf(deviceInfoData);
            do
            {


                // 遍历设备信息集中的成员，查找满足传入的GUID成员
                success = DeviceManagement.SetupDiEnumDeviceInterfaces(hidInfoSet, IntPtr.Zero, ref hidGuid, memberIndex, ref deviceInfoData);

                // A failed call ends the enumeration: in a do-while, continue jumps to the
                // condition, and with success false the loop exits.
                if (!success)
                {//当已经找不到新设备时

                    success = false;
                    continue;
                }

                // This first call passes no buffer and only fills MyBufSize with the size it
                // needs, so its false return is expected and overwritten.
                success = DeviceManagement.SetupDiGetDeviceInterfaceDetail(hidInfoSet, ref deviceInfoData, IntPtr.Zero, 0, ref MyBufSize, IntPtr.Zero);
                // Frees the buffer from the previous pass. On the first pass MyBuffer is
                // IntPtr.Zero, which FreeHGlobal ignores.
                Marshal.FreeHGlobal(MyBuffer);
                MyBuffer = Marshal.AllocHGlobal(MyBufSize);
                // Writes the detail structure's cbSize, not the buffer length: 8 in a 64-bit
                // process, and 4 + char size in a 32-bit one (for example 6 with 2-byte chars).
                Marshal.WriteInt32(MyBuffer, IntPtr.Size == 4 ? 4 + Marshal.SystemDefaultCharSize : 8);

                success = DeviceManagement.SetupDiGetDeviceInterfaceDetail(hidInfoSet, ref deviceInfoData, MyBuffer, MyBufSize, ref MyBufSize, IntPtr.Zero);

                // In both process sizes, the path string starts right after the 4-byte cbSize
                // field.
                IntPtr pDevicePathName = new IntPtr(MyBuffer.ToInt64() + 4);
                DevicePathName = Marshal.PtrToStringAuto(pDevicePathName);

                // The first phase opens each interface until its IDs match. After that, the second
                // phase only checks the later paths for the sibling interface and doesn't open
                // them.
                if (searchingInputDevice)
                {      //只对鼠标进行一次枚举就行
                    // FILE_FLAG_OVERLAPPED is required because the read thread uses overlapped
                    // reads. Without it ReadFile blocks, so the event wait, the timeout and
                    // CancelIo never take effect.
                    hidHandle = FileIO.CreateFile(DevicePathName, FileIO.GENERIC_READ,  //获取,对指定设备进行通信
                                  FileIO.FILE_SHARE_READ | FileIO.FILE_SHARE_WRITE, IntPtr.Zero, FileIO.OPEN_EXISTING, FileIO.FILE_FLAG_OVERLAPPED, 0);
                    // A matching handle stays open in hidHandle for the later capability and
                    // buffer queries. A handle that doesn't match is closed before the next pass.
                    if (!hidHandle.IsInvalid)
                    {
                        MyHid.DeviceAttributes.Size = Marshal.SizeOf(MyHid.DeviceAttributes);

                        checkSuccess = Hid.HidD_GetAttributes(hidHandle, ref MyHid.DeviceAttributes);		//获取句柄的属性: vendor id prodcut id
                        if (checkSuccess)
                        {   
                            // A nonzero vendor ID requires an exact pair match and sets wiremode
                            // to true. Zero uses the IntVidPid list instead and sets it to false.
                            // These parameters hide the fields that have the same names.
                            if (myVendorID != 0)
                            {
                                if (MyHid.DeviceAttributes.VendorID == myVendorID && MyHid.DeviceAttributes.ProductID == myProductID)
                                {
                                    myDevicePathName = DevicePathName;
    
                                    searchingInputDevice = false;
                                    wiremode = true;
                                }
                                else
                                {
                                    myDeviceDetected = false;
                                    hidHandle.Close();
                                }

                            }
                            else
                            {
                                if (GetVendorAndProductIDCompare(MyHid.DeviceAttributes.VendorID, MyHid.DeviceAttributes.ProductID))
                                {
                                    myDevicePathName = DevicePathName;
                                    searchingInputDevice = false;
                                    wiremode = false;
                                }
                                else
                                {
                                    myDeviceDetected = false;
                                    hidHandle.Close();
                                }
                            }

                        }
                        else
                        {
                            myDeviceDetected = false;
                            hidHandle.Close();
                        }
                    }

                }
                else
                {
                    try
                    {
                        // The IDs of the device that matched: Convert.ToString(0x2207, 16) gives
                        // "2207". IndexOf is case-sensitive, so the path must hold lower-case hex digits.
                        if(DevicePathName.IndexOf(Convert.ToString(MyHid.DeviceAttributes.ProductID,16))>-1&&DevicePathName.IndexOf("col06")>-1&&(DevicePathName.IndexOf(Convert.ToString(MyHid.DeviceAttributes.VendorID,16))>-1))
                        {
                            // This is the only place detection becomes true. It needs a matching
                            // interface first and then a later "col06" path with the same IDs, so
                            // a sibling listed before the match is never found.
                            myDeviceDetected = true;
                            myDevicePathOutput = DevicePathName;
                    	}
                            
                    }
                    catch (Exception)
                    {

                        
                    }
                }

                memberIndex = memberIndex + 1;  //设备成员的索引自增1;
            }//do
            while ((!myDeviceDetected && (success == true)));

        }

        catch (Exception)
        {
        }
        finally
        {
            // The finally block runs on both normal and exceptional exits, so the buffer and the
            // info set are released in either case.
            if (MyBuffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(MyBuffer);
                MyBuffer = IntPtr.Zero;
            }

            if (hidInfoSet != IntPtr.Zero)
            {
                DeviceManagement.SetupDiDestroyDeviceInfoList(hidInfoSet);
                hidInfoSet = IntPtr.Zero;
            }
        }//try

        try
        {
            if (myDeviceDetected)
            {
                try
                {
                    //如果设备被发现！为设备的消息接受进行注册
                    checkSuccess = MyDeviceManagement.RegisterForDeviceNotifications(myDevicePathName, frmMainHandle, hidGuid, ref deviceNotificationHandle);
                }
                catch (Exception)
                {
                }
                //获取设备的性能 IOCTL
                MyHid.Capabilities = MyHid.GetDeviceCapabilities(hidHandle);
                // The capabilities are queried whatever happens, but the handles are opened and
                // the reader started only when RegisterForDeviceNotifications returned true.
                if (checkSuccess)
                {//如果注册成功
                    //获得设备的用途页
                    hidUsage = MyHid.GetHidUsage(MyHid.Capabilities);
                    GetInputReportBufferSize();

                    // endthread stays true unless the reader actually starts, and ExitfindMyDevice
                    // relies on this.
                    endthread = true;
                    //为线程读写应用进行设置
                    readHandle = FileIO.CreateFile(myDevicePathName, FileIO.GENERIC_READ,  //获取,对指定设备进行通信
                                  FileIO.FILE_SHARE_READ | FileIO.FILE_SHARE_WRITE, IntPtr.Zero, FileIO.OPEN_EXISTING, FileIO.FILE_FLAG_OVERLAPPED, 0);
                    // Opens the sibling path with read and write access for the HidD_SetFeature
                    // calls. Its validity doesn't decide whether the reader starts, because the
                    // reader checks it before each send.
                    writeHandle = FileIO.CreateFile(myDevicePathOutput,
                                  FileIO.GENERIC_READ | FileIO.GENERIC_WRITE,  //获取,对指定设备进行通信
                                  FileIO.FILE_SHARE_READ | FileIO.FILE_SHARE_WRITE, IntPtr.Zero, FileIO.OPEN_EXISTING, FileIO.FILE_FLAG_OVERLAPPED, 0);
                
                    // Only the read handle decides whether the thread starts.
                    if (readHandle.IsInvalid)
                    {
                        endthread = true;
                    }
                    else
                    {
                        MyHid.FlushQueue(readHandle);
                        endthread = false;
                        // The window handle is passed as the thread argument, but MyThreadMethod
                        // reads the frmMainHandle field instead.
                        myThread = new Thread(new ParameterizedThreadStart(MyThreadMethod));
                        myThread.Start(frmMainHandle);

                        
                    }
                }
            }//if (myDeviceDetected)


            return myDeviceDetected;
        }
        catch (Exception)
        {
            return myDeviceDetected;
        }
        
    }//FindTheHid

    /// <summary>
    /// Scans the list in order and returns true at the first entry whose vid and pid both match. An
    /// empty list gives false.
    /// </summary>
    bool GetVendorAndProductIDCompare(int myVendorID, int myProductID)
    {
        try
        {
            foreach (intvp intvp in IntVidPid)
            {

                if (intvp.vid == myVendorID && intvp.pid == myProductID)
                {
                    myVendorID = intvp.vid;
                    myProductID = intvp.pid;
                    return true;
                }

            }
            return false;
        }
        catch (Exception)
        {
            return true;
        }

    }

    // 函数: GetInputReportBufferSize   获取缓冲区大小
    void GetInputReportBufferSize()
    {
        int numberOfInputBuffers=0;

        // The rethrown exception reaches FindTheHid's outer catch, which returns myDeviceDetected
        // without opening handles or starting the reader.
        try
        {
            //从搜索到的句柄中检索出鼠标缓冲区的大小并放到变量中
            MyHid.GetNumberOfInputBuffers(hidHandle, ref numberOfInputBuffers);


        }

        catch (Exception)
        {
            throw;
        }


    }//GetInputReportBufferSize

    #endregion
    //function
    public void MyThreadMethod(Object FormHandle)
    {
        IntPtr readEvent;
        NativeOverlapped HIDOverlapped = new NativeOverlapped();
        IntPtr inBuffer =IntPtr.Zero;
        IntPtr MYHIDOverlapped=IntPtr.Zero;
        int numberOfBytesRead=0;    //接受数据的字节数
        int waitResult=0;
        byte[] readBuffer=null;
        byte[] CmdbyteArray = new byte[8];

        int nInput =0;//接受数据的字节数
        
        try
        {
            // Both arrays take InputReportByteLength. The code writes indexes up to 7 of
            // CmdbyteArray, so a shorter report length throws, and the catch ends the thread
            // without a word.
            readBuffer = new byte[MyHid.Capabilities.InputReportByteLength];
            CmdbyteArray = new byte[MyHid.Capabilities.InputReportByteLength];

            Hid.HidD_GetNumInputBuffers(readHandle, ref nInput);

            if (writeHandle != null && !writeHandle.IsInvalid)
            {

                // Example: a value of 3 gives 3 & 2 = 2, so byte 3 becomes 1. A value of 1 gives
                // 0.
                if ((_conKeyVar[17] & 2) == 2)
                {
                    CmdbyteArray[3] = 1;  //debounce
                }
                else
                    CmdbyteArray[3] = 0;

                // Byte 0 is report ID 0x06. Byte 2 is 1 here at start-up and 0 in the matching
                // report sent on shutdown.
                CmdbyteArray[0] = 0x06;
                CmdbyteArray[1] = 0x04;       // set sensor level
                CmdbyteArray[2] = 1;
                CmdbyteArray[4] =0;//缺省精度
                CmdbyteArray[5] = 0x00;
                CmdbyteArray[6] = 0x00;
                CmdbyteArray[7] = 0x00;

                Hid.HidD_SetFeature(writeHandle, CmdbyteArray, CmdbyteArray.Length);
            }

            // The event is auto-reset and starts unsignalled, so each finished read signals it
            // once, and the successful wait resets it.
            readEvent=FileIO.CreateEvent(IntPtr.Zero,false,false,"");
            HIDOverlapped.OffsetLow = 0;
            HIDOverlapped.OffsetHigh = 0;
            HIDOverlapped.EventHandle = readEvent;

            inBuffer = Marshal.AllocHGlobal(readBuffer.Length);
            MYHIDOverlapped= Marshal.AllocHGlobal(Marshal.SizeOf(HIDOverlapped));

            // The OVERLAPPED is copied into unmanaged memory so its address stays fixed while a
            // read is pending. Changes made to the local struct after this copy don't reach the
            // system.
            Marshal.StructureToPtr(HIDOverlapped,MYHIDOverlapped,false);
            while (!endthread)
            {
                if (readHandle == null || readHandle.IsInvalid)
                {
                    endthread = true;
                    continue;
                }

                // Each pass starts a new overlapped read that returns at once. Its completion is
                // signalled through readEvent.
                FileIO.ReadFile(readHandle, inBuffer, readBuffer.Length, ref numberOfBytesRead, MYHIDOverlapped);//第二个参数===接受数据 需求:需要开辟一块新的缓冲区来存储中断传输读的数据

				// The 200 ms limit makes the loop check endthread at least that often.
				waitResult = FileIO.WaitForSingleObject(readEvent, 200); //线程操作，需要等待一定时间才可以执行
                
                switch (waitResult)
                {
                    case FileIO.WAIT_OBJECT_0:        //当数据已经读出

                        // bWait is false because the event is already signalled. The call only
                        // fills in the byte count used for the copy.
                        FileIO.GetOverlappedResult(readHandle, MYHIDOverlapped, ref numberOfBytesRead, false);//假如线程已经超时操作就无法稍后对数据进行读操作,因此需要传输新参数.
                        Marshal.Copy(inBuffer,readBuffer,0,numberOfBytesRead);
                        // Byte 3 gives the report type: 1 is a two-byte value, 2 is sensor state
                        // and 0 is button state. Any other value is ignored.
                        if (readBuffer[3] == 1)
                        {
                            UInt16 point_x;
                            UInt16 point_y;
                            int point;
                            point_x = Convert.ToUInt16(readBuffer[1]);
                            point_y = Convert.ToUInt16(readBuffer[2]);
                            // Example: bytes 0x01 and 0x2C give 0x012C = 300, which is posted as
                            // wParam with lParam 1.
                            point = ((point_x << 8) | point_y);
                            FileIO.PostMessage(frmMainHandle, FileIO.WM_MYCOSTOM, point, 1);

                        }
                        else if (readBuffer[3] == 2)
                        {
                            // These fields are written from the reader thread without a lock, and
                            // other threads read the latest values reported.
                            SensorMode = readBuffer[1];
                            SensorLevel = readBuffer[2];
                            
                        }

                        if (readBuffer[3] == 0)
                        {

                            // The monitor is held across all eight button checks, including the
                            // sleeps in function 9.
                            Monitor.Enter(this); //为了检测按键的时候同步(相当于加锁)
                            if (readBuffer[2] == 0x01 || readBuffer[2] == 0x02)
                            {
                                // lParam 0 marks these button posts apart from the type-1 posts,
                                // which use lParam 1.
                                FileIO.PostMessage(frmMainHandle, FileIO.WM_MYCOSTOM, readBuffer[2], 0);
                            }
                           
                            // Bits 0 to 7 of byte 1 map to _conKeyVar[20..27] and
                            // boolKeyPress[0..7]. Example: 0x05 presses the functions in entries
                            // 20 and 22 once, and a later report with those bits clear releases
                            // them.
                            if ((readBuffer[1] & 0x01) == 0x01)  // KEY A
                            {
                                if (boolKeyPress[0] == false)
                                {
                                  
                                    KeyFunctionPress(_conKeyVar[20]);
                                    boolKeyPress[0] = true;
                                }

                            }
                            else if (boolKeyPress[0])
                            {
                                KeyFunctionRelease(_conKeyVar[20]);
                                boolKeyPress[0] = false;

                            }
                            if ((readBuffer[1] & 0x02) == 0x02)  // KEY B
                            {
                                if (boolKeyPress[1] == false)
                                {
                                    boolKeyPress[1] = true;
                                    KeyFunctionPress(_conKeyVar[21]);



                                } 

                            }
                            else if (boolKeyPress[1])
                            {
                                KeyFunctionRelease(_conKeyVar[21]);
                                boolKeyPress[1] = false;

                            }
                            if ((readBuffer[1] & 0x04) == 0x04)  // KEY C
                            {
                                if (boolKeyPress[2] == false)
                                {
                                    boolKeyPress[2] = true;
                                    KeyFunctionPress(_conKeyVar[22]);


                                    
                                } 

                            }
                            else if (boolKeyPress[2])
                            {
                                KeyFunctionRelease(_conKeyVar[22]);
                                boolKeyPress[2] = false;
                            }
                            if ((readBuffer[1] & 0x08) == 0x08)  // KEY D
                            {

                                if (boolKeyPress[3] == false)
                                {
                                    boolKeyPress[3] = true;
                                    KeyFunctionPress(_conKeyVar[23]);


                                    
                                } 

                            }
                            else if (boolKeyPress[3])
                            {
                                KeyFunctionRelease(_conKeyVar[23]);
                                boolKeyPress[3] = false;
                            }
                            if ((readBuffer[1] & 0x10) == 0x10)  // KEY E
                            {

                                if (boolKeyPress[4] == false)
                                {
                                    boolKeyPress[4] = true;
                                    KeyFunctionPress(_conKeyVar[24]);
                                }

                            }
                            else if (boolKeyPress[4])
                            {
                                KeyFunctionRelease(_conKeyVar[24]);
                                boolKeyPress[4] = false;

                            }
                            if ((readBuffer[1] & 0x20) == 0x20)  // KEY SCROLL
                            {

                                // There is no latch check here, so every report with 0x20 set
                                // calls KeyFunctionPress again and the action repeats while the
                                // bit is held. The release still fires once.
                                boolKeyPress[5] = true;
                                KeyFunctionPress(_conKeyVar[25]);


                            }
                            else if (boolKeyPress[5])
                            {
                                KeyFunctionRelease(_conKeyVar[25]);
                                boolKeyPress[5] = false;

                            }
                            if ((readBuffer[1] & 0x40) == 0x40)  // KEY F
                            {

                                // As with 0x20, every report with 0x40 set runs the press again.
                                boolKeyPress[6] = true;
                                KeyFunctionPress(_conKeyVar[26]);



                            }
                            else if (boolKeyPress[6])
                            {
                                KeyFunctionRelease(_conKeyVar[26]);
                                boolKeyPress[6] = false;

                            }
                            if ((readBuffer[1] & 0x80) == 0x80)  // KEY Draw
                            {

                                if (boolKeyPress[7] == false)
                                {
                                    boolKeyPress[7] = true;
                                    KeyFunctionPress(_conKeyVar[27]);

                                    
                                }

                            }
                            else if (boolKeyPress[7])
                            {
                                KeyFunctionRelease(_conKeyVar[27]);
                                boolKeyPress[7] = false;

                            }
                            
                            Monitor.Exit(this);
                        }



                        break;
                    case FileIO.WAIT_TIMEOUT:
						
						// CancelIo drops the pending read, so the next pass starts a new one
						// instead of piling reads up.
						if (!readHandle.IsClosed)
						{
						      FileIO.CancelIo(readHandle);	
						}
						break;
                    // Any other wait result is handled the same way as a timeout.
                    default:       //当USB设备被拔掉的时候发生

						if (!readHandle.IsClosed)
						{
						      FileIO.CancelIo(readHandle);	
						}
						
                        break;
                }//switch
            }//while
      // After the loop ends, the start-up report is sent again with bytes 2 and 3 cleared.
      if (!readHandle.IsClosed)
	  {
		  CmdbyteArray[0] = 0x06;
		  CmdbyteArray[1] = 0x04;
		  CmdbyteArray[2] = 0;
		  CmdbyteArray[3] = 0;
		  CmdbyteArray[4] = 0;//缺省精度
		  CmdbyteArray[5] = 0x00;
		  CmdbyteArray[6] = 0x00;
		  CmdbyteArray[7] = 0x00;

		  Hid.HidD_SetFeature(writeHandle, CmdbyteArray, CmdbyteArray.Length);
	  }
        }
        catch (Exception )
        {
            ;
        }
    }


    /// <summary>
    /// 按键按下
    /// </summary>
    /// <param name="keyFuction"></param>
    public void KeyFunctionPress(int keyFuction)
    {
        // Function codes 1 to 9 are handled, and any other value does nothing. Codes 4, 7 and 8
        // finish their whole action here, so KeyFunctionRelease has no case for them.
        switch (keyFuction)
        {
            case 1:     //左键
                FileIO.mouse_event(FileIO.leftdown, 0, 0, 0, 0);
                break;
            case 2:     //右键
                FileIO.mouse_event(FileIO.rightdown, 0, 0, 0, 0);
                break;
            case 3:     //中键
                FileIO.mouse_event(FileIO.middledown, 0, 0, 0, 0);
                break;
            case 4:     //双击
                // Each call carries down and up together, which makes a click. The two calls make
                // a double click at the current cursor position.
                FileIO.mouse_event(FileIO.leftdown | FileIO.leftup, 0, 0, 0, 0);
                FileIO.mouse_event(FileIO.leftdown | FileIO.leftup, 0, 0, 0, 0);
                break;
            case 5:     //第4键
                // Data 1 selects the first X button and data 2 the second. KeyFunctionRelease uses
                // the same values.
                FileIO.mouse_event(FileIO.xdown, 0, 0, 1, 0);
                break;
            case 6:     //第5键
                FileIO.mouse_event(FileIO.xdown, 0, 0, 2, 0);
                break;
            case 7:     //左倾
                // A value of 120 is one wheel notch. The sign gives the direction: -120 tilts
                // left, 120 tilts right.
                FileIO.mouse_event(FileIO.MOUSEEVENTF_HWHEEL, 0, 0, -120, 0);
                break;
            case 8:     //右倾
                FileIO.mouse_event(FileIO.MOUSEEVENTF_HWHEEL, 0, 0, 120, 0);
                break;
            case 9:     //组合键: keys go down in the order they were recorded, the first at once, each later one after its recorded sleeptime
                // The file is reloaded on every press, and a result that isn't an ArrayList does
                // nothing. The sleeps run on the reader thread and hold up later reports.
                ArrayList keyRecordList = FileToData.LoadFile(KeyRecordFile) as ArrayList;
                if (keyRecordList != null)
                {
                    foreach (KeyRecord keyRecord in keyRecordList)
                    {
                        // Example: with delays of 50 and 100 ms, the first key goes down at once
                        // and the second after 100 ms.
                        if (keyRecord.sleeptime > 0 && keyRecord != keyRecordList[0])
                        {
                            Thread.Sleep(keyRecord.sleeptime);
                        }
                        // Only vCode and extKey are used. The record's downUp field isn't read
                        // here.
                        FileIO.keybd_event((byte)keyRecord.vCode, 0, keyRecord.extKey ? FileIO.KEYEVENTF_EXTENDEDKEY : 0, 0);
                    }
                }
                break;
        }
    }//方法

    public void KeyFunctionRelease(int keyFuction)
    {
        // The release mirrors the press for the codes that leave something held down: 1, 2, 3, 5,
        // 6 and 9.
        switch (keyFuction)
        {
            case 1:
                FileIO.mouse_event(FileIO.leftup, 0, 0, 0, 0);
                break;
            case 2:
                FileIO.mouse_event(FileIO.rightup, 0, 0, 0, 0);
                break;
            case 3:
                FileIO.mouse_event(FileIO.middleup, 0, 0, 0, 0);
                break;
            case 5:
                FileIO.mouse_event(FileIO.xup, 0, 0, 1, 0);
                break;
            case 6:
                FileIO.mouse_event(FileIO.xup, 0, 0, 2, 0);
                break;
            case 9:     //组合键: keys come up in reverse order
                ArrayList keyRecordList = FileToData.LoadFile(KeyRecordFile) as ArrayList;
                if (keyRecordList != null)
                {
                    // Keys are released last-first. Example: the sequence Ctrl, Shift, A is
                    // released as A, Shift, Ctrl.
                    for (int i = keyRecordList.Count - 1; i >= 0; i--)
                    {
                        KeyRecord keyRecord = (KeyRecord)keyRecordList[i];
                        FileIO.keybd_event((byte)keyRecord.vCode, 0, FileIO.KEYEVENTF_KEYUP | (keyRecord.extKey ? FileIO.KEYEVENTF_EXTENDEDKEY : 0), 0);
                    }
                }
                break;
        }
    }//方法

    ///函数:发送设置数据
    public bool SetDataOut(byte[] outputBuffer)
    {
        bool retflag = false;
        try
        {
            // With a null or invalid writeHandle, the method returns false without sending
            // anything. The parameter hides the outputBuffer field.
            if (writeHandle != null && !writeHandle.IsInvalid)
            {
                // countsend runs 2 then 1, so the report goes out twice with a 50 ms sleep after
                // each send, and the call blocks for about 100 ms. The return value reflects only
                // the second send.
                for (int countsend = 2; countsend != 0; countsend--)  //设置数据
                {
                    retflag = Hid.HidD_SetFeature(writeHandle, outputBuffer, outputBuffer.Length);
                    
                    Thread.Sleep(50);
                }
            }
            return retflag;

        }
        catch (Exception)
        {
            return retflag;
        }
    }//方法
       
  }//HID class
    #endregion
}
