using System.Runtime.InteropServices;
using System.Text;

namespace HIDClass
{
    public sealed class Debugging
    {
        public const short FORMAT_MESSAGE_FROM_SYSTEM = 0x1000;

        [DllImport("kernel32.dll", EntryPoint = "FormatMessage", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int FormatMessage(int dwFlags, ref long lpSource, int dwMessageId, int dwLanguageId,
                                            StringBuilder lpBuffer, int nSize, int Arguments);

        public string ResultOfAPICall(string functionName)  // 获取操作结果
        {
            int lRet;            // The number of characters copied
            int lErrorCode;      // 错误代码

            string strResultOfCall = "";
            // Capacity 129 leaves one slot beyond the 128 passed as nSize, so the terminating null
            // fits.
            StringBuilder resultBuffer = new StringBuilder(129);     // requires size of > 128 chars

            // If an error occurs, save the error code so that we can format and display
            // the appropriate message.
            lErrorCode = Marshal.GetLastWin32Error();

            long sourceOfMessage = 0;

            // Now format the message that explains why the call failed.
            lRet = FormatMessage(FORMAT_MESSAGE_FROM_SYSTEM, ref sourceOfMessage,
                                 lErrorCode, 0, resultBuffer, 128, 0);
            strResultOfCall = resultBuffer.ToString();

            // If the format operation succeeded then FormatMessage returns the number of
            // characters copied. Here we trim off the trailing CR/LF pair.
            if (lRet > 2)
            {
                // FormatMessage's count excludes the terminating null, so for lRet = 30 this
                // removes characters 28 and 29, the trailing CR/LF.
                strResultOfCall = strResultOfCall.Remove((lRet - 2), 2);
            }

            // Return the function name followed by the meaning of the Windows error code.
            strResultOfCall = "\r\n" + functionName + "\r\nResult = " + strResultOfCall + "\r\n";

            return strResultOfCall;
        }
    }
}
