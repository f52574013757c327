/*
 * Saves objects and text lines to files and reads them back, and keeps a WinForms radio-button
 * group in step with an integer choice. Objects go through BinaryFormatter into a byte array and
 * are written next to the executable. SaveFile, LoadFile and SaveTxtFile fall back to the user's
 * ApplicationData folder under the same bare name when the file beside the executable cannot be
 * opened. LoadFileVP looks only beside the executable, and LoadTxtFile uses the path exactly as
 * given. The radio-button helpers compare each button's Tag, converted to an int, with the choice
 * and look only at direct children of the container passed in.
 */
using System;
using System.Windows.Forms;

using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.Collections;

namespace HIDClass
{
    public static class FileToData
    {
        //将结构体转换成字节数组的方法
        public static byte[] ObjectToBytes(Object data)
        {
            // Serializes the whole object graph reachable from data, so every type in it must be
            // marked serializable or Serialize throws.
            BinaryFormatter b = new BinaryFormatter();
            MemoryStream observerStream = new MemoryStream();
            b.Serialize(observerStream, data);
            return observerStream.GetBuffer();
        }
        //字节数组转换成类的方法
        public static Object BytesToObject(byte [] data)
        {
            BinaryFormatter b = new BinaryFormatter();
            // The bytes must hold a stream written by BinaryFormatter, as ObjectToBytes produces;
            // anything else makes Deserialize throw, and the caller must cast the result back to
            // its type.
            MemoryStream observerStream = new MemoryStream(data);
            return b.Deserialize(observerStream);
        }

