using System;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace Plugin
{
	/// <summary>
	/// What a request calls back: success with the answer's body, failed with the HTTP status
	/// code (0 when nothing answers).
	/// </summary>
	public class RequestListener
	{
		public Action<string> success;
		public Action<int> failed;

		public RequestListener(Action<string> success, Action<int> failed)
		{
			this.success = success;
			this.failed = failed;
		}
	}

	/// <summary>
	/// Sends the tracking parameters to the plug-in's web service without making the caller wait.
	/// </summary>
	public class RequestInitializateTracking
	{
		/// <summary>
		/// The web service's address, set by the game.
		/// </summary>
		public static string webServiceUrl;

		private static HttpClient s_client = new HttpClient();

		private string m_parameters;
		private RequestListener m_listener;

		public RequestInitializateTracking(string parameters, RequestListener listener)
		{
			m_parameters = parameters;
			m_listener = listener;
		}

		public void execute()
		{
			Debug.Log("RequestInitializateTracking::execute() > " + m_parameters);

			s_client.GetAsync(webServiceUrl + "?" + m_parameters).ContinueWith(delegate(Task<HttpResponseMessage> task)
			{
				if(task.Status != TaskStatus.RanToCompletion)
					m_listener.failed(0);
				else if(task.Result.IsSuccessStatusCode)
					m_listener.success(task.Result.Content.ReadAsStringAsync().Result);
				else
					m_listener.failed((int)task.Result.StatusCode);
			});
		}
	}
}
