using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GenericHid;
using HIDClass;
using Xunit;

namespace GenericHid.Tests
{
    /// <summary>
    /// J8-J11 and the radio button helpers of J6.
    /// </summary>
    public class DataTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "hiddata-" + Guid.NewGuid().ToString("N"));

        public DataTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void J8_SettingsFileGivesBackWhatWasSaved()
        {
            TextDataProvider provider = new TextDataProvider(Path.Combine(dir, "sub", "setting.dat"));
            List<int> numbers = new List<int> { 0, 7, 12, -3, 255 };
            provider.SaveToFile(numbers);
            Assert.Equal(numbers, provider.ReadFromFile());

            byte[] bytes = { 1, 2, 3, 4, 5, 6 };
            Assert.True(provider.writeFile(bytes));
            Assert.True(provider.writeFile(new byte[] { 9, 8 }));
            byte[] read = null;
            Assert.True(provider.ReadFile(ref read));
            Assert.Equal(new byte[] { 9, 8 }, read);
        }

        [Fact]
        public void J8_MissingOrBadSettingsFile()
        {
            string file = Path.Combine(dir, "setting.dat");
            TextDataProvider provider = new TextDataProvider(file);
            Assert.Empty(provider.ReadFromFile());
            byte[] read = null;
            Assert.False(provider.ReadFile(ref read));
            Assert.Empty(read);

            File.WriteAllLines(file, new[] { "5", "x1" });
            Exception error = Assert.Throws<Exception>(() => provider.ReadFromFile());
            Assert.EndsWith("x1", error.Message);
        }

        [Fact]
        public void J9_DataFilesRoundTrip()
        {
            string name = "strName-" + Guid.NewGuid().ToString("N") + ".dat";
            FileToData.SaveFile(new strName { mode1 = "one", mode3 = "three" }, name);
            try
            {
                strName loaded = (strName)FileToData.LoadFile(name);
                Assert.Equal(new[] { "one", "", "three" }, new[] { loaded.mode1, loaded.mode2, loaded.mode3 });
                Assert.NotNull(FileToData.LoadFileVP(name));
                Assert.Null(FileToData.LoadFile("missing-" + name));

                // a failed save reaches the caller and leaves the file closed
                Assert.Throws<System.Runtime.Serialization.SerializationException>(() => FileToData.SaveFile(new Label(), name));
                new FileStream(Path.Combine(Application.StartupPath, name), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();

                FileToData.SaveTxtFile(new ArrayList { "first", 2 }, name);
                Assert.Equal(new[] { "first", "2" }, FileToData.LoadTxtFile(Path.Combine(Application.StartupPath, name)));
            }
            finally
            {
                File.Delete(Path.Combine(Application.StartupPath, name));
            }
        }

        [Fact]
        public void J9_AppDataWhenTheStartupFolderFails()
        {
            string name = "blocked-" + Guid.NewGuid().ToString("N") + ".dat";
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            Directory.CreateDirectory(appData);
            // A folder of that name in the startup folder makes opening the file there fail.
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, name));
            try
            {
                FileToData.SaveFile(new ArrayList { 1, 2 }, name);
                Assert.True(File.Exists(Path.Combine(appData, name)));
                Assert.Equal(new ArrayList { 1, 2 }, FileToData.LoadFile(name));
                Assert.Null(FileToData.LoadFileVP(name));
            }
            finally
            {
                Directory.Delete(Path.Combine(Application.StartupPath, name));
                File.Delete(Path.Combine(appData, name));
            }
        }

        [Fact]
        public void J9_TextFilesAreGB2312()
        {
            string file = Path.Combine(dir, "1033.dat");
            File.WriteAllLines(file, new[] { "左键", "右键" }, Encoding.GetEncoding("GB2312"));
            Assert.Equal(new[] { "左键", "右键" }, FileToData.LoadTxtFile(file));
            Assert.Null(FileToData.LoadTxtFile(Path.Combine(dir, "missing.dat")));
            Assert.Equal(new ArrayList { "a", 3 }, FileToData.BytesToObject(FileToData.ObjectToBytes(new ArrayList { "a", 3 })));
        }

        [Fact]
        public void J10_ShapedControlsKeepThePixelsUnlikeTheTopLeftOne()
        {
            Bitmap bitmap = new Bitmap(120, 60);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Magenta);
                g.FillRectangle(Brushes.Blue, 10, 20, 30, 5);
            }
            foreach (Control control in new Control[] { new Form(), new Button(), new PictureBox() })
            {
                BitmapRegion.CreateControlRegion(control, bitmap);
                Assert.Equal(new Size(120, 60), control.Size);
                Assert.True(control.Region.IsVisible(10, 20));
                Assert.True(control.Region.IsVisible(39, 24));
                Assert.False(control.Region.IsVisible(40, 24));
                Assert.False(control.Region.IsVisible(10, 25));
                Assert.False(control.Region.IsVisible(0, 0));
                control.Dispose();
            }
            Label label = new Label();
            BitmapRegion.CreateControlRegion(label, bitmap);
            Assert.Equal(new Size(120, 60), label.Size);
            Assert.Null(label.Region);
        }

        [Fact]
        public void J6_RadioButtonHelpers()
        {
            Panel panel = new Panel();
            RadioButton[] buttons = Enumerable.Range(0, 10).Select(i => new RadioButton { Tag = i }).ToArray();
            panel.Controls.Add(new Label());
            panel.Controls.AddRange(buttons);
            Assert.Equal(1, FileToData.ShowRadioButtonChecked(panel));

            FileToData.SetRadioButtonChecked(7, panel);
            Assert.Equal(7, FileToData.ShowRadioButtonChecked(panel));
            FileToData.SetRadioButtonChecked(12, panel);
            Assert.Equal(1, FileToData.ShowRadioButtonChecked(panel));
            FileToData.SetRadioButtonChecked(-1, panel);
            Assert.True(buttons[1].Checked);

            FileToData.SelectRadioButtonChecked(panel);
            Assert.Equal(Color.Green, buttons[1].ForeColor);
            Assert.All(buttons.Where(b => b != buttons[1]), b => Assert.Equal(Color.White, b.ForeColor));
        }

        [Fact]
        public void J11_DescribesTheLastApiError()
        {
            FileIO.CreateFile(Path.Combine(dir, "no-such-interface"), FileIO.GENERIC_READ, 0, IntPtr.Zero, FileIO.OPEN_EXISTING, 0, 0);
            string result = new Debugging().ResultOfAPICall("CreateFile");
            Assert.Equal("\r\nCreateFile\r\nResult = The system cannot find the file specified.\r\n", result);
        }
    }
}
