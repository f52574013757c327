using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using GenericHid;
using Xunit;

namespace GenericHid.Tests
{
    /// <summary>
    /// A copy of a stand-in mouse in a folder of its own, named by HIDSTUB_DIR.
    /// </summary>
    sealed class TestMouse : IDisposable
    {
        /// <summary>
        /// A fresh GUID name per instance keeps mice from different tests or leftover runs apart.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "hidstub-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Unplugged interfaces wait here, outside Dir, so Directory.GetDirectories(Dir) no longer
        /// sees them.
        /// </summary>
        private readonly string parked;

        /// <summary>The shipped mouse of stubs/, or the given interfaces (folder name, info line).</summary>
        public TestMouse(params string[] interfaces)
        {
            parked = Dir + ".parked";
            Directory.CreateDirectory(Dir);
            Directory.CreateDirectory(parked);
            // With no arguments, each shipped subfolder becomes a name and info pair, flattened
            // into the same alternating layout the arguments use.
            if (interfaces.Length == 0)
            {
                string shipped = Path.Combine(Root, "stubs", "mouse");
                interfaces = Directory.GetDirectories(shipped)
                    .SelectMany(d => new[] { Path.GetFileName(d), File.ReadAllText(Path.Combine(d, "info")) }).ToArray();
            }
            // Arguments come in pairs, folder name then info text; an odd count makes interfaces[i
            // + 1] throw.
            for (int i = 0; i < interfaces.Length; i += 2)
            {
                Directory.CreateDirectory(Path.Combine(Dir, interfaces[i]));
                File.WriteAllText(Path.Combine(Dir, interfaces[i], "info"), interfaces[i + 1]);
            }
            // Set only after the folders exist; the variable is process-wide, so it points at this
            // mouse until another TestMouse replaces it.
            Environment.SetEnvironmentVariable("HIDSTUB_DIR", Dir);
        }

