// A small stand-in for the web board at localhost:8090, not the board itself: it takes
// POST /board/recentUnityRequest, keeps the latest report, prints it and answers with it.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class Board
{
    public static string recentUnityRequest;

    public static void Main()
    {
        Listen();
        Console.WriteLine("Board listening on http://localhost:8090/");
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Listen()
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://localhost:8090/");
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                var context = await listener.GetContextAsync();
                if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/board/recentUnityRequest")
                {
                    recentUnityRequest = new StreamReader(context.Request.InputStream).ReadToEnd();
                    Console.WriteLine(recentUnityRequest);
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(recentUnityRequest));
                }
                else
                    context.Response.StatusCode = 404;
                context.Response.Close();
            }
        });
        return listener;
    }
}
