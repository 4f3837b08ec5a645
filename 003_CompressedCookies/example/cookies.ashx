<%@ WebHandler Language="C#" Class="CookiesHandler" %>
// Example page: sets, gets or deletes the cookie "items" through CpCookies, or CpCookiesLzma with lib=lzma.
//   cookies.ashx?do=set&value=a,b,c   cookies.ashx?do=get   cookies.ashx?do=delete
using System;
using System.Web;
using CompressedCookies;

public class CookiesHandler : IHttpHandler
{
    public bool IsReusable { get { return true; } }

    public void ProcessRequest(HttpContext context)
    {
        bool lzma = context.Request.QueryString["lib"] == "lzma";
        string action = context.Request.QueryString["do"];
        if (action == "set")
        {
            string[] items = context.Request.QueryString["value"].Split(',');
            DateTime expires = DateTime.Now.AddDays(1);
            int size = lzma ? CpCookiesLzma.Set("items", items, expires) : CpCookies.Set("items", items, expires);
            context.Response.Write("set " + items.Length + " items in a cookie value of " + size + " characters");
        }
        else if (action == "get")
        {
            string[] items = (string[])(lzma ? CpCookiesLzma.Get("items") : CpCookies.Get("items"));
            context.Response.Write("got " + string.Join(",", items));
        }
        else if (action == "delete")
        {
            context.Response.Write("deleted: " + (lzma ? CpCookiesLzma.Delete("items") : CpCookies.Delete("items")));
        }
    }
}