        public static string Root
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "stubs", "mouse")))
                    dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                return dir;
            }
        }

        private string Interface(string name)
        {
            // Substring match on the full path, first hit wins; throws when nothing matches, for
            // example after Unplug.
            return Directory.GetDirectories(Dir).First(d => d.Contains(name));
        }

        /// <summary>Appends one 8-byte input report to the input interface.</summary>
        public void Send(params byte[] report)
        {
            // Pads with zeros or truncates to 8 bytes, so Send(1) writes 01 followed by seven zero
            // bytes.
            Array.Resize(ref report, 8);
            // Append creates the file if needed and places each report after the previous one.
            using (FileStream input = new FileStream(Path.Combine(Interface("col02"), "input"), FileMode.Append))
                input.Write(report, 0, report.Length);
        }

        public string[] Features
        {
            get
            {
                string file = Path.Combine(Interface("col06"), "feature");
                // A missing file means no feature report has been written yet.
                return File.Exists(file) ? File.ReadAllLines(file) : new string[0];
            }
        }

        public void Unplug(string name = "")
        {
            // The default empty name matches every folder, so Unplug() removes all interfaces.
            foreach (string d in Directory.GetDirectories(Dir).Where(d => Path.GetFileName(d).Contains(name)))
                Directory.Move(d, Path.Combine(parked, Path.GetFileName(d)));
        }

        public void Plug()
        {
            // Brings back every parked interface, whichever Unplug call moved it.
            foreach (string d in Directory.GetDirectories(parked))
                Directory.Move(d, Path.Combine(Dir, Path.GetFileName(d)));
        }

        public void Dispose()
        {
            Directory.Delete(Dir, true);
            Directory.Delete(parked, true);
        }

        /// <summary>Runs the window messages of this thread until the condition holds.</summary>
        public static bool Pump(Func<bool> until, int milliseconds = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Checks the condition before each pump and gives up after the time limit.
            while (!until() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // Evaluated once more so a condition that became true on the last pass still counts.
            return until();
        }
    }

    /// <summary>
    /// The main window on a fresh stand-in mouse, with no saved files in the startup folder.
    /// Disposing unplugs the mouse, which ends HID's read thread, and closes the window.
    /// </summary>
    sealed class RunningProgram : IDisposable
    {
        public readonly TestMouse Mouse;
        public readonly FrmMain Form;

        /// <summary>
        /// The mouse is built first, so HIDSTUB_DIR is set before the form starts.
        /// </summary>
        public RunningProgram(params string[] interfaces) : this(new TestMouse(interfaces)) { }

        public RunningProgram(TestMouse mouse, bool deleteFiles = true)
        {
            if (deleteFiles)
                DeleteStartupFiles();
            X.MovePointerAway();
            Mouse = mouse;
            Form = new FrmMain();
            Form.Show();
            // Waits up to 2 seconds; the result is ignored, so tests must check detection
            // themselves.
            TestMouse.Pump(() => Form.hid.myDeviceDetected, 2000);
        }

        public static void DeleteStartupFiles()
        {
            foreach (string file in new[] { FrmMain.SettingFile, FrmMain.VidPidFile, HIDClass.HID.KeyRecordFile })
                File.Delete(Path.Combine(Application.StartupPath, file));
        }

        public Control this[string name]
        {
            // Searches nested controls too; an unknown name throws on [0].
            get { return Form.Controls.Find(name, true)[0]; }
        }

        public void Dispose()
        {
            // Unplugging first clears the detection flag before the form closes.
            Mouse.Unplug();
            TestMouse.Pump(() => !Form.hid.myDeviceDetected);
            Thread.Sleep(300);
            Form.Close();
            Form.Dispose();
            Mouse.Dispose();
        }
    }

    /// <summary>Reads the X display's pointer buttons and keys back.</summary>
    static class X
    {
        [DllImport("libX11.so.6")]
        static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")]
        static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11.so.6")]
        static extern bool XQueryPointer(IntPtr display, IntPtr window, out IntPtr root, out IntPtr child, out int rootX, out int rootY, out int x, out int y, out uint mask);
        [DllImport("libX11.so.6")]
        static extern int XWarpPointer(IntPtr display, IntPtr source, IntPtr destination, int sourceX, int sourceY, uint width, uint height, int x, int y);
        [DllImport("libX11.so.6")]
        static extern int XQueryKeymap(IntPtr display, byte[] keys);
        [DllImport("libX11.so.6")]
        static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [DllImport("libX11.so.6")]
        static extern int XSync(IntPtr display, bool discard);

        /// <summary>
        /// One display connection shared by every call, opened when the class is first used.
        /// </summary>
        static readonly IntPtr display = XOpenDisplay(IntPtr.Zero);

        public const uint Button1Mask = 1 << 8;

        public static uint Buttons
        {
            get
            {
                IntPtr root, child;
                int rootX, rootY, x, y;
                uint mask;
                XQueryPointer(display, XDefaultRootWindow(display), out root, out child, out rootX, out rootY, out x, out y, out mask);
                // Keeps bits 8 to 12, the five button masks, and drops the modifier bits.
                return mask & 0x1f00;
            }
        }

        /// <summary>Whether the key of a lower-case letter is down.</summary>
        public static bool KeyDown(char letter)
        {
            // 32 bytes hold one bit for each of 256 keycodes.
            byte[] keys = new byte[32];
            XQueryKeymap(display, keys);
            // A lower-case letter's keysym equals its character code; keycode 38, for instance, is
            // bit 6 of byte 4.
            byte code = XKeysymToKeycode(display, (IntPtr)letter);
            return (keys[code / 8] & (1 << (code % 8))) != 0;
        }

        /// <summary>Clicks made by the tests land on the bare screen, not on a window.</summary>
        public static void MovePointerAway()
        {
            // A zero source means no source window, so this is an absolute move to (1,1) on the
            // root window; XSync makes the move take effect before returning.
            XWarpPointer(display, IntPtr.Zero, XDefaultRootWindow(display), 0, 0, 0, 0, 1, 1);
            XSync(display, false);
        }
    }
}
