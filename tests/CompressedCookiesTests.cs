/*
 * Sends query strings and an optional Cookie header to the example's cookie handler through one
 * in-process host, and checks the status, body and Set-Cookie header that come back. xUnit builds
 * the Site fixture once for the class, so every test shares the host it starts in a fresh temp
 * directory. Each test runs once per compression library.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using CookieExample;
using Xunit;

// Runs the example's cookies.ashx in ASP.NET's own runtime, through the example's in-process host.
public class CompressedCookiesTests : IClassFixture<CompressedCookiesTests.Site>
{
    public class Site
    {
        /// <summary>
        /// The "N" Guid format gives 32 hex digits with no dashes, so each run gets its own
        /// directory.
        /// </summary>
        public Host Host = Host.Start(Path.Combine(Path.GetTempPath(), "cookies-tests-" + Guid.NewGuid().ToString("N")));
    }

    private Host host;

    public CompressedCookiesTests(Site site)
    {
        host = site.Host;
    }

    [Theory]
    [InlineData("deflate")]
    [InlineData("lzma")]
    public void SetStoresTheObjectAndGetGivesItBackOnTheNextRequest(string lib)
    {
        string body, setCookie;
        Assert.Equal(200, host.Process("do=set&value=EURUSD,GBPUSD,USDJPY&lib=" + lib, null, out body, out setCookie));
        // Keeps only "items=<value>" and drops attributes such as expires, so the pair can go back
        // as the next request's Cookie header.
        string cookie = setCookie.Split(';')[0];
        string value = cookie.Substring("items=".Length);
        Assert.Equal("set 3 items in a cookie value of " + value.Length + " characters", body);
        Assert.Contains("expires=", setCookie);

        Assert.Equal(200, host.Process("do=get&lib=" + lib, cookie, out body, out setCookie));
        Assert.Equal("got EURUSD,GBPUSD,USDJPY", body);

        // A cookie that holds an object of another type is not read back.
        MemoryStream serialized = new MemoryStream();
        // A List<string> is serialized, compressed with the same library and Base64-encoded, so
        // only the stored type differs from a cookie the handler wrote.
        new BinaryFormatter().Serialize(serialized, new List<string> { "EURUSD", "GBPUSD" });
        Assert.Equal(500, host.Process("do=get&lib=" + lib, "items=" + Convert.ToBase64String(Compress(serialized.ToArray(), lib)), out body, out setCookie));
        Assert.Contains("SerializationException", body);
    }

    static byte[] Compress(byte[] bytes, string lib)
    {
        // Any name other than "lzma" falls through to deflate.
        if (lib == "lzma") return SevenZip.Compression.LZMA.SevenZipHelper.Compress(bytes);
        MemoryStream compressed = new MemoryStream();
        // Disposing the DeflateStream flushes its last block before ToArray reads the buffer.
        using (DeflateStream deflate = new DeflateStream(compressed, CompressionMode.Compress))
            deflate.Write(bytes, 0, bytes.Length);
        return compressed.ToArray();
    }

    [Theory]
    [InlineData("deflate")]
    [InlineData("lzma")]
    public void DeleteExpiresTheCookieAYearBack(string lib)
    {
        string body, setCookie;
        Assert.Equal(200, host.Process("do=delete&lib=" + lib, "items=abc", out body, out setCookie));

        Assert.Equal("deleted: True", body);
        // 8 is the length of "expires=". Parsing runs to the end of the header, so expires must be
        // the last attribute.
        DateTime expires = DateTime.Parse(setCookie.Substring(setCookie.IndexOf("expires=") + 8));
        // The 364–366 day range covers leap years and the time between the request and this check.
        Assert.InRange((DateTime.Now - expires).TotalDays, 364, 366);
    }

    [Theory]
    [InlineData("deflate")]
    [InlineData("lzma")]
    public void GetOfACookieTheRequestDoesNotCarryThrows(string lib)
    {
        string body, setCookie;
        Assert.Equal(500, host.Process("do=get&lib=" + lib, null, out body, out setCookie));
        Assert.Contains("NullReferenceException", body);
    }
}
