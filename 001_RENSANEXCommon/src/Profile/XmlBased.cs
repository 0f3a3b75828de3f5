/*
 * Abstract profile that keeps its settings in an XML file at Name, or in memory when an XmlBuffer
 * is attached. Subclasses load through GetXmlDocument and write back through Save; with a buffer,
 * both use the buffer's document and Save only marks it as needing a flush. The logging Save
 * overload also retries while the file is locked, then writes the section, entry and value to the
 * log.
 */
using System;
using System.Text;
using System.Xml;

using System.IO;
using RENSANEX.Common.Utility;

namespace RENSANEX.Common.Profile
{
    public abstract class XmlBased : Profile
    {
        /// <summary>
        /// Null until Buffer is called; once set, reads and saves go through it instead of the
        /// file.
        /// </summary>
        internal XmlBuffer m_buffer;
        Encoding m_encoding = Encoding.UTF8;
        LogWrite logWrite = new LogWrite();

        protected XmlBased() { }

        protected XmlBased(string fileName) : base(fileName) { }

        /// <summary>
        /// Copies only the encoding; the new profile starts without a buffer.
        /// </summary>
        protected XmlBased(XmlBased profile) : base(profile)
        {
            m_encoding = profile.Encoding;
        }
        protected XmlDocument GetXmlDocument()
        {
            if (m_buffer != null)
                return m_buffer.XmlDocument;

            VerifyName();
            // A missing file yields null rather than an empty document, so callers must handle
            // null.
            if (!File.Exists(Name))
                return null;

            XmlDocument doc = new XmlDocument();
            doc.Load(Name);
            return doc;
        }

        protected void Save(XmlDocument doc)
        {
            if (m_buffer != null)
                m_buffer.m_needsFlushing = true;
            else
                doc.Save(Name);
        }

        protected void Save(XmlDocument doc, string section, string entry, object value)
        {
            string LogText;
            try
            {
                // Write
                if (m_buffer != null)
                {
                    m_buffer.m_needsFlushing = true;
                }
                else
                {
                    doc.Save(Name);
                }
            }
            catch (IOException ex) when ((ex.HResult & 0xFFFF) == 32)
            {
                // Retries only on the locked-file error code, and only while the file still
                // exists; otherwise the error reaches the caller.
                if (File.Exists(Name))
                {
                    System.Threading.Thread.Sleep(1000);
                    // Counting from zero gives up to 11 more attempts, one second apart. If all
                    // fail, the last error reaches the caller and no log line is written.
                    Save(doc, section, entry, value, 0);
                }
                else throw;
            }

            // Log Write
            LogText = "section = " + section + ", entry = " + entry + ", value = " + value.ToString();
            // value must be non-null, since ToString runs after the document has already been
            // saved.
            logWrite.fn_LogWrite(LogText);
        }

        protected void Save(XmlDocument doc, string section, string entry, object value, int nCnt)
        {
            try
            {
                // Write
                if (m_buffer != null)
                {
                    m_buffer.m_needsFlushing = true;
                }
                else
                {
                    doc.Save(Name);
                }
            }
            catch (IOException e) when ((e.HResult & 0xFFFF) == 32)
            {
                // nCnt counts retries already made: at 10, a further locked-file error is
                // rethrown; this overload writes no log line.
                if (File.Exists(Name) && nCnt < 10)
                {
                    System.Threading.Thread.Sleep(1000);
                    Save(doc, section, entry, value, nCnt + 1);
                }
                else throw;
            }
        }

        public XmlBuffer Buffer(bool lockFile)
        {
            // The buffer is created once; later calls return it unchanged and ignore lockFile.
            if (m_buffer == null)
                m_buffer = new XmlBuffer(this, lockFile);
            return m_buffer;
        }

        public XmlBuffer Buffer()
        {
            return Buffer(true);
        }

        public bool Buffering
        {
            get { return m_buffer != null; }
        }

        public Encoding Encoding
        {
            get { return m_encoding; }
            set
            {
                VerifyNotReadOnly();

                // Encoding does not overload ==, so this is a reference check; an equal but
                // distinct instance still goes through the events.
                if (m_encoding == value)
                    return;

                // The first event fires before the change; a false result cancels it, leaving the
                // old encoding and skipping the second event.
                if (!RaiseChangeEvent(true, ProfileChangeType.Other, null, "Encoding", value))
                    return;
                m_encoding = value;
                RaiseChangeEvent(false, ProfileChangeType.Other, null, "Encoding", value);
            }
        }
    }
}
