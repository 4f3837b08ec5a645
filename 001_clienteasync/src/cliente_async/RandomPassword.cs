using System;
using System.Security.Cryptography;

namespace cliente_async
{
    /// <summary>
    /// Random codes of letters and digits, for the login captcha.
    /// </summary>
    public static class RandomPassword
    {
        private const string caracteres = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        public static string Generate(int length)
        {
            char[] codigo = new char[length];
            byte[] azar = new byte[1];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                int i = 0;
                while (i < length)
                {
                    rng.GetBytes(azar);
                    // 248 is the largest multiple of 62 that fits a byte: larger bytes are drawn
                    // again, so every character is as likely.
                    if (azar[0] < 248)
                        codigo[i++] = caracteres[azar[0] % caracteres.Length];
                }
            }
            return new string(codigo);
        }
    }
}
