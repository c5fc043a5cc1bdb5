// Stand-in for the plug-in's web service: a small HTTP server on 127.0.0.1 that answers each
// request with a JSON object of the request's query parameters, and keeps the queries it got.
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public class WebService
{
	public List<string> queries = new List<string>();

	private HttpListener m_listener = new HttpListener();

	/// <summary>
	/// Starts on a free port and answers in the background; returns the service's address.
	/// </summary>
	public string Start()
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();

		string url = "http://127.0.0.1:" + port + "/";
		m_listener.Prefixes.Add(url);
		m_listener.Start();
		Task.Run(Answer);
		return url;
	}

	public void Stop()
	{
		m_listener.Close();
	}

	private async Task Answer()
	{
		while(m_listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await m_listener.GetContextAsync();
			}
			catch(HttpListenerException)
			{
				return;
			}
			catch(System.ObjectDisposedException)
			{
				return;
			}

			lock(queries)
				queries.Add(context.Request.Url.Query.TrimStart('?'));

			Dictionary<string, string> parameters = new Dictionary<string, string>();
			foreach(string key in context.Request.QueryString.AllKeys)
			{
				if(key != null)
					parameters[key] = context.Request.QueryString[key];
			}

			byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(parameters));
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}
}
