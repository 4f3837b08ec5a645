using System;
using System.Web;
using System.IO;
using SevenZip.Compression.LZMA;
using System.Runtime.Serialization.Formatters.Binary;

namespace CompressedCookies
{
    /// <summary>
    /// This uses the same cookie layout as CpCookies but with LZMA in place of Deflate, so one
    /// class's Get cannot read cookies written by the other's Set.
    /// </summary>
    public static class CpCookiesLzma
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
                // Get must be able to read back what SevenZipHelper.Compress writes here. Changing
                // either side breaks cookies already stored in browsers.
                byte[] inBytes = ms.ToArray();

                //Compress from byte[] to byte[] NOTE: instead of using GZipStream I am using the lz helper class
                byte[] outBytes = SevenZipHelper.Compress(inBytes);

                //convert to a string to put in the cookie

                string b64Str = Convert.ToBase64String(outBytes);

                HttpCookie cookie = new HttpCookie(cookieName);
                cookie.Value = b64Str;

                //to find the bytes size of the compressed cookie
                size = b64Str.Length;
                // A date of DateTime.MinValue leaves this a session cookie.
                cookie.Expires = expirationDate;

                //save the cookie
                HttpContext.Current.Response.Cookies.Add(cookie);
                
            }
            catch
            {
                throw;
            }
            // The size is the base64 length, so 30 compressed bytes give 40 characters.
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
                // An absent request cookie makes the indexer return null, so this line throws.
                byte[] outBytes = Convert.FromBase64String(HttpContext.Current.Request.Cookies[cookieName].Value);

                //Extracts to byte[] NOTE: instead of using GZipStream I am using the LZMA Helper class
                byte[] extBytes = SevenZipHelper.Decompress(outBytes);

                //create a memory stream and seek from the begining
                MemoryStream ms = new MemoryStream(extBytes);
                ms.Seek(0, System.IO.SeekOrigin.Begin);

                //deserialize from memory stream containing the decompressed object
                BinaryFormatter bf = new BinaryFormatter();
                // The binder is set before Deserialize so that it governs every type lookup in the
                // stream.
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
                // Indexing the response collection creates the cookie if it is absent, so an
                // expired copy is sent either way.
                HttpContext.Current.Response.Cookies[cookieName].Expires = DateTime.Now.AddDays(-365);
            }
            catch
            {
                // Any failure is reported as false instead of being thrown.
                deleted = false;
            }
            return deleted;
        }

    }
}
