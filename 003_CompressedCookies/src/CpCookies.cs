using System;
using System.Web;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;

namespace CompressedCookies
{
    /// <summary>
    /// Set and Get must stay paired. Get undoes Set's steps in reverse order: base64, then Deflate,
    /// then BinaryFormatter. Changing one side makes existing cookies unreadable.
    /// </summary>
    public  static class CpCookies
    {
        /// <summary>
        /// This method serializes and compresses an object stores it in a cookie in a base64string format
        /// </summary>
        /// <param name="cookieName">the cookie name</param>
        /// <param name="cookieValue">the object to be stored in a cookie to be serialized, compressed</param>
        /// <param name="expirationDate">the expiration date of the cookie</param>
        /// <returns>the length of the string which is the size of the cookie</returns>
        public static int Set(string cookieName, object cookieValue, DateTime expirationDate)
        {
            int size = 0;
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                MemoryStream ms = new MemoryStream();
                bf.Serialize(ms, cookieValue);
                byte[] inBytes = ms.ToArray();


                //Compress from byte[] to byte[]

                MemoryStream ms1 = new MemoryStream();
                DeflateStream ds = new DeflateStream(ms1, CompressionMode.Compress);
                ds.Write(inBytes, 0, inBytes.Length);
                ds.Flush();
                // Closing the DeflateStream writes the final compressed block, so reading ms1
                // before this gives truncated data. ToArray still works after the MemoryStream is
                // closed.
                ds.Close();
                byte[] outBytes = ms1.ToArray();

                //convert to a string to put in the cookie

                string b64Str = Convert.ToBase64String(outBytes);

                //finally save the cookie
                size = b64Str.Length;
                HttpCookie cookie = new HttpCookie(cookieName);
                cookie.Value = b64Str;
                // A date of DateTime.MinValue leaves this a session cookie that the browser drops
                // when it closes.
                cookie.Expires = expirationDate;


                HttpContext.Current.Response.Cookies.Add(cookie);
            }
            catch
            {
                throw;
            }
            // The size counts only base64 characters, not the name or attributes. For example, 100
            // compressed bytes become 136 characters.
            return size;
        }

        /// <summary>
        /// Get a compressed and serialized object from a cookie
        /// </summary>
        /// <param name="cookieName">the cookie name containing the object</param>
        /// <returns>an object that needs to be cast to the correct type: a string, a primitive value or an array of them; any other type throws a SerializationException</returns>
        public static object Get(string cookieName)
        {
            object value = null;
            try
            {
                // An absent request cookie makes the indexer return null, so a missing cookie ends
                // in an exception.
                byte[] outBytes = Convert.FromBase64String(HttpContext.Current.Request.Cookies[cookieName].Value);

                //we need to expand the outbytes into post bytes
                MemoryStream ms1 = new MemoryStream(outBytes);
                ms1.Seek(0, System.IO.SeekOrigin.Begin);
                // Passing true leaves ms1 open after the DeflateStream is closed.
                DeflateStream ds = new DeflateStream(ms1, CompressionMode.Decompress, true);

                //get full stream
                byte[] extBytes = ReadFullStream(ds);
                ds.Flush();
                ds.Close();

                //create a memory stream and seek from the begining
                MemoryStream ms = new MemoryStream(extBytes);
                ms.Seek(0, System.IO.SeekOrigin.Begin);

                //deserialize from memory stream containing the decompressed object

                BinaryFormatter bf = new BinaryFormatter();
                // The binder is set before Deserialize so that it decides every type the stream
                // names.
                bf.Binder = new CookieBinder();
                value = bf.Deserialize(ms);
             
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return value;
        }

        /// <summary>
        /// Delete an existing cookie
        /// </summary>
        /// <param name="cookieName">the cookie name to be deleted</param>
        /// <returns> true if deleted, false otherwize</returns>
        public static bool Delete(string cookieName)
        {
            bool deleted = true;
            try
            {
                // Indexing the response collection adds the cookie if it is not there yet, so the
                // browser still receives an expired copy that replaces its own.
                HttpContext.Current.Response.Cookies[cookieName].Expires = DateTime.Now.AddDays(-365);
            }
            catch
            {
                // Any failure, such as having no current HttpContext, is reported as false rather
                // than thrown.
                deleted = false;
            }
            return deleted;
        }


        /// <summary>
        /// This method reads from a stream and returns a byte[]
        /// </summary>
        /// <param name="stream">the input stream to read from</param>
        /// <returns>a byte[]</returns>
        private static byte[] ReadFullStream(Stream stream)
        {
            // Data is read in 32 KB chunks, and a Read returning 0 marks the end. The result grows
            // by each chunk actually read, not by the full buffer.
            byte[] buffer = new byte[32768];
            using (MemoryStream ms = new MemoryStream())
            {
                while (true)
                {
                    int read = stream.Read(buffer, 0, buffer.Length);
                    if (read <= 0)
                        return ms.ToArray();
                    ms.Write(buffer, 0, read);
                }
            }
        }


    }
}
