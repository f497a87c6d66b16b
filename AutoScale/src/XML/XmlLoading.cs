/*
 * Reads XML configuration files in the background and offers private helpers that turn a DataTable
 * into an XML string and an XML string back into a DataSet. The constructor starts a
 * BackgroundWorker and returns at once, so xd may not be loaded yet when the caller continues. The
 * worker disposes itself in its completion handler.
 */
using System;
using System.Text;
using System.Xml;
using System.Data;
using System.IO;
using System.ComponentModel;
using System.Windows;

namespace AutoScale.XML
{
    public class XmlLoading
    {
        /// <summary>
        /// Each Load in the constructor replaces the whole document, so after a full run it holds
        /// only the last file, WordBank.xml.
        /// </summary>
        private XmlDocument xd = new XmlDocument();

        public XmlLoading()
        {
            try
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(delegate(object send, DoWorkEventArgs args)
                {
                    try
                    {
                        // Paths are relative to the current working directory. If one file fails,
                        // the later ones are skipped and the error text is shown in a message box
                        // from the worker thread.
                        xd.Load("XML\\MachineParameter.xml");
                        xd.Load("XML\\ProcessConfig.xml");
                        xd.Load("XML\\IOConfig.xml");
                        xd.Load("XML\\WordBank.xml");
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                });

                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object send, RunWorkerCompletedEventArgs args)
                {
                    bw.Dispose();
                });

                bw.RunWorkerAsync();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 将DataTable转换成XML流
        /// </summary>
        /// <param name="xmlDS"></param>
        /// <returns></returns>
        private string ConvertDataTableToXML(DataTable xmlDS)
        {
            XmlTextWriter xmlWriter = null;
            MemoryStream stream = null;

            try
            {
                //创建内存流，并将表格转换成XML
                stream = new MemoryStream();
                // Closing an XmlTextWriter also closes its underlying stream, so the finally block
                // releases both.
                xmlWriter = new XmlTextWriter(stream, Encoding.Default);
                xmlDS.WriteXml(xmlWriter);

                //Byte[]转换成字符串
                Int32 count = (Int32)stream.Length;

                // The bytes are read back from the start of the stream, decoded as UTF-8 and
                // trimmed of surrounding whitespace; any exception makes the method return an
                // empty string instead.
                Byte[] arr = new Byte[count];
                stream.Seek(0, SeekOrigin.Begin);

                stream.Read(arr, 0, count);

                UTF8Encoding utf = new UTF8Encoding();

                return utf.GetString(arr).Trim();

            }
            catch
            {
                return string.Empty;
            }
            finally
            {
                if (xmlWriter != null) xmlWriter.Close();
            }
        }

        private DataSet ConvertXMLToDataSet(string xmlData)
        {
            StringReader stream = null;
            XmlTextReader reader = null;

            try
            {
                DataSet xmlDS = new DataSet();
                stream = new StringReader(xmlData);
                reader = new XmlTextReader(stream);
                // A null resolver stops the reader from fetching external DTDs or entities
                // referenced by the input.
                reader.XmlResolver = null;
                xmlDS.ReadXml(reader);
                return xmlDS;
            }
            catch (Exception ex)
            {
                // On a parse failure the message is kept only in a local and the caller gets null,
                // so callers must check for null.
                string strTest = ex.Message;
                return null;
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

    }
}
