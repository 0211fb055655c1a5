// Stand-in for UnityEngine's WWW and WWWForm: real HTTP through HttpClient, which follows the
// http_proxy setting by itself. A coroutine that yields a WWW waits until it is done.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine {
	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) {
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddField(string fieldName, int i) {
			AddField(fieldName, i.ToString());
		}
	}

	public class WWW {
		private static readonly HttpClient client = new HttpClient();
		private readonly Task<string> request;
		private string _error;

		public WWW(string url) {
			request = Fetch(() => client.GetAsync(url));
		}

		public WWW(string url, WWWForm form) {
			request = Fetch(() => client.PostAsync(url, new FormUrlEncodedContent(form.fields)));
		}

		private async Task<string> Fetch(System.Func<Task<HttpResponseMessage>> send) {
			try {
				HttpResponseMessage response = await send();
				string body = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode) {
					_error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				return body;
			} catch (System.Exception e) {
				_error = e.Message;
				return string.Empty;
			}
		}

		/// <summary>The frame loop waits for the reply (at most 10 s) before it calls the request done.</summary>
		public bool isDone {
			get {
				request.Wait(10000);
				return request.IsCompleted;
			}
		}

		public string text { get { return isDone ? request.Result : string.Empty; } }
		public string error { get { return isDone ? _error : null; } }

		/// <summary>UTF-8, with "+" for a space.</summary>
		public static string EscapeURL(string s) {
			return HttpUtility.UrlEncode(s);
		}
	}
}
