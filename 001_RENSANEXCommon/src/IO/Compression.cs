/*
 * Gzip compression helpers built on SharpZipLib: stream-to-stream compress and uncompress, plus
 * string variants that encode text with the shared StringEncoder, gzip it and wrap the result in
 * Base64, or reverse those steps. All data moves through CopyStream in 2048-byte chunks. A string
 * round-trips only when StringEncoder is the same at both ends, since it is one static setting
 * read at call time.
 */
using System;
using System.Text;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;

namespace RENSANEX.Common.IO
{
    public class Compression
    {
        protected static Encoding _StringEncoder = Encoding.Default;
        /// <summary>
        /// Static and shared by every caller, so changing it between compressing and uncompressing
        /// a string alters the decoded text.
        /// </summary>
        static public Encoding StringEncoder { get { return _StringEncoder; } set { _StringEncoder = value; } }
        /// <summary>
        /// Copies until Read returns 0, then flushes outStream; neither stream is closed or
        /// rewound, so inStream is read from its current position.
        /// </summary>
        public static void CopyStream(System.IO.Stream inStream, System.IO.Stream outStream)
        {
            byte[] writeData = new byte[2048];
            int size;
            while ((size = inStream.Read(writeData, 0, writeData.Length)) > 0)
                outStream.Write(writeData, 0, size);

            outStream.Flush();
        }
        public static byte[] ReadAllBytesFromStream(Stream stream)
        {
            MemoryStream answer = new MemoryStream();
            byte[] readdata = new byte[2048];

            while (true)
            {
                int length = stream.Read(readdata, 0, readdata.Length);
                if (length == 0)
                    break;

                answer.Write(readdata, 0, length);
            }

            answer.Flush();
            answer.Close();
            // ToArray still works after Close on a MemoryStream, so the bytes survive; the source
            // stream itself is left open.
            return answer.ToArray();
        }

        // -------------------------------------------------------------------
        public static void CompressGZip(System.IO.Stream inStream, System.IO.Stream outStream)
        {
            GZipOutputStream gzOut = new GZipOutputStream(outStream);
            // Closing gzOut in finally writes the gzip footer, so outStream holds a complete gzip
            // image only after this method returns.
            try { CopyStream(inStream, gzOut); }
            finally { gzOut.Close(); }
        }


        // -------------------------------------------------------------------
        public static string CompressGZipToBase64String(System.IO.Stream inStream)
        {
            System.IO.MemoryStream outStream = new System.IO.MemoryStream();
            // ToArray runs after CompressGZip has closed the gzip wrapper, which is when the data
            // is complete, and it works even if outStream was closed along with it.
            try { CompressGZip(inStream, outStream); return System.Convert.ToBase64String(outStream.ToArray()); }
            finally { outStream.Close(); }
        }

        // -------------------------------------------------------------------
        public static string CompressGZipToBase64String(string szData)
        {
            byte[] baUncompress = null;
            // Sizing the array with GetByteCount makes it exactly as long as the encoded text; a
            // null szData throws here.
            int len = StringEncoder.GetByteCount(szData);
            baUncompress = new byte[len];
            StringEncoder.GetBytes(szData, 0, szData.Length, baUncompress, 0);
            MemoryStream inStream = new MemoryStream(baUncompress);
            try { return CompressGZipToBase64String(inStream); }
            finally { inStream.Close(); }
        }

        // -------------------------------------------------------------------
        public static void UncompressGZip(System.IO.Stream inStream, System.IO.Stream outStream)
        {
            System.IO.Stream gzIn = new GZipInputStream(inStream);
            try { CopyStream(gzIn, outStream); }
            finally { gzIn.Close(); }
        }

        // -------------------------------------------------------------------
        public static string UncompressGZipFromBase64String(string szData)
        {
            // Invalid Base64 throws FormatException here, before any stream is created.
            byte[] baTemp = System.Convert.FromBase64String(szData);
            System.IO.MemoryStream inStream = new MemoryStream(baTemp);
            System.IO.MemoryStream outStream = new MemoryStream();
            try { UncompressGZip(inStream, outStream); baTemp = outStream.ToArray(); return StringEncoder.GetString(baTemp, 0, baTemp.Length); }
            finally { inStream.Close(); outStream.Close(); }
        }
    }
}
