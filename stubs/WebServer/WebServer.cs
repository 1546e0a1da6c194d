// Stand-in for the two web services the game asks: the connection check
// (GET /admin/files/check_connection.html answers 200) and the world-clock service
// (GET /api/json/utc/now answers JSON whose currentDateTime is the UTC time as yyyy-MM-ddTHH:mmZ).
// Anything else is 404. It listens on 127.0.0.1 only, on the port it is given:
//   dotnet run --project stubs/WebServer -- 8080
using System;
using System.Net;
using System.Text;
using System.Threading;

public static class WebServer
{
    public static HttpListener Start(int port)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                Answer(context);
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Answer(HttpListenerContext context)
    {
        var path = context.Request.HttpMethod == "GET" ? context.Request.Url.AbsolutePath : "";
        string body;
        if (path == "/admin/files/check_connection.html") body = "OK";
        else if (path == "/api/json/utc/now") body = "{\"currentDateTime\":\"" + DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm'Z'") + "\"}";
        else
        {
            context.Response.StatusCode = 404;
            body = "Not Found";
        }
        var bytes = Encoding.UTF8.GetBytes(body);
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    static void Main(string[] args)
    {
        Start(int.Parse(args[0]));
        Console.WriteLine("Listening on http://127.0.0.1:" + args[0] + "/");
        Thread.Sleep(Timeout.Infinite);
    }
}
