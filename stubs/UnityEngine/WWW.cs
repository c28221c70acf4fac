// Stand-in for UnityEngine's WWW and WWWForm: real HTTP through HttpClient; env var EGYXOS_WWW_BASE replaces the scheme and host of every request.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	// A coroutine that yields it runs it as a nested routine: MoveNext is true (wait a frame) until the answer is in.
	public class WWW : IEnumerator
	{
		static readonly HttpClient client = new HttpClient();

		volatile bool done;
		bool image;
		Texture2D tex;

		public string error { get; private set; }
		public string text { get; private set; }
		// A blank texture when the body is an image.
		public Texture2D texture { get { return image ? tex ?? (tex = new Texture2D(1, 1)) : null; } }

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers) { Fetch(url, postData, headers); }

		async void Fetch(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				string host = Environment.GetEnvironmentVariable("EGYXOS_WWW_BASE");
				if (!string.IsNullOrEmpty(host)) url = host.TrimEnd('/') + new Uri(url).PathAndQuery;
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null) request.Content = new ByteArrayContent(postData);
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers)
						if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
				using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
				{
					text = Encoding.UTF8.GetString(await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
					image = response.Content.Headers.ContentType?.MediaType?.StartsWith("image/") == true;
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) { error = e.Message; }
			done = true;
		}

		object IEnumerator.Current { get { return null; } }
		bool IEnumerator.MoveNext() { return !done; }
		void IEnumerator.Reset() { }
	}

	public class WWWForm
	{
		readonly List<string> fields = new List<string>();

		public void AddField(string fieldName, string value) { fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value)); }

		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }

		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
	}
}
