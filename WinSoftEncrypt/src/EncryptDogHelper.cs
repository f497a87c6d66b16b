/*
 * Reads a value from an embedded resource and keeps it in Mtd.VendorCode, records the current UI
 * culture name in Mtd.Language, then builds a lookup table of message texts from an XML file. All
 * state lives in static Mtd members, so every EncryptDogHelper instance shares it. Construction
 * must run LoadMultiLanguageXml before LoadMultiLanguageMessageData, because the second reads the
 * document the first stores in Mtd.xmlDocMessage. The result is Mtd.dicMessage, which maps each
 * WordCode "Code" attribute to a dictionary from language code to text.
 */
using System.Collections.Generic;
using System.Xml; 

using System.Reflection;
using System.Windows.Forms;
using System.IO;

namespace WinSoftEncrypt
{
    /// <summary>
    /// <para>====================================================================</para>
    /// <para>加密狗辅助类（执行读取语言对照XML数据）</para>
    /// <para>====================================================================</para>
    /// </summary>
    public class EncryptDogHelper
    {

        #region 【EncryptDogHelper 加密狗辅助类 构造函数 】
        /// <summary>
        /// 功能描述：加载多语言 语言数据XML
        /// </summary> 
        public EncryptDogHelper()
        {
            #region 【获取授权写入的时候 VendorCode】

                // Only the first line of the resource is used. If the resource name is not found,
                // GetManifestResourceStream returns null and the StreamReader constructor throws.
                // An empty resource makes ReadLine return null.
                Assembly assembly = Assembly.GetExecutingAssembly();
                Stream stream = assembly.GetManifestResourceStream("WinSoftEncrypt.JHALJ.hvc");
                StreamReader reader = new StreamReader(stream);
                string VendorCode = reader.ReadLine();
                reader.Close();
                stream.Close();
            #endregion

            //写入加密狗
            Mtd.VendorCode = VendorCode;

            //获取平台当前语言环境
            Mtd.Language = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;

            //加载提示信息文件
            LoadMultiLanguageXml();
            //加载多语言数据
            LoadMultiLanguageMessageData();
        }
        #endregion


        #region 【LoadMultiLanguageXml 加载多语言 语言数据XML 静态方法】
        /// <summary>
        /// 功能描述：加载多语言 语言数据XML
        /// </summary> 
        private static void LoadMultiLanguageXml()
        {
            try
            {
                // The XML is parsed only once per process. Later constructions reuse the cached
                // document, although the dictionary is still rebuilt.
                if (Mtd.xmlDocMessage == null)
                {
                    Mtd.xmlDocMessage = new XmlDocument();

                    //判断文件是否存在,不存在的抄被文件 
                    CreateXmlFile(Mtd.filePathMessage);
                    // If the file is still absent after CreateXmlFile, Mtd.xmlDocMessage stays an
                    // empty XmlDocument.
                    if (File.Exists(Mtd.filePathMessage))
                    {
                        Mtd.xmlDocMessage.Load(Mtd.filePathMessage);
                    }
                }

            }
            catch
            {
                // A bare throw rethrows the exception and keeps its original stack trace.
                throw;
            }
        }

        #endregion

        #region 【CreateXmlFile 创建XML文件 静态方法】
        /// <summary>
        /// 功能描述：创建XML文件
        /// </summary>
        //无返回值 
        private static void CreateXmlFile(string pFilePath)
        {
            try
            {
                // An existing file is never overwritten. Only a missing file gets the skeleton.
                if (!File.Exists(pFilePath))
                {
                    //创建路径 
                    string directoryPath = Path.GetDirectoryName(pFilePath);
                    if (!Directory.Exists(directoryPath))
                    {
                        Directory.CreateDirectory(directoryPath);
                    }

                    //创建文件 
                    if (Directory.Exists(directoryPath))
                    {
                        // The skeleton is a declaration and an empty Root element. Loading it
                        // gives no WordCode entries, so the message dictionary ends up empty.
                        XmlDocument xmlDoc = new XmlDocument();
                        //设置文档声明（被替换的节点Node,XmlDeclaration表示文档声明类型为xml,version表示版本为1.0,encoding表示编码方式,standalone表示文件依赖情况） 
                        XmlNode header = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", "");
                        // The declaration is appended before the root so that it is the document's
                        // first node.
                        xmlDoc.AppendChild(header);

                        //设置文档根节点根据需要自行添加父节点及子节点 
                        XmlNode rootNode = xmlDoc.CreateElement("Root");
                        xmlDoc.AppendChild(rootNode);


                        //保存创建好的XML文档 
                        xmlDoc.Save(pFilePath);
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 【LoadMultiLanguageMessageData 加载多语言提示信息 静态方法】
        /// <summary>
        /// 功能描述：加载多语言提示信息
        /// </summary> 
        private static void LoadMultiLanguageMessageData()
        {
            try
            {
                // The dictionary is replaced on every construction and refilled from the cached
                // document.
                Mtd.dicMessage = new Dictionary<string, Dictionary<string, string>>();
                if (Mtd.xmlDocMessage != null)
                {
                    var dicMessage = Mtd.dicMessage;
                    string WordCode = "", LanguageCode = "", LanguageText = "";
                    // GetElementsByTagName matches WordCode elements at any depth under the root,
                    // not only direct children. For example, given <WordCode Code="E1"><T
                    // LanguageCode="en-US" LanguageText="Missing"/></WordCode>,
                    // dicMessage["E1"]["en-US"] becomes "Missing".
                    var nodeList = Mtd.xmlDocMessage.DocumentElement.GetElementsByTagName("WordCode");
                    foreach (XmlNode node in nodeList)
                    {
                        XmlElement xmlel = node as XmlElement;
                        if (xmlel != null)
                        {
                            // GetAttribute returns an empty string when the attribute is missing,
                            // so a WordCode without Code is skipped.
                            WordCode = xmlel.GetAttribute("Code");
                            if (!string.IsNullOrWhiteSpace(WordCode))
                            {
                                var dicLanguage = new Dictionary<string, string>();
                                // The child element's tag name is not checked. Any element child
                                // that has a LanguageCode counts, and text or comment nodes are
                                // filtered out by the cast.
                                var nodeList2 = xmlel.ChildNodes;
                                foreach (XmlNode node2 in nodeList2)
                                {
                                    XmlElement xmlel2 = node2 as XmlElement;
                                    if (xmlel2 != null)
                                    {
                                        LanguageCode = xmlel2.GetAttribute("LanguageCode");
                                        LanguageText = xmlel2.GetAttribute("LanguageText");
                                        if (!string.IsNullOrWhiteSpace(LanguageCode))
                                        {
                                            // Keys use the default case-sensitive comparer. A
                                            // repeated LanguageCode under one WordCode makes Add
                                            // throw ArgumentException.
                                            dicLanguage.Add(LanguageCode, LanguageText);
                                        }
                                    }
                                }
                                // A WordCode with no usable children is still added with an empty
                                // inner dictionary. A repeated Code throws ArgumentException.
                                dicMessage.Add(WordCode, dicLanguage);
                            }

                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

    }

}
