// Stand-in for the HTTP add-on library, handing on to System.Net (which honours http_proxy).
// Written from the calls in src/b4p.cs.
using System.IO;

namespace HTTP
{
  public class WebRequest
  {
    private System.Net.WebRequest request;

    public WebRequest(string url)
    {
      request = System.Net.WebRequest.Create(url);
    }

    public System.Net.WebResponse GetResponse()
    {
      return request.GetResponse();
    }
  }

  /// <summary>Reads the response set in Value.</summary>
  public class WebResponse
  {
    public System.Net.WebResponse Value;

    public string GetString()
    {
      using (StreamReader reader = new StreamReader(Value.GetResponseStream()))
        return reader.ReadToEnd();
    }

    /// <summary>The body in memory, so that it outlives Close.</summary>
    public Stream GetStream()
    {
      MemoryStream body = new MemoryStream();
      Value.GetResponseStream().CopyTo(body);
      body.Position = 0;
      return body;
    }

    public void Close()
    {
      Value.Close();
    }
  }
}
