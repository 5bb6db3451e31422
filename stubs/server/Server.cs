// Stand-in for the PHP web server the scripts call. Plain: no database, no real sign-in.
// dotnet run --project stubs/server -- PORT FOLDER SAVEFILE [KNOWN_ID ...]
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public static class Server
{
    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), args[1], args[2], args.Skip(3).ToArray());
        Console.WriteLine("listening on http://127.0.0.1:" + args[0]);
        Thread.Sleep(Timeout.Infinite);
    }

    // serves FOLDER's files; getEvieSession.php gives a new session id; authenticate_evie_data.php
    // gives back a known username and "Error" otherwise; any other .php appends what it got to SAVEFILE
    public static HttpListener Start(int port, string folder, string saveFile, string[] knownIds)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                Answer(context, folder, saveFile, knownIds);
            }
        });
        return listener;
    }

    static void Answer(HttpListenerContext context, string folder, string saveFile, string[] knownIds)
    {
        string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath.TrimStart('/'));
        NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
        byte[] reply;
        if (path == "getEvieSession.php")
        {
            reply = Encoding.UTF8.GetBytes(Guid.NewGuid().ToString());
        }
        else if (path == "authenticate_evie_data.php")
        {
            reply = Encoding.UTF8.GetBytes(knownIds.Contains(form["username"]) ? form["username"] : "Error: unknown ID");
        }
        else if (path.EndsWith(".php"))
        {
            File.AppendAllText(saveFile, string.Join(", ", form.AllKeys.Select(k => k + "=" + form[k])) + "\n");
            reply = Encoding.UTF8.GetBytes("saved");
        }
        else if (File.Exists(Path.Combine(folder, path)))
        {
            reply = File.ReadAllBytes(Path.Combine(folder, path));
        }
        else
        {
            context.Response.StatusCode = 404;
            reply = Encoding.UTF8.GetBytes("Not Found");
        }
        context.Response.OutputStream.Write(reply);
        context.Response.Close();
    }
}
