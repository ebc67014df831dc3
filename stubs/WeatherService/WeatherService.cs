// Stand-in for the weather service of the Phoenix mission, which can't be had: Program > Weather
// reads a page there that names the newest weather image, then downloads that image. This server
// listens on 127.0.0.1 and serves a folder of images named phoenix_weather-<name>_t.jpg; the program
// reaches it through the proxy setting http_proxy=http://127.0.0.1:<port>.
// Start: mono WeatherService.exe <port> <folder>
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WeatherService
{
  public static class WeatherService
  {
    const string PagePath = "/asc/eng/exploration/phoenix_weather1.asp", ImagePath = "/asc/img/";

    public static void Main(string[] args)
    {
      TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
      listener.Start();
      Console.WriteLine("Serving " + args[1] + " on 127.0.0.1:" + args[0]);
      Serve(listener, args[1]);
    }

    /// <summary>Serves the folder on a thread of its own until the listener is stopped.</summary>
    public static TcpListener Start(int port, string folder)
    {
      TcpListener listener = new TcpListener(IPAddress.Loopback, port);
      listener.Start();
      new Thread(() => Serve(listener, folder)) { IsBackground = true }.Start();
      return listener;
    }

    static void Serve(TcpListener listener, string folder)
    {
      while (true)
      {
        TcpClient client;
        try
        {
          client = listener.AcceptTcpClient();
        }
        catch (SocketException)
        {
          return;
        }
        using (client)
          Answer(client.GetStream(), folder);
      }
    }

    /// <summary>
    /// The page names the newest image as "/asc/img/phoenix_weather-name.jpg"; /asc/img/file
    /// serves that file of the folder; anything else is not found.
    /// </summary>
    static void Answer(NetworkStream stream, string folder)
    {
      StreamReader reader = new StreamReader(stream, Encoding.ASCII);
      string[] request = (reader.ReadLine() ?? "").Split(' ');
      string line;
      while (!string.IsNullOrEmpty(line = reader.ReadLine()))
      {
      }
      // Through a proxy the request names the whole address, otherwise only the path.
      string path = request.Length < 2 ? "" : new Uri(new Uri("http://127.0.0.1/"), request[1]).AbsolutePath;
      byte[] body = null;
      string type = "image/jpeg";
      if (path == PagePath)
      {
        FileInfo newest = new DirectoryInfo(folder).GetFiles("phoenix_weather-*_t.jpg").OrderBy(f => f.LastWriteTimeUtc).LastOrDefault();
        string name = newest == null ? "" : newest.Name.Substring(16, newest.Name.Length - 22);
        body = Encoding.ASCII.GetBytes("<html><body><img src=\"" + ImagePath + "phoenix_weather-" + name + ".jpg\"></body></html>");
        type = "text/html";
      }
      else if (path.StartsWith(ImagePath) && File.Exists(Path.Combine(folder, Path.GetFileName(path))))
        body = File.ReadAllBytes(Path.Combine(folder, Path.GetFileName(path)));
      string head = body == null ? "404 Not Found" : "200 OK";
      body = body ?? Encoding.ASCII.GetBytes(head);
      byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + head + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
      stream.Write(header, 0, header.Length);
      stream.Write(body, 0, body.Length);
    }
  }
}
