/*
 * Keeps data in one file whose path is fixed at construction, either as integers written one per
 * line in UTF-16 text or as raw bytes. The constructor makes sure the folder exists, so later
 * writes do not fail for a missing directory. SaveToFile and ReadFromFile are a pair that
 * round-trip a list of integers in order. ReadFile and writeFile move the whole file as bytes and
 * report failure by returning false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
namespace GenericHid
{
    public class TextDataProvider
    {
        private string m_filepath;
        public TextDataProvider(string filepath)
        {
            if (filepath == null)
                throw new ArgumentNullException("filepath");
            m_filepath = filepath;
            CreateFile();
        }
        /// <summary>
        /// Create directory if necessary
        /// </summary>
        private void CreateFile()
        {
            try
            {
                //如果文件不存在则创建目录
                if (!File.Exists(m_filepath))
                {
                    FileInfo finfo = new FileInfo(m_filepath);
                    // Only the directory is created here; the file itself appears on the first
                    // write.
                    Directory.CreateDirectory(finfo.DirectoryName);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 去除换行符
        /// </summary>
        public static string ReplaceNewline(string str)
        {
            // Each CR and LF becomes one space, so "a\r\nb" turns into "a  b" with two spaces.
            if (str == null)
                return null;
            else
                return str.Replace('\n', ' ').Replace('\r', ' ');
        }
        /// <summary>
        /// save strings to file
        /// </summary>
        /// <param name="data"></param>
        public void SaveToFile(List<int> data)
        {
            // System.Text.UnicodeEncoding:   用于将字符串编码为 Unicode 字符和将 Unicode 字符编码为字节。
            StreamWriter sw = new StreamWriter(m_filepath, false, System.Text.Encoding.Unicode);
            // The writer above overwrites any existing file because append is false, and the
            // finally block closes it even if a write throws.
            try
            {
                for (int i = 0; i < data.Count; i++)
                {
                    sw.WriteLine(data[i].ToString());
                        
                }
                sw.Flush();
            }
            finally
            {
                //关闭streamwriter
                sw.Close();
            }
        }
        /// <summary>
        /// Read numbers from file
        /// </summary>
        public List<int> ReadFromFile()
        {
            // A missing file reads as an empty list rather than an error.
            if (!System.IO.File.Exists(m_filepath))
                return new List<int>();
            List<int> alBuffer = new List<int>();
            System.IO.StreamReader sr = System.IO.File.OpenText(m_filepath);
            string curReadString="";
            try
            {
                // Peek returns -1 at end of stream, so the loop runs until every line is consumed.
                while (sr.Peek()>=0)//peek方法获得流中的下一个字符。
                {
                    try
                    {
                        // Each line holds one whole number, as SaveToFile writes it; an empty or
                        // non-numeric line throws.
                        curReadString = sr.ReadLine();
                        alBuffer.Add(System.Convert.ToInt32(curReadString));
                    }
                    catch (Exception ex)
                    {
                        // The message carries the text of the line that failed to parse.
                        throw new Exception("读取数据出错:"+ex.Message+",正在读取的数据:"+curReadString);
                    }
                }
            }
            finally
            {
                sr.Close();
            }
            return alBuffer;
        }
		
		 public bool ReadFile(ref byte[] pReadByte)
        {
            // Set first so that on any failure the caller gets an empty array, not its old
            // contents.
            pReadByte = new byte[0];
            FileStream oF = null;
            try
            {
                oF = new FileStream(m_filepath, FileMode.Open, FileAccess.Read);
                BinaryReader oBReader = new BinaryReader(oF);
                oBReader.BaseStream.Seek(0, SeekOrigin.Begin);
                // A length beyond the Int32 range makes the conversion throw, which the catch
                // turns into false.
                pReadByte = oBReader.ReadBytes(Convert.ToInt32(oBReader.BaseStream.Length));
                return true;
            }
            catch
            {

                return false;
            }
            finally
            {
                if (oF != null)
                    oF.Close();
            }
        }
		 public bool writeFile(byte[] pReadByte)
        {
            FileStream oFs = null;
            try
            {
                // FileMode.Create truncates an existing file, and FileShare.None blocks other
                // opens while writing; a null array throws inside the try and yields false.
                oFs = new FileStream(m_filepath, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                oFs.Write(pReadByte, 0, pReadByte.Length);
                return true;
            }
            catch
            {
                return false;

            }
            finally
            {
                if (oFs != null)
                    oFs.Close();
            }
        }
    }
}
