using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Timer = System.Windows.Forms.Timer;
using System.Windows.Forms;
using GenericHid;
using HIDClass;
using Xunit;

namespace GenericHid.Tests
{
    /// <summary>
    /// J1-J7 through the main window on the stand-in mouse.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>Runs the action on each form with that caption once it opens, then closes it.</summary>
        static Timer WhenOpen(Func<Form, bool> isIt, Action<Form> action)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(isIt).ToArray())
                {
                    timer.Stop();
                    action(form);
                    form.Close();
                }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void J1_LanguageFileOfTheUiCultureSetsTheCaptions()
        {
            string folder = Path.Combine(Application.StartupPath, "language");
            string file = Path.Combine(folder, CultureInfo.CurrentUICulture.LCID + ".dat");
            Directory.CreateDirectory(folder);
            File.WriteAllLines(file, Enumerable.Range(0, 100).Select(i => "text " + i));
            try
            {
                using (FrmMain form = new FrmMain())
                {
                    Assert.Equal("X300 Mouse", form.Text);
                    Assert.Equal("text 26", form.Controls.Find("btnApply", true)[0].Text);
                    Assert.Equal("text 1", form.Controls.Find("rbFunction1", true)[0].Text);
                    Assert.Same(form, FrmMain.MainInstance);
                    Assert.Equal("text 97", form.currentlan.LanNotic);
                }
                // a short file: the lines it lacks keep the built-in texts
                File.WriteAllLines(file, Enumerable.Range(0, 25).Select(i => "text " + i));
                using (FrmMain form = new FrmMain())
                {
                    Assert.Equal("text 1", form.Controls.Find("rbFunction1", true)[0].Text);
                    Assert.Equal("Apply", form.Controls.Find("btnApply", true)[0].Text);
                    Assert.Equal("Notice", form.currentlan.LanNotic);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void J2_FindsTheFixedPairAndStartsTheReader()
        {
            using (RunningProgram program = new RunningProgram())
            {
                Assert.True(program.Form.hid.myDeviceDetected);
                Assert.True(program.Form.hid.wiremode);
                Assert.True(TestMouse.Pump(() => program.Mouse.Features.Length == 1));
                Assert.Equal("06 04 01 00 00 00 00 00", program.Mouse.Features[0]);
            }
        }

        [Fact]
        public void J2_FindsAPairListedInTheVidPidFile()
        {
            RunningProgram.DeleteStartupFiles();
            FileToData.SaveFile(new ArrayList { new intvp { vid = 0x046d, pid = 0xc077 } }, FrmMain.VidPidFile);
            // another device's col06 comes between the mouse's two interfaces
            TestMouse mouse = new TestMouse("hid#col02&vid_046d&pid_c077", "046d c077 8 0 ff00 0002",
                                            "hid#col06&vid_0001&pid_0002", "0001 0002 0 8 ff00 0006",
                                            "hid#col06&vid_046d&pid_c077", "046d c077 0 8 ff00 0006");
            using (RunningProgram program = new RunningProgram(mouse, false))
            {
                Assert.True(program.Form.hid.myDeviceDetected);
                Assert.False(program.Form.hid.wiremode);
                Assert.True(TestMouse.Pump(() => File.Exists(Path.Combine(mouse.Dir, "hid#col06&vid_046d&pid_c077", "feature"))));
            }
            RunningProgram.DeleteStartupFiles();
        }

        [Fact]
        public void J2_NoMouseTellsTheUser()
        {
            string caption = null;
            Timer timer = WhenOpen(f => f.Text == "Can not find the mouse", f => caption = f.Text);
            using (TestMouse mouse = new TestMouse("hid#vid_1234&pid_5678&col02", "1234 5678 8 0 ff00 0002"))
            using (FrmMain form = new FrmMain())
            {
                form.Show();
                Assert.False(form.hid.myDeviceDetected);
                Assert.Equal("Can not find the mouse", caption);
            }
            timer.Dispose();
        }

        [Fact]
        public void J3_ReportsReachTheWindow()
        {
            using (RunningProgram program = new RunningProgram())
            {
                Control status = program["lblStatus"];
                program.Mouse.Send(0, 3, 5, 1);
                Assert.True(TestMouse.Pump(() => status.Text == "X: 3  Y: 5"), status.Text);
                program.Mouse.Send(0, 0, 2, 0);
                Assert.True(TestMouse.Pump(() => status.Text == "2"), status.Text);
                program.Mouse.Send(0, 4, 3, 2);
                Assert.True(TestMouse.Pump(() => program.Form.hid.SensorMode == 4 && program.Form.hid.SensorLevel == 3));
            }
        }

        [Fact]
        public void J4_MouseKeysDoTheirFunctions()
        {
            RunningProgram.DeleteStartupFiles();
            // recorded By time: the first key's sleeptime is the wait before the recording began
            FileToData.SaveFile(new ArrayList { new KeyRecord { vCode = 'A', sleeptime = 20000 }, new KeyRecord { vCode = 'B' } }, HID.KeyRecordFile);
            using (RunningProgram program = new RunningProgram(new TestMouse(), false))
            {
                program.Form.settings[20] = 1;  // key A: left button
                program.Form.settings[21] = 9;  // key B: the recorded combination
                program.Form.settings[22] = 0;  // key C: nothing

                program.Mouse.Send(0, 0x01);
                Assert.True(TestMouse.Pump(() => X.Buttons == X.Button1Mask));
                program.Mouse.Send(0, 0x00);
                Assert.True(TestMouse.Pump(() => X.Buttons == 0));

                program.Mouse.Send(0, 0x02);
                Assert.True(TestMouse.Pump(() => X.KeyDown('a') && X.KeyDown('b'), 1000));
                program.Mouse.Send(0, 0x00);
                Assert.True(TestMouse.Pump(() => !X.KeyDown('a') && !X.KeyDown('b')));

                program.Mouse.Send(0, 0x04);
                Thread.Sleep(500);
                Assert.Equal(0u, X.Buttons);
                program.Mouse.Send(0, 0x00);
            }
            RunningProgram.DeleteStartupFiles();
        }

        [Fact]
        public void J5_UnplugStopsTheReaderAndPlugRestartsIt()
        {
            using (RunningProgram program = new RunningProgram())
            {
                HID hid = program.Form.hid;
                program.Mouse.Unplug("col06");
                TestMouse.Pump(() => false, 600);
                Assert.True(hid.myDeviceDetected);

                program.Mouse.Unplug();
                Assert.True(TestMouse.Pump(() => !hid.myDeviceDetected));
                program.Mouse.Plug();
                Assert.True(TestMouse.Pump(() => hid.myDeviceDetected));

                program.Mouse.Send(0, 1, 2, 1);
                Assert.True(TestMouse.Pump(() => program["lblStatus"].Text == "X: 1  Y: 2"));
                Assert.Equal(2, program.Mouse.Features.Count(f => f == "06 04 01 00 00 00 00 00"));
            }
        }

        [Fact]
        public void J6_ChooseAFunctionAndApply()
        {
            using (RunningProgram program = new RunningProgram())
            {
                ComboBox key = (ComboBox)program["cboKey"];
                RadioButton doubleClick = (RadioButton)program["rbFunction4"];
                key.SelectedIndex = 2;
                doubleClick.Checked = true;
                Assert.Equal(4, program.Form.settings[22]);
                Assert.Equal(System.Drawing.Color.Green, doubleClick.ForeColor);
                Assert.Equal(System.Drawing.Color.White, program["rbFunction0"].ForeColor);
                key.SelectedIndex = 0;
                Assert.True(((RadioButton)program["rbFunction0"]).Checked);
                key.SelectedIndex = 2;
                Assert.True(doubleClick.Checked);

                program.Form.settings[17] = 2;
                string[] texts = null;
                Timer timer = WhenOpen(f => f is OKForm, f => texts = new[] { f.Controls["labelattention"].Text, f.Controls["labelOK"].Text });
                ((Button)program["btnApply"]).PerformClick();
                timer.Dispose();

                Assert.Equal(new[] { "Notice", "Setup Complete" }, texts);
                Assert.Equal(program.Form.settings, new TextDataProvider(Path.Combine(Application.StartupPath, FrmMain.SettingFile)).ReadFromFile());
                Assert.Equal(2, program.Mouse.Features.Count(f => f == "06 04 01 01 00 00 00 00"));
            }
        }

        [Fact]
        public void J7_RecordsAKeyCombination()
        {
            using (RunningProgram program = new RunningProgram())
            {
                ((Button)program["btnStart"]).PerformClick();
                foreach (byte key in new byte[] { (byte)'A', (byte)'B' })
                {
                    FileIO.keybd_event(key, 0, 0, 0);
                    FileIO.keybd_event(key, 0, FileIO.KEYEVENTF_KEYUP, 0);
                }
                Assert.True(TestMouse.Pump(() => program["lblKeys"].Text == "A+B"), program["lblKeys"].Text);
                ((Button)program["btnStop"]).PerformClick();

                ArrayList saved = (ArrayList)FileToData.LoadFile(HID.KeyRecordFile);
                Assert.Equal(new[] { "A", "+B" }, saved.Cast<KeyRecord>().Select(k => k.vKName));
                Assert.Equal(new[] { 'A', 'B' }, saved.Cast<KeyRecord>().Select(k => (char)k.vCode));
            }
        }

        [Fact]
        public void J7_ByTimeKeepsTheDelaysOfAtMostThreeKeys()
        {
            using (RunningProgram program = new RunningProgram())
            {
                ((CheckBox)program["chkByTime"]).Checked = true;
                ((Button)program["btnStart"]).PerformClick();
                foreach (byte key in new byte[] { (byte)'C', (byte)'C', (byte)'D', (byte)'E' })
                {
                    Thread.Sleep(100);
                    FileIO.keybd_event(key, 0, 0, 0);
                    FileIO.keybd_event(key, 0, FileIO.KEYEVENTF_KEYUP, 0);
                }
                Assert.True(TestMouse.Pump(() => program["lblKeys"].Text == "C+D"), program["lblKeys"].Text);
                TestMouse.Pump(() => false, 300);
                ((Button)program["btnStop"]).PerformClick();

                KeyRecord[] saved = ((ArrayList)FileToData.LoadFile(HID.KeyRecordFile)).Cast<KeyRecord>().ToArray();
                Assert.Equal(new[] { 'C', 'C', 'D' }, saved.Select(k => (char)k.vCode));
                Assert.All(saved.Skip(1), k => Assert.InRange(k.sleeptime, 50, 5000));
            }
        }
    }
}
