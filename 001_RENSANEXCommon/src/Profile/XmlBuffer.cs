using System;
using System.IO;
using System.Xml;

namespace RENSANEX.Common.Profile
{
    /// <summary>
    /// Keeps an XmlBased profile's document in memory; saves only mark it, and Dispose writes it
    /// back once. With lockFile the file stays locked against other writers meanwhile.
    /// </summary>
    public class XmlBuffer : IDisposable
    {
        XmlBased m_profile;
        FileStream m_file;
        XmlDocument m_doc = new XmlDocument();
        internal bool m_needsFlushing;

        internal XmlBuffer(XmlBased profile, bool lockFile)
        {
            m_profile = profile;
            if (lockFile)
                m_file = new FileStream(profile.Name, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
            if (File.Exists(profile.Name) && new FileInfo(profile.Name).Length > 0)
            {
                if (m_file != null) m_doc.Load(m_file); else m_doc.Load(profile.Name);
            }
        }

        public XmlDocument XmlDocument
        {
            get { return m_doc; }
        }

        public void Dispose()
        {
            if (m_needsFlushing && m_doc.DocumentElement != null)
            {
                if (m_file != null)
                {
                    m_file.SetLength(0);
                    m_doc.Save(m_file);
                }
                else
                    m_doc.Save(m_profile.Name);
            }
            if (m_file != null) m_file.Close();
            m_needsFlushing = false;
            m_profile.m_buffer = null;
        }
    }
}