        //保存类到文件
        public static void SaveFile(Object data, string Filename)
        {
            string bareFilename = Filename;

            // Relative names are tried next to the executable first, and bareFilename keeps the
            // original name for the fallback below.
            Filename = Application.StartupPath + "\\" + Filename;
            FileStream observerFile;
            try
            {
                // FileMode.Create overwrites an existing file, and FileShare.None keeps other
                // openers out until Close.
                observerFile = new FileStream(Filename, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
            }
            catch
            {
                // If the file beside the executable cannot be opened for any reason, the same name
                // is tried under the roaming ApplicationData folder; an exception here is not
                // caught and reaches the caller.
                Filename = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + bareFilename;
                observerFile = new FileStream(Filename, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
            }

            try
            {
                byte[] tmpByte = ObjectToBytes(data);
                observerFile.Write(tmpByte, 0, tmpByte.Length);
            }
            finally
            {
                // The finally closes the file even when serialization or writing throws.
                observerFile.Close();
            }
        }

        //载入类数据
        public static Object LoadFileVP(string Filename)
        {
            // Unlike LoadFile, there is no ApplicationData fallback, so a file missing beside the
            // executable yields null.
            Filename = Application.StartupPath + "\\" + Filename;
            FileStream observerFile;
            byte[] bytData;
            try
            {
                observerFile = new FileStream(Filename, FileMode.Open, FileAccess.Read);
            }
            catch (Exception)
            {
                return null;
            }
            try
            {
                // The whole file is read into one buffer sized from its length and deserialized
                // only after the stream is closed.
                bytData = new byte[observerFile.Length];
                observerFile.Read(bytData, 0, bytData.Length);
            }
            catch
            {
                observerFile.Close();
                return null;
            }
            observerFile.Close();
            // Deserialization errors are not caught here, so a corrupt file throws to the caller
            // instead of returning null.
            return BytesToObject(bytData);
        }

        public static Object LoadFile(string Filename)
        {
            string bareFilename = Filename;
            byte[] bytData;

            Filename = Application.StartupPath + "\\" + Filename;
            FileStream observerFile;
            try
            {
                // Opening with ReadWrite and FileShare.None fails, and sends control to the
                // fallback, when the file is read-only or held open elsewhere, not only when it is
                // missing.
                observerFile = new FileStream(Filename, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (Exception)
            {
                // Mirrors SaveFile's fallback so an object saved to ApplicationData is found
                // again; null means neither location could be opened.
                Filename = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + bareFilename;
                try
                {
                    observerFile = new FileStream(Filename, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                }
                catch
                {
                    return null;
                }
            }
            try
            {
                bytData = new byte[observerFile.Length];
                observerFile.Read(bytData, 0, bytData.Length);
            }
            catch
            {
                observerFile.Close();
                return null;
            }
            observerFile.Close();
            return BytesToObject(bytData);
        }

        //载入文本文件
        public static List<string>  LoadTxtFile(string Filename)
        {
            StreamReader sr = null;
            string lineData;
            List<string> dataTmp = new List<string>();

            try
            {
                // Filename is used as given, without the startup path, and the lines are decoded
                // as GB2312.
                sr = new StreamReader(Filename, System.Text.Encoding.GetEncoding("GB2312"));
                while ((lineData = sr.ReadLine()) != null)
                 {
                    dataTmp.Add (lineData);
                }
            }
            catch
            {
                // Any open or read failure closes the reader if it was created and returns null
                // rather than a partial list; an empty file gives an empty list.
                if (sr != null)
                    sr.Close();
                return null;
            }
            sr.Close();
            return dataTmp;

        }

        //保存文本文件
        public static void SaveTxtFile(System.Collections.ArrayList Savedata, string Filename)
        {
            string bareFilename = Filename;

            Filename = Application.StartupPath + "\\" + Filename;
            FileStream observerFile;
            try
            {
                observerFile = new FileStream(Filename, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
            }
            catch
            {
                // Same fallback as SaveFile; a failure in this second open reaches the caller.
                Filename = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + bareFilename;
                observerFile = new FileStream(Filename, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
            }

            StreamWriter sw = new StreamWriter(observerFile);
            try
            {
                for (int i = 0; i < Savedata.Count; i++)
                {
                    // Each item is written as its ToString on its own line, so a null item throws
                    // and stops the write after the lines already written.
                    sw.WriteLine(Savedata[i].ToString());
                }
            }
            finally
            {
                // Closing sw flushes its buffered lines before the underlying stream is closed.
                sw.Close();
                observerFile.Close();
            }
        }

        //Set Radio Button Checked
        public static void SetRadioButtonChecked(int btnTag, Control container)
        {
            // Tags outside 0 to 9 are replaced by 1, so both -3 and 12 check the button tagged 1.
            if (btnTag < 0 || btnTag > 9)
            {
                btnTag = 1;
            }

            // Go over all controls on this form
            try
            {
                foreach (Control cont in container.Controls)
                {
                    if (cont is RadioButton)
                    {
                        // The control is a RadioButton
                        RadioButton rbTmp = cont as System.Windows.Forms.RadioButton;
                        // Convert.ToInt32 turns a null Tag into 0 and throws on a non-numeric one,
                        // and the empty catch below then ends the search without checking
                        // anything.
                        if (Convert.ToInt32(rbTmp.Tag) == btnTag)
                        {
                            rbTmp.Checked = true;
                            // Only the first matching button is checked; WinForms clears its
                            // sibling radio buttons in the same container when it becomes checked.
                            break;
                        }
                    }
                }
            }
            catch (Exception )
            {
            }
        }
        
        //Get Radio Button Checked
        public static int ShowRadioButtonChecked(Control container)
        {
            // 1 is returned when no radio button is checked or a Tag cannot be converted.
            int btnTagTmp = 1;
            // Go over all controls on this form
            try
            {
                foreach (Control cont in container.Controls)
                {
                    if (cont is RadioButton)
                    {
                        // The control is a RadioButton
                        RadioButton rbTmp = cont as System.Windows.Forms.RadioButton;
                        if (rbTmp.Checked)
                        {
                        	// The first checked button found wins, and its Tag, for example "3",
                        	// becomes 3.
                        	btnTagTmp = Convert.ToInt32(rbTmp.Tag);
                            break;
                         }
                    }
                }
            }
            catch (Exception )
            {
                return btnTagTmp;
            }
            return btnTagTmp; 
        }

        //Color Radio Buttons by Checked state
        public static void SelectRadioButtonChecked(Control container)
        {
            // Go over all controls on this form
            try
            {
                foreach (Control cont in container.Controls)
                {
                    if (cont is RadioButton)
                    {
                        // The control is a RadioButton
                        RadioButton rbTmp = cont as System.Windows.Forms.RadioButton;
	                    if (rbTmp.Checked)
	                    {
							// Checked buttons turn green and all others white, so this must run
							// after each change of checked state to keep the colours matching.
							rbTmp.ForeColor = System.Drawing.Color.Green;
	                    }
	                    else
	                    {
							rbTmp.ForeColor = System.Drawing.Color.White;
	                    }
                    }
                }
            }
            catch (Exception )
            {
            }
        }
    }
}
