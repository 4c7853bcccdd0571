/*
 * Maps several XML response documents onto plain classes that XmlSerializer fills, one namespace
 * per kind of response: storage usage, a message list, a version record, one file's details, an
 * upload folder result, and the folder and file entries of a list. Five namespaces declare a Root
 * class. Each Root has a static Load that parses a whole XML string with DTD processing prohibited
 * and no resolver, and returns the filled Root, or logs the exception and returns null. Container
 * classes pair a count attribute with a list of repeated children, and the count is never checked
 * against the list. Scalar values stay as text, Clear resets them to empty strings, and Dispose
 * only resets values, so an object is still usable after disposal.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

using Bratadex;

using VELRINIX;
using VELRINIX.Xml.FileList;


namespace VELRINIX.Xml.Usage
{
    //USAGE XMLƑ݊NX
    [XmlRoot("response")]
    public class Root : IDisposable
    {
        #region XMLs

        //tOXMLl
        public static Root Load(
            string  strXml
        )
        {
            // Stays null unless deserialization completes. The catch returns null itself, so
            // callers get null for every failure and must check for it before reading properties.
            Root oXmlData = null;
            try
            {
                // A null strXml makes the StringReader constructor throw ArgumentNullException,
                // which lands in the catch below, so Load(null) logs an error and returns null
                // instead of throwing.
                StringReader oSR            = new StringReader(strXml);
                XmlReaderSettings oSettings = new XmlReaderSettings();
                // With DTD processing prohibited, any input that carries a DOCTYPE declaration
                // makes the reader throw an XmlException during Deserialize. That is caught below,
                // so such a document yields null rather than a Root.
                oSettings.DtdProcessing     = DtdProcessing.Prohibit;
                // A null resolver means the reader resolves nothing by URI, so no external entity
                // or schema is fetched while parsing.
                oSettings.XmlResolver       = null;
                // typeof(Root) binds to VELRINIX.Xml.Usage.Root, the class this method belongs to.
                // Each other namespace here declares its own Root, and each Load builds a
                // serializer for its own one. Because of the XmlRoot attribute, this serializer
                // expects a root element named response.
                XmlSerializer oXmlSerializer= new XmlSerializer(typeof(Root));

                // Deserialize builds a Root through the public parameterless constructor, so every
                // field starts as an empty string, and then sets each property whose element is
                // present. Absent elements keep the empty string, and elements with no matching
                // property are skipped without error. A wrong root name or malformed XML throws
                // and goes to the catch.
                oXmlData = oXmlSerializer.Deserialize(XmlReader.Create(oSR, oSettings)) as Root;
            }
            catch( Exception oError )
            {
                // Writes the exception to the shared error log, with a fixed method label and a
                // parse-error message taken from the error code table. Every Load in this file
                // logs the same way; only the label differs.
                Bratadex.Utils.BaseLog.WriteErrorLogWithException(
                    "c:\\users\\devuser\\repos\\wfbs.pctool.win\\src\\velrinix\\syvario\\Utils/XmlData.h",
                    "VELRINIX::Xml::Usage::Root::Load",
                    157,
                    Bratadex.Utils.BaseError.GetErrorMessage(Bratadex.Utils.BaseError.ErrorCode.Flets_XmlParse),
                    oError
                );

                // Debug.WriteLine is compiled only in builds that define DEBUG, so release builds
                // keep only the log entry above.
                Debug.WriteLine( oError );
                return null;
            }

            return oXmlData;
        }

        //RXgN^
        public Root()
        {
            // Calling Clear here gives every string field an empty value instead of null, so a
            // response missing some elements still returns empty strings from those properties.
            Clear();
        }
        #endregion


        #region variable declaration

        /// <summary>
        /// All usage values, including capacities, rates and the threshold, are held as the raw
        /// element text. Nothing in this class parses them to numbers, so callers must convert them
        /// and handle text that is not numeric.
        /// </summary>
        private string m_strPlanName;                       //v
        private string m_strPlanChangeUrl;                  //v`URL
        private string m_strCapacity;                       //
        private string m_strUsedCapacity;                   //g
        private string m_strFreeSpace;                      //tX[Xy[X
        private string m_strUsedRate;                       //g
        private string m_strThreshold;                      //èl
        private string m_strMyUsedCapacity;                 //ViÕĘgpęŠé
        private string m_strMyUsedRate;                     //ViÕĘgp
        private string m_strOtherUsedCapacity;              //Vimji¸gpęŠé
        private string m_strOtherUsedRate;                  //Vimji¸g

        #endregion

        #region propaty

        //v
        [XmlElement("plan_name")]
        public string PlanName
        {
            get { return m_strPlanName; }
            set { m_strPlanName = value; }
        }

        //v`URL
        [XmlElement("plan_change_url")]
        public string PlanChangeUrl
        {
            get { return m_strPlanChangeUrl; }
            set { m_strPlanChangeUrl = value; }
        }

        //
        [XmlElement("capacity")]
        public string Capacity
        {
            get { return m_strCapacity; }
            set { m_strCapacity = value; }
        }

        //g
        [XmlElement("used_capacity")]
        public string UsedCapacity
        {
            get { return m_strUsedCapacity; }
            set { m_strUsedCapacity = value; }
        }

        //tX[Xy[X
        [XmlElement("free_space")]
        public string FreeSpace
        {
            get { return m_strFreeSpace; }
            set { m_strFreeSpace = value; }
        }

        //g
        [XmlElement("used_rate")]
        public string UsedRate
        {
            get { return m_strUsedRate; }
            set { m_strUsedRate = value; }
        }

        //Xæl
        [XmlElement("threshold")]
        public string Threshold
        {
            get { return m_strThreshold; }
            set { m_strThreshold = value; }
        }

        //ViÕĘgpęŠé
        [XmlElement("my_used_capacity")]
        public string MyUsedCapacity
        {
            get { return m_strMyUsedCapacity; }
            set { m_strMyUsedCapacity = value; }
        }

        //ViÕĘgp
        [XmlElement("my_used_rate")]
        public string MyUsedRate
        {
            get { return m_strMyUsedRate; }
            set { m_strMyUsedRate = value; }
        }

        //Vimji¸gpęŠé
        [XmlElement("other_used_capacity")]
        public string OtherUsedCapacity
        {
            get { return m_strOtherUsedCapacity; }
            set { m_strOtherUsedCapacity = value; }
        }

        //Vimji¸g
        [XmlElement("other_used_rate")]
        public string OtherUsedRate
        {
            get { return m_strOtherUsedRate; }
            set { m_strOtherUsedRate = value; }
        }

        #endregion

        #region member function

        //Ń·éŐź
        public void Clear()
        {
            // Resets all eleven fields to empty strings. The constructor and Dispose both rely on
            // this, so a field added to the class must also be reset here or it will keep its old
            // value after Clear.
            m_strPlanName           = string.Empty;
            m_strPlanChangeUrl      = string.Empty;
            m_strCapacity           = string.Empty;
            m_strUsedCapacity       = string.Empty;
            m_strFreeSpace          = string.Empty;
            m_strUsedRate           = string.Empty;
            m_strThreshold          = string.Empty;
            m_strMyUsedCapacity     = string.Empty;
            m_strMyUsedRate         = string.Empty;
            m_strOtherUsedCapacity  = string.Empty;
            m_strOtherUsedRate      = string.Empty;
        }

        /// <summary>
        /// The class owns no unmanaged handles, so disposing only clears the values. It declares no
        /// finalizer, so the false branch never does anything here. A subclass may override this to
        /// add its own cleanup and should call this base version.
        /// </summary>
        protected virtual void Dispose(
            bool bDisposing
        )
        {
            if( bDisposing )
            {
                Clear();
            }
        }

        /// <summary>
        /// There is no disposed flag. Calling Dispose again just clears again, and the object can
        /// still be filled and read afterwards.
        /// </summary>
        public void Dispose()
        {
            this.Dispose( true );
            GC.SuppressFinalize( this );
        }
        #endregion
    }
}

namespace VELRINIX.Xml.Message
{
    //messages·éNXĚč`
    public class Message : IDisposable
    {
        #region variable declaration

        /// <summary>
        /// Every message field is kept as the element's text, including the image size and the
        /// start and end date-times. None is parsed to a number or date here.
        /// </summary>
        private string      m_strMessageId;
        private string      m_strTitle;
        private string      m_strContents;
        private string      m_strImage;
        private string      m_strUrl;
        private string      m_strImageWidth;
        private string      m_strImageHeight;
        private string      m_strNext;
        private string      m_strStartDateTime;
        private string      m_strEndDateTime;
        private string      m_strArea;

        #endregion


        #region construction/destruction

        //RXgN^
        public Message()
        {
            // Starts every field as an empty string, so elements missing from a message entry read
            // as empty rather than null.
            this.Clear();
        }

        #endregion


        #region member function

        //Ń·éŐź
        public void Clear()
        {
            // Eleven fields, each mapped to one element below. Keep this list in step with the
            // properties.
            m_strMessageId      = string.Empty;
            m_strTitle          = string.Empty;
            m_strContents       = string.Empty;
            m_strImage          = string.Empty;
            m_strUrl            = string.Empty;
            m_strImageWidth     = string.Empty;
            m_strImageHeight    = string.Empty;
            m_strNext           = string.Empty;
            m_strStartDateTime  = string.Empty;
            m_strEndDateTime    = string.Empty;
            m_strArea           = string.Empty;
        }

        /// <summary>
        /// Only clears values. There is nothing to release, and no finalizer exists to call this
        /// with false.
        /// </summary>
        protected virtual void Dispose(
            bool bDisposing
        )
        {
            if( bDisposing )
            {
                //č§ÅÍCX^XÉŹ˝ÉÄCĘÉ_isposeÉç­QĆľÄČ 
                //temነŽ_isposeł_éCĘĚżûÉÍT_isposeössÄ­ê

                this.Clear();
            }
        }

        public void Dispose()
        {
            this.Dispose( true );
            GC.SuppressFinalize( this );
        }
        #endregion


        #region propaty

        /// <summary>
        /// Element names are matched exactly, including case, so message_id in the XML fills this
        /// property. Renaming the C# property changes nothing in parsing, but changing this string
        /// changes which element is read.
        /// </summary>
        [XmlElement( "message_id" )]
        public string MessageId
        {
            get { return m_strMessageId; }
            set { m_strMessageId = value; }
        }

        [XmlElement( "title" )]
        public string Title
        {
            get { return m_strTitle; }
            set { m_strTitle = value; }
        }

        [XmlElement( "contents" )]
        public string Contents
        {
            get { return m_strContents; }
            set { m_strContents = value; }
        }

        [XmlElement( "image" )]
        public string Image
        {
            get { return m_strImage; }
            set { m_strImage = value; }
        }

        [XmlElement( "url" )]
        public string Url
        {
            get { return m_strUrl; }
            set { m_strUrl = value; }
        }

        [XmlElement( "image_width" )]
        public string ImageWidth
        {
            get { return m_strImageWidth; }
            set { m_strImageWidth = value; }
        }

        [XmlElement( "image_height" )]
        public string ImageHeight
        {
            get { return m_strImageHeight; }
            set { m_strImageHeight = value; }
        }

        [XmlElement( "next" )]
        public string Next
        {
            get { return m_strNext; }
            set { m_strNext = value; }
        }

        [XmlElement( "start_date_time" )]
        public string StartDateTime
        {
            get { return m_strStartDateTime; }
            set { m_strStartDateTime = value; }
        }

        [XmlElement( "end_date_time" )]
        public string EndDateTime
        {
            get { return m_strEndDateTime; }
            set { m_strEndDateTime = value; }
        }

        [XmlElement( "area" )]
        public string Area
        {
            get { return m_strArea; }
            set { m_strArea = value; }
        }

        #endregion
    }

    /// <summary>
    /// Holds the messages element: its count attribute and the repeated message children directly
    /// beneath it.
    /// </summary>
    public class Messages : IDisposable
    {
        #region variable declaration

        /// <summary>
        /// Read from the count attribute as the response gives it. A value that is not a number
        /// makes Deserialize throw, so Load returns null for the whole document: count="ten" fails,
        /// while count="10" gives 10.
        /// </summary>
        private decimal             m_nCount;
        /// <summary>
        /// Starts null, because neither the constructor nor Clear creates a list. It is filled only
        /// by the deserializer or by a caller through MessageList.
        /// </summary>
        private List<Message>   m_lstMessage;

        #endregion


        #region construction/destruction

        //RXgN^
        public Messages()
        {
            this.Clear();
        }

        #endregion


        #region member function

        //Ń·éŐź
        public void Clear()
        {
            // Count and the list are reset together, but nothing here ties them: Count is never
            // compared with, or updated from, the number of list entries.
            m_nCount = 0;
            // The null check covers a list that was never assigned. Clear then leaves it null
            // rather than creating an empty one.
            if( null != m_lstMessage )
            {
                m_lstMessage.Clear();
            }
        }

        protected virtual void Dispose(
            bool bDisposing
        )
        {
            if( bDisposing )
            {
                //č§ÅÍCX^XÉŹ˝ÉÄCĘÉ_isposeÉç­QĆľÄČ 
                //temነŽ_isposeł_éCĘĚżûÉÍT_isposeössÄ­ê

                this.Clear();
            }
        }

        public void Dispose()
        {
            this.Dispose( true );
            GC.SuppressFinalize( this );
        }
        #endregion


        #region propaty

        /// <summary>
        /// Bound to an attribute, not an element, so it reads count from the messages tag itself.
        /// </summary>
        [XmlAttribute( "count" )]
        public decimal Count
        {
            get { return m_nCount; }
            set { m_nCount = value; }
        }

        /// <summary>
        /// XmlElement on a list maps each repeated message element straight into it, with no
        /// wrapping element. Three message children become three entries, in document order.
        /// </summary>
        [XmlElement( "message" )]
        public List<Message> MessageList
        {
            get { return m_lstMessage; }
            set { m_lstMessage = value; }
        }

        #endregion
    }

    /// <summary>
    /// This root element is also named response, so a message document passed to the usage
    /// Root.Load does not fail. Its root matches, its unknown elements are skipped, and it returns
    /// a Root whose fields are all empty.
    /// </summary>
    [XmlRoot( "response" )]
    public class Root : IDisposable
    {
        #region XMLs

        //tOXMLl
        public static Root Load(
            string  strXml
        )
        {
            Root oXmlData = null;
            try
            {
                StringReader        oSR             = new StringReader( strXml );
                XmlReaderSettings   oSettings       = new XmlReaderSettings();
                oSettings.DtdProcessing             = DtdProcessing.Prohibit;
                oSettings.XmlResolver               = null;
                // typeof(Root) binds to VELRINIX.Xml.Message.Root, because name lookup starts in
                // the enclosing namespace.
                XmlSerializer       oXmlSerializer  = new XmlSerializer( typeof(Root) );

                // On success, Messages holds the parsed messages element. If the response has no
                // messages element, Messages stays null, because the constructor does not create
                // one.
                oXmlData = oXmlSerializer.Deserialize(XmlReader.Create(oSR, oSettings)) as Root;
            }
            catch( Exception oError )
            {
                // Logs the same way as the other Load methods, with a label naming this class so
                // the log shows which response failed.
                Bratadex.Utils.BaseLog.WriteErrorLogWithException(
                    "c:\\users\\devuser\\repos\\wfbs.pctool.win\\src\\velrinix\\syvario\\Utils/XmlData.h",
                    "VELRINIX::Xml::Message::Root::Load",
                    464,
                    Bratadex.Utils.BaseError.GetErrorMessage(Bratadex.Utils.BaseError.ErrorCode.Flets_XmlParse),
                    oError
                );

                Debug.WriteLine( oError );
                return null;
            }

            return oXmlData;
        }
        #endregion


        #region variable declaration

        /// <summary>
        /// Null after construction. It is set only when a messages element is read or a caller
        /// assigns one, so code reading Root.Messages must check it for null.
        /// </summary>
        private Messages    m_Messages;     //messages

        #endregion


        #region construction/destruction

        //RXgN^
        public Root()
        {
            // m_Messages is still null when the constructor runs, so this branch does not execute
            // and a new Root has no Messages object.
            if( null != m_Messages )
            {
                m_Messages.Clear();
            }
        }


        #endregion


        #region propaty

        [XmlElement("messages")]
        public Messages Messages
        {
            get { return m_Messages; }
            set { m_Messages = value; }
        }

        #endregion


        #region member function

        //Ń·éŐź
        public void Clear()
        {
            // Empties the nested Messages but keeps that object. When there is none, nothing
            // happens.
            if( null != m_Messages )
            {
                m_Messages.Clear();
            }
        }

        /// <summary>
        /// Same effect as Clear: the nested Messages is emptied in place, not disposed and not set
        /// to null.
        /// </summary>
        protected virtual void Dispose(
            bool bDisposing
        )
        {
            if( bDisposing )
            {
                //č§ÅÍCX^XÉŹ˝ÉÄCĘÉ_isposeÉç­QĆľÄČ 
                //temነŽ_isposeł_éCĘĚżûÉÍT_isposeössÄ­ê

                if( null != m_Messages )
                    m_Messages.Clear();
            }
        }

        public void Dispose()
        {
            this.Dispose( true );
            GC.SuppressFinalize( this );
        }
        #endregion
    }
}


namespace VELRINIX.Xml.Version
{
    /// <summary>
    /// This response's root element is pc_version, not response. A document with a response root
    /// therefore fails here and Load returns null, and a pc_version document fails in each of the
    /// other Load methods.
    /// </summary>
    [XmlRoot( "pc_version" )]
    public class Root : IDisposable
    {
        #region XMLs

        //tOXMLl
        public static Root Load(
            string  strXml
        )
        {
            Root    oXmlData = null;
            try
            {
                StringReader        oSR             = new StringReader(strXml);
                XmlReaderSettings   oSettings       = new XmlReaderSettings();
                oSettings.DtdProcessing             = DtdProcessing.Prohibit;
                oSettings.XmlResolver               = null;
                // Builds a serializer for VELRINIX.Xml.Version.Root, which requires the pc_version
                // root element.
                XmlSerializer       oXmlSerializer  = new XmlSerializer(typeof(Root));

                // Elements missing from the version document keep the empty strings set by the
                // constructor.
                oXmlData = oXmlSerializer.Deserialize(XmlReader.Create(oSR, oSettings)) as Root;
            }
            catch( Exception oError )
            {
                Bratadex.Utils.BaseLog.WriteErrorLogWithException(
                    "c:\\users\\devuser\\repos\\wfbs.pctool.win\\src\\velrinix\\syvario\\Utils/XmlData.h",
                    "VELRINIX::Xml::Version::Root::Load",
                    538,
                    Bratadex.Utils.BaseError.GetErrorMessage(Bratadex.Utils.BaseError.ErrorCode.Flets_XmlParse),
                    oError
                );

                Debug.WriteLine( oError );
                return null;
            }

            return oXmlData;
        }
        #endregion


        #region variable declaration

        /// <summary>
        /// The version and download settings stay as text. The port in particular is not parsed to
        /// a number here, so a caller must convert it and handle text that is not numeric.
        /// </summary>
        private string m_strVersion;                        //o[Wîńćm
        private string m_strDownloadUrl;                    //_E[URL
        private string m_strDownloadPort;                   //_E[|[g

        #endregion


        #region construction/destruction

        //RXgN^
        public Root()
        {
            // Clear gives all three fields empty strings before any element is read.
            this.Clear();
        }


        #endregion


        #region member function

        //Ń·éŐź
        public void Clear()
        {
            m_strVersion        = string.Empty;
            m_strDownloadUrl    = string.Empty;
            m_strDownloadPort   = string.Empty;
        }

        protected virtual void Dispose( bool bDisposing )
        {
            if( bDisposing )
            {
                //č§ÅÍCX^XÉŹ˝ÉÄCĘÉ_isposeÉç­QĆľÄČ 
                //temነŽ_isposeł_éCĘĚżûÉÍT_isposeössÄ­ê

                this.Clear();
            }
        }

        public void Dispose()
        {
            this.Dispose( true );
            GC.SuppressFinalize( this );
        }
        #endregion


        #region propaty

        //o[Wîńćm
        [XmlElement( "version" )]
        public string Version
        {
            get { return m_strVersion; }
            set { m_strVersion = value; }
        }

        //_E[URL
        [XmlElement( "download_url" )]
        public string DownloadUrl
        {
            get { return m_strDownloadUrl; }
            set { m_strDownloadUrl = value; }
        }

        //_E[|[g
        [XmlElement( "download_port" )]
        public string DownloadPort
        {
            get { return m_strDownloadPort; }
            set { m_strDownloadPort = value; }
        }

        #endregion
    }
}

namespace VELRINIX.Xml.FileDetail
{
    /// <summary>
    /// One tag entry. Its only value is the tag_name child element.
    /// </summary>
    public class Tag : IDisposable
    {
        #region variable declaration

        private string  m_strTagName;       //^O

        #endregion


        #region construction/destruction

        //RXgN^
        public Tag()
        {
            // Sets the field directly, which has the same effect as calling Clear.
            m_strTagName = string.Empty;
        }

        #endregion


        #region member function

        //Ń·éŐź
        public void Clear()
        {
            m_strTagName = string.Empty;
        }

        protected virtual void Dispose(
            bool bDisposing
        )
        {
            if( bDisposing )
            {
                //č§ÅÍCX^XÉŹ˝ÉÄCĘÉ_isposeÉç­QĆľÄČ 
                //temነŽ_isposeł_éCĘĚżûÉÍT_isposeössÄ­ê

                m_strTagName = string.Empty;
            }
        }

        public void Dispose()
        {
            this.Dispose( true );
            GC.SuppressFinalize( this );
        }
        #endregion


        #region propaty

        /// <summary>
        /// A tag element without a tag_name child leaves TagName as the empty string from the
        /// constructor.
        /// </summary>
        [XmlElement( "tag_name" )]
        public string TagName
        {
            get { return m_strTagName; }
            set { m_strTagName = value; }
        }

        #endregion
    }

    /// <summary>
    /// The tags element: a count attribute plus the tag children beneath it, each read into a Tag
    /// in document order.
    /// </summary>
    public class Tags : IDisposable
    {
        #region variable declaration

        /// <summary>
        /// Taken from the count attribute as written. It is neither derived from nor checked
        /// against the number of tag entries.
        /// </summary>
        private decimal         m_nCount;       //tĚŒ
        /// <summary>
        /// Null until the deserializer or a caller assigns it. Clear empties an existing list and
        /// leaves a null one null.
        /// </summary>
        private List< Tag >  m_lstTag;       //^O"tag"Ěż

        #endregion


        #region construction/destruction

        //RXgN^
        public Tags()
        {
            this.Clear();
        }

        #endregion


        #region member function

        //Ń·éŐź
        public void Clear()
        {
            // Resets only the count and the list's contents. The Tag objects removed from the list
            // are not cleared or disposed.
            m_nCount = 0;

            if( null != m_lstTag )
            {
                m_lstTag.Clear();
            }
        }

        protected virtual void Dispose(
            bool bDisposing
        )
        {
            if( bDisposing )
            {
                //č§ÅÍCX^XÉŹ˝ÉÄCĘÉ_isposeÉç­QĆľÄČ 
                //temነŽ_isposeł_éCĘĚżûÉÍT_isposeössÄ­ê

                this.Clear();
            }
        }

        public void Dispose()
        {
            this.Dispose( true );
            GC.SuppressFinalize( this );
        }
        #endregion


        #region propaty

        [XmlAttribute( "count" )]
        public decimal Count
        {
            get { return m_nCount; }
            set { m_nCount = value; }
        }

        /// <summary>
        /// Each tag child becomes one Tag, with no wrapping element between tags and the tag
        /// entries.
        /// </summary>
        [XmlElement( "tag" )]
        public List< Tag > TagList
        {
            get { return m_lstTag; }
            set { m_lstTag = value; }
        }

        #endregion
    }

    /// <summary>
    /// Full details of one file for the file detail response. Unlike FileList.File, it also carries
    /// folder_flg and nested tags, and it has no upload date-time.
    /// </summary>
    public class File : IDisposable
    {
        #region variable declaration

        private string  m_strFileId;            //tID
        private string  m_strFilePath;          //t@C
        /// <summary>
        /// The file type, folder flag, size and times are all text from the response. No field here
        /// is parsed or validated.
        /// </summary>
        private string  m_strFileType;          //t@CīÉïăĚČŽp^messages.file_type.noŽQĆ
        private string  m_strParentFileType;    //eŽŞt@CĚíŞćŠé
        private string  m_strStorageSubFolder;  //Ushare/{Kf[^Óź}/file
        private string  m_strFolderFlg;         //t@C_tO[on[o[ł”ã
        private string  m_strFileName;          //t@Cź
        private string  m_strSaveTime;          //Ošt@Cď(Y´Ť)
        private string  m_strModifiedTime;      //¨sÓźÔ(Y´Ť)
        private string  m_strFileSize;          //BtELŤÚőt@CłĚœB
        private string  m_strExtension;         //t@CĚgŤ
        private string  m_strThumbUrl;          //gh~[_C^t@CĚĐłÝňpldommendThumbnail
        private string  m_strPreviewUrl;        //é±Ćlŕpá _E[hp³űť[UgpğćžłŹÉgp·é[U_E[ldommendPreview
        private string  m_strShareStatus;       //DB
        /// <summary>
        /// Starts null and Clear does not create it, so a file element with no tags child leaves
        /// Tags null.
        /// </summary>
        private Tags    m_Tags;                 //^O

        #endregion


        #region construction/destruction

        //RXgN^
        public File()
        {
            this.Clear();
        }

        #endregion


        #region member function

        //Ń·éŐź
        public void Clear()
        {
            m_strFileId             = string.Empty;
            m_strFilePath           = string.Empty;
            m_strFileType           = string.Empty;
            m_strParentFileType     = string.Empty;
            m_strStorageSubFolder   = string.Empty;
            m_strFolderFlg          = string.Empty;
            m_strFileName           = string.Empty;
            m_strSaveTime           = string.Empty;
            m_strModifiedTime       = string.Empty;
            m_strFileSize           = string.Empty;
            m_strExtension          = string.Empty;
            m_strThumbUrl           = string.Empty;
            m_strPreviewUrl         = string.Empty;
            m_strShareStatus        = string.Empty;
            // Keeps the Tags object and only empties it, so after Clear a file that was read
            // before still has a Tags instance with Count 0 and no entries.
            if( null != m_Tags )
            {
                m_Tags.Clear();
            }
        }

        protected virtual void Dispose(
            bool bDisposing
        )
        {
            if( bDisposing )
            {
                //č§ÅÍCX^XÉŹ˝ÉÄCĘÉ_isposeÉç­QĆľÄČ 
                //temነŽ_isposeł_éCĘĚżûÉÍT_isposeössÄ­ê

                this.Clear();
            }
        }

        public void Dispose()
        {
            this.Dispose( true );
            GC.SuppressFinalize( this );
        }
        #endregion


        #region propaty

        /// <summary>
        /// Each XmlElement name must match the response exactly. The property needs both get and
        /// set, or the serializer will not fill it.
        /// </summary>
        [XmlElement( "file_id" )]
        public string FileId
        {
            get { return m_strFileId; }
            set { m_strFileId = value; }
        }

        [XmlElement( "file_path" )]
        public string FilePath
        {
            get { return m_strFilePath; }
            set { m_strFilePath = value; }
        }

        [XmlElement( "file_type" )]
        public string FileType
        {
            get { return m_strFileType; }
            set { m_strFileType = value; }
        }

        [XmlElement( "parent_file_type" )]
        public string ParentFileType
        {
            get { return m_strParentFileType; }
            set { m_strParentFileType = value; }
        }

        [XmlElement( "storage_sub_folder" )]
        public string StorageSubFolder
        {
            get { return m_strStorageSubFolder; }
            set { m_strStorageSubFolder = value; }
        }

        [XmlElement( "folder_flg" )]
        public string FolderFlg
        {
            get { return m_strFolderFlg; }
            set { m_strFolderFlg = value; }
        }

        [XmlElement( "file_name" )]
        public string FileName
        {
            get { return m_strFileName; }
            set { m_strFileName = value; }
        }

        [XmlElement( "save_time" )]
        public string SaveTime
        {
            get { return m_strSaveTime; }
            set { m_strSaveTime = value; }
        }

        [XmlElement( "modified_time" )]
        public string ModifiedTime
        {
            get { return m_strModifiedTime; }
            set { m_strModifiedTime = value; }
        }

        [XmlElement( "file_size" )]
        public string FileSize
        {
            get { return m_strFileSize; }
            set { m_strFileSize = value; }
        }

        [XmlElement( "extension" )]
        public string Extension
        {
            get { return m_strExtension; }
            set { m_strExtension = value; }
        }

        [XmlElement( "thumb_url" )]
        public string ThumbUrl
        {
            get { return m_strThumbUrl; }
            set { m_strThumbUrl = value; }
        }

        [XmlElement( "preview_url" )]
        public string PreviewUrl
        {
            get { return m_strPreviewUrl; }
            set { m_strPreviewUrl = value; }
        }

        [XmlElement( "share_status" )]
        public string ShareStatus
        {
            get { return m_strShareStatus; }
            set { m_strShareStatus = value; }
        }

        /// <summary>
        /// Maps the nested tags element to a Tags object, whose own attribute and list mappings
        /// read the count and the tag children.
        /// </summary>
        [XmlElement( "tags" )]
        public Tags Tags
        {
            get { return m_Tags; }
            set { m_Tags = value; }
        }

        #endregion
    }

    /// <summary>
    /// Root of the file detail response, wrapping a single file element.
    /// </summary>
    [XmlRoot( "response" )]
    public class Root : IDisposable
    {
        #region XMLs

        //tOXMLl
        public static Root Load(
            string  strXml
        )
        {
            Root oXmlData = null;
            try
            {
                StringReader oSR = new StringReader( strXml );
                XmlReaderSettings oSettings = new XmlReaderSettings();
                oSettings.DtdProcessing = DtdProcessing.Prohibit;
                oSettings.XmlResolver = null;
                // typeof(Root) binds to VELRINIX.Xml.FileDetail.Root, whose File property in turn
                // binds to this namespace's File class.
                XmlSerializer oXmlSerializer = new XmlSerializer( typeof( Root ) );

                // On success, the File property holds the parsed file. It stays null if the
                // response has no file element.
                oXmlData = oXmlSerializer.Deserialize( XmlReader.Create( oSR, oSettings ) ) as Root;
            }
            catch( Exception oError )
            {
                // Logs the same way as the other Load methods, labelled with this namespace's
                // Root.
                Bratadex.Utils.BaseLog.WriteErrorLogWithException(
                    "c:\\users\\devuser\\repos\\wfbs.pctool.win\\src\\velrinix\\syvario\\Utils/XmlData.h",
                    "VELRINIX::Xml::FileDetail::Root::Load",
                    861,
                    Bratadex.Utils.BaseError.GetErrorMessage(Bratadex.Utils.BaseError.ErrorCode.Flets_XmlParse),
                    oError
                );

                Debug.WriteLine( oError );
                return null;
            }

            return oXmlData;
        }
        #endregion


        #region variable declaration

        /// <summary>
        /// Inside this namespace the name File binds to the class declared here. That takes
        /// precedence over System.IO.File and VELRINIX.Xml.FileList.File, which the using
        /// directives bring in. Renaming that class would make this name ambiguous or bind it to
        /// another type.
        /// </summary>
        private File m_File;        //file

        #endregion


        #region construction/destruction

        //RXgN^
        public Root()
        {
            // As in the message Root, m_File is still null here, so nothing runs and a new Root
            // has no File object.
            if( null != m_File )
            {
                m_File.Clear();
            }
        }

        #endregion


        #region propaty

        /// <summary>
        /// The property and its type are both named File. The file element fills it with a
        /// FileDetail.File instance.
        /// </summary>
        [XmlElement( "file" )]
        public File File
        {
            get { return m_File; }
            set { m_File = value; }
        }

        #endregion


        #region member function

        //Ń·éŐź
        public void Clear()
        {
            // Resets the nested File in place, which also empties its Tags, but keeps the File
            // object.
            if( null != m_File )
            {
                m_File.Clear();
            }
        }

        /// <summary>
        /// Has the same effect as Clear: the File object is kept and only its values are reset.
        /// </summary>
        protected virtual void Dispose(
            bool bDisposing
        )
        {
            if( bDisposing )
            {
                //č§ÅÍCX^XÉŹ˝ÉÄCĘÉ_isposeÉç­QĆľÄČ 
                //temነŽ_isposeł_éCĘĚżûÉÍT_isposeössÄ­ê

                if( null != m_File )
                {
                    m_File.Clear();
                }
            }
        }

        public void Dispose()
        {
            this.Dispose( true );
            GC.SuppressFinalize( this );
        }
        #endregion
    }
}

namespace VELRINIX.Xml.SetUploadFolder
{
    /// <summary>
    /// Root of the response to setting an upload folder. Its only value is file_id.
    /// </summary>
    [XmlRoot( "response" )]
    public class Root : IDisposable
    {
        #region XMLs

        //tOXMLl
        public static Root Load(
            string strXml
        )
        {
            Root oXmlData = null;
            try
            {
                StringReader oSR           = new StringReader( strXml );
                XmlReaderSettings oSettings  = new XmlReaderSettings();
                oSettings.DtdProcessing      = DtdProcessing.Prohibit;
                oSettings.XmlResolver        = null;
                XmlSerializer oXmlSerializer = new XmlSerializer( typeof( Root ) );

                // A response with no file_id element still deserializes, leaving FileId as the
                // empty string set by the constructor.
                oXmlData = oXmlSerializer.Deserialize( XmlReader.Create( oSR, oSettings ) ) as Root;
            }
            catch( Exception oError )
            {
                Bratadex.Utils.BaseLog.WriteErrorLogWithException(
                    "c:\\users\\devuser\\repos\\wfbs.pctool.win\\src\\velrinix\\syvario\\Utils/XmlData.h",
                    "VELRINIX::Xml::SetUploadFolder::Root::Load",
                    935,
                    Bratadex.Utils.BaseError.GetErrorMessage(Bratadex.Utils.BaseError.ErrorCode.Flets_XmlParse),
                    oError
                );

                Debug.WriteLine( oError );
                return null;
            }

            return oXmlData;
        }
        #endregion


        #region variable declaration

        /// <summary>
        /// Held as text, exactly as the response gives it. Nothing here checks that it is
        /// non-empty.
        /// </summary>
        private string m_strFileId;         //tID

        #endregion


        #region construction/destruction

        //RXgN^
        public Root()
        {
            m_strFileId = string.Empty;
        }

        #endregion


        #region member function

        //Ń·éŐź
        public void Clear()
        {
            m_strFileId = string.Empty;
        }

        protected virtual void Dispose(
            bool bDisposing
        )
        {
            if( bDisposing )
            {
                //č§ÅÍCX^XÉŹ˝ÉÄCĘÉ_isposeÉç­QĆľÄČ 
                //temነŽ_isposeł_éCĘĚżûÉÍT_isposeössÄ­ê

                m_strFileId = string.Empty;
            }
        }

        public void Dispose()
        {
            this.Dispose( true );
            GC.SuppressFinalize( this );
        }
        #endregion


        #region propaty

        /// <summary>
        /// Matched against file_id exactly. Any other element in this response is skipped.
        /// </summary>
        [XmlElement( "file_id" )]
        public string FileId
        {
            get { return m_strFileId; }
            set { m_strFileId = value; }
        }

        #endregion
    }
}

namespace VELRINIX.Xml.FileList
{
    /// <summary>
    /// One folder entry of a file list. It has folder_name in place of file_name, and lacks the
    /// modified and upload times, size, extension and preview URL that File carries.
    /// </summary>
    public class Folder : IDisposable
    {
        #region variable declaration

        private string  m_strFileId;            //folderļĚŽŻĚtĚId
        private string  m_strFilePath;          //folderŕet@C_źŞÝé
        private string  m_strFileType;          //folderŞÝ³¸ĆtÂĂÄ·éąÆđŠéewIUNSvÉľĄÄC
        private string  m_strParentFileType;    //eŽŞt@CĚíŞ
        private string  m_strStorageSubFolder;  //Ushare/{Kf[^Óź}/file
        private string  m_strFolderName;        //¨Ż
        private string  m_strSaveTime;          //Ošt@CźŔ
        private string  m_strThumbUrl;          //áj^CĚĐłÝň - ed. ommendThumbnailep 
        private string  m_strShareStatus;       //DB

        #endregion


        #region construction/destruction

        //RXgN^
        public Folder()
        {
            this.Clear();
        }

        #endregion


        #region member function
        //Ń·éŐź
        public void Clear()
        {
            // Resets nine fields. Keep this list in step with the properties below.
            m_strFileId             = string.Empty;     
            m_strFilePath           = string.Empty;      
            m_strFileType           = string.Empty;      
            m_strParentFileType     = string.Empty;     
            m_strStorageSubFolder   = string.Empty;    
            m_strFolderName         = string.Empty;          
            m_strSaveTime           = string.Empty;            
            m_strThumbUrl           = string.Empty;            
            m_strShareStatus        = string.Empty;       
        }

        protected virtual void Dispose(
            bool bDisposing
        )
        {
            if( bDisposing )
            {
                //č§ÅÍCX^XÉŹ˝ÉÄCĘÉ_isposeÉç­QĆľÄČ 
                //temነŽ_isposeł_éCĘĚżûÉÍT_isposeössÄ­ê

                this.Clear();
            }
        }

        public void Dispose()
        {
            this.Dispose( true );
            GC.SuppressFinalize( this );
        }
        #endregion


        #region propaty

        [XmlElement( "file_id" )]
        public string FileId
        {
            get { return m_strFileId; }
            set { m_strFileId = value; }
        }

        [XmlElement( "file_path" )]
        public string FilePath
        {
            get { return m_strFilePath; }
            set { m_strFilePath = value; }
        }

        [XmlElement( "file_type" )]
        public string FileType
        {
            get { return m_strFileType; }
            set { m_strFileType = value; }
        }

        [XmlElement( "parent_file_type" )]
        public string ParentFileType
        {
            get { return m_strParentFileType; }
            set { m_strParentFileType = value; }
        }

        [XmlElement( "storage_sub_folder" )]
        public string StorageSubFolder
        {
            get { return m_strStorageSubFolder; }
            set { m_strStorageSubFolder = value; }
        }

        /// <summary>
        /// Read from folder_name, so a folder entry that sends file_name instead leaves this empty.
        /// </summary>
        [XmlElement( "folder_name" )]
        public string FolderName
        {
            get { return m_strFolderName; }
            set { m_strFolderName = value; }
        }

        [XmlElement( "save_time" )]
        public string SaveTime
        {
            get { return m_strSaveTime; }
            set { m_strSaveTime = value; }
        }

        [XmlElement( "thumb_url" )]
        public string ThumbUrl
        {
            get { return m_strThumbUrl; }
            set { m_strThumbUrl = value; }
        }

        [XmlElement( "share_status" )]
        public string ShareStatus
        {
            get { return m_strShareStatus; }
            set { m_strShareStatus = value; }
        }

        #endregion
    }

    /// <summary>
    /// One file entry of a file list. Inside this namespace, File names this class, so
    /// Files.FileList holds FileList.File, not the detail File or System.IO.File.
    /// </summary>
    public class File : IDisposable
    {
        #region variable declaration

        private string  m_strFileId;            //tĚtĚId
        private string  m_strFilePath;          //tĚt@CąÂźÝč
        private string  m_strFileType;          //tĚtÂĄş messages.file_type.noŞQlĄ·é ewIUNSv(230)C
        private string  m_strParentFileType;    //eŽŞt@CĚíŞ
        private string  m_strStorageSubFolder;  //Ushare/{Kf[^Óź}/file
        private string  m_strFileName;          //tÖźÝč ewIUNSv(231)
        private string  m_strSaveTime;          //Ošt@Cď(Y´Ť) ewIUNSv(240)
        private string  m_strModifiedTime;      //¨sÓźÔ(Y´Ť)
        /// <summary>
        /// Kept as text, like the other times. Of the two File classes, only the list entry reads
        /// this value.
        /// </summary>
        private string  m_strUploadDateTime;    //_E[hśĚűľÔ(Y´Ť)
        private string  m_strFileSize;          //t@CłĚœB
        private string  m_strExtension;         //tĚgŤ
        private string  m_strThumbUrl;          //gh~[_C^t@CĚĐłÝňpldommendThumbnail
        private string  m_strPreviewUrl;        //_E[hp³ -edommendPreview
        private string  m_strShareStatus;       //DB

        #endregion


        #region construction/destruction

        //RXgN^
        public File()
        {
            this.Clear();
        }

        #endregion


        #region member function
        //Ń·éŐź
        public void Clear()
        {
            // Resets all fourteen fields. A new field added to this class must be reset here as
            // well.
            m_strFileId             = string.Empty;
            m_strFilePath           = string.Empty;
            m_strFileType           = string.Empty;
            m_strParentFileType     = string.Empty;
            m_strStorageSubFolder   = string.Empty;
            m_strFileName           = string.Empty;
            m_strSaveTime           = string.Empty;
            m_strModifiedTime       = string.Empty;
            m_strUploadDateTime     = string.Empty;
            m_strFileSize           = string.Empty;
            m_strExtension          = string.Empty;
            m_strThumbUrl           = string.Empty;
            m_strPreviewUrl         = string.Empty;
            m_strShareStatus        = string.Empty;
        }

        protected virtual void Dispose(
            bool bDisposing
        )
        {
            if( bDisposing )
            {
                //č§ÅÍCX^XÉŹ˝ÉÄCĘÉ_isposeÉç­QĆľÄČ 
                //temነŽ_isposeł_éCĘĚżûÉÍT_isposeössÄ­ê

                this.Clear();
            }
        }

        public void Dispose()
        {
            this.Dispose( true );
            GC.SuppressFinalize( this );
        }
        #endregion



        #region propaty

        [XmlElement( "file_id" )]
        public string FileId
        {
            get { return m_strFileId; }
            set { m_strFileId = value; }
        }

        [XmlElement( "file_path" )]
        public string FilePath
        {
            get { return m_strFilePath; }
            set { m_strFilePath = value; }
        }

        [XmlElement( "file_type" )]
        public string FileType
        {
            get { return m_strFileType; }
            set { m_strFileType = value; }
        }

        [XmlElement( "parent_file_type" )]
        public string ParentFileType
        {
            get { return m_strParentFileType; }
            set { m_strParentFileType = value; }
        }

        [XmlElement( "storage_sub_folder" )]
        public string StorageSubFolder
        {
            get { return m_strStorageSubFolder; }
            set { m_strStorageSubFolder = value; }
        }

        [XmlElement( "file_name" )]
        public string FileName
        {
            get { return m_strFileName; }
            set { m_strFileName = value; }
        }

        [XmlElement( "save_time" )]
        public string SaveTime
        {
            get { return m_strSaveTime; }
            set { m_strSaveTime = value; }
        }

        [XmlElement( "modified_time" )]
        public string ModifiedTime
        {
            get { return m_strModifiedTime; }
            set { m_strModifiedTime = value; }
        }

        /// <summary>
        /// Maps upload_date_time, an element the detail File class does not read.
        /// </summary>
        [XmlElement( "upload_date_time" )]
        public string UploadDateTime
        {
            get { return m_strUploadDateTime; }
            set { m_strUploadDateTime = value; }
        }

        [XmlElement( "file_size" )]
        public string FileSize
        {
            get { return m_strFileSize; }
            set { m_strFileSize = value; }
        }

        [XmlElement( "extension" )]
        public string Extension
        {
            get { return m_strExtension; }
            set { m_strExtension = value; }
        }

        [XmlElement( "thumb_url" )]
        public string ThumbUrl
        {
            get { return m_strThumbUrl; }
            set { m_strThumbUrl = value; }
        }

        [XmlElement( "preview_url" )]
        public string PreviewUrl
        {
            get { return m_strPreviewUrl; }
            set { m_strPreviewUrl = value; }
        }

        [XmlElement( "share_status" )]
        public string ShareStatus
        {
            get { return m_strShareStatus; }
            set { m_strShareStatus = value; }
        }

        #endregion
    }

    /// <summary>
    /// The folders element: a count attribute and the folder children beneath it.
    /// </summary>
    public class Folders : IDisposable
    {
        #region variable declaration

        private decimal             m_nCount;
        /// <summary>
        /// Null until the deserializer or a caller assigns it. Clear leaves a null list null.
        /// </summary>
        private List< Folder >  m_lstFolder;

        #endregion


        #region construction/destruction

        //RXgN^
        public Folders()
        {
            this.Clear();
        }

        #endregion


        #region member function
        //Ń·éŐź
        public void Clear()
        {
            // Count is reset to 0 here and is otherwise taken only from the attribute, never from
            // the list size.
            m_nCount = 0;
            if( null != m_lstFolder )
            {
                m_lstFolder.Clear();
            }
        }

        protected virtual void Dispose(
            bool bDisposing
        )
        {
            if( bDisposing )
            {
                //č§ÅÍCX^XÉŹ˝ÉÄCĘÉ_isposeÉç­QĆľÄČ 
                //temነŽ_isposeł_éCĘĚżûÉÍT_isposeössÄ­ê

                this.Clear();
            }
        }

        public void Dispose()
        {
            this.Dispose( true );
            GC.SuppressFinalize( this );
        }
        #endregion


        #region propaty

        [XmlAttribute( "count" )]
        public decimal Count
        {
            get { return m_nCount; }
            set { m_nCount = value; }
        }

        /// <summary>
        /// Each folder child becomes one Folder in document order, with no wrapping element.
        /// </summary>
        [XmlElement( "folder" )]
        public List< Folder > FolderList
        {
            get { return m_lstFolder; }
            set { m_lstFolder = value; }
        }

        #endregion
    }

    /// <summary>
    /// The files element, shaped like Folders but holding File entries.
    /// </summary>
    public class Files : IDisposable
    {
        #region variable declaration

        private decimal             m_nCount;
        /// <summary>
        /// List&lt; File &gt; binds to VELRINIX.Xml.FileList.File, because this class is declared
        /// in that namespace.
        /// </summary>
        private List< File >    m_lstFile;

        #endregion


        #region construction/destruction

        //RXgN^
        public Files()
        {
            this.Clear();
        }

        #endregion


        #region member function
        //Ń·éŐź
        public void Clear()
        {
            // Resets the count and empties an existing list. The File objects removed from it keep
            // their values.
            m_nCount = 0;
            if( null != m_lstFile )
            {
                m_lstFile.Clear();
            }
        }

        protected virtual void Dispose(
            bool bDisposing
        )
        {
            if( bDisposing )
            {
                //č§ÅÍCX^XÉŹ˝ÉÄCĘÉ_isposeÉç­QĆľÄČ 
                //temነŽ_isposeł_éCĘĚżûÉÍT_isposeössÄ­ê

                this.Clear();
            }
        }

        public void Dispose()
        {
            this.Dispose( true );
            GC.SuppressFinalize( this );
        }
        #endregion


        #region propaty

        [XmlAttribute( "count" )]
        public decimal Count
        {
            get { return m_nCount; }
            set { m_nCount = value; }
        }

        /// <summary>
        /// Each file child becomes one FileList.File. Count is read separately from the attribute
        /// and may differ from this list's length.
        /// </summary>
        [XmlElement( "file" )]
        public List< File > FileList
        {
            get { return m_lstFile; }
            set { m_lstFile = value; }
        }

        #endregion
    }
}
