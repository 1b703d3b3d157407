// Stand-in for Unity's WWW: a real HTTP GET with HttpClient (which honours http_proxy), or a file:// read.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		private static readonly HttpClient _client = new HttpClient();

		private volatile bool _isDone;
		private volatile float _progress;
		private byte[] _bytes = new byte[0];
		private string _error;

		public WWW(string url)
		{
			this.url = url;
			Task.Run(() => fetch(url));
		}

		public string url { get; private set; }
		public bool isDone { get { return _isDone; } }
		public float progress { get { return _progress; } }
		public string error { get { return _isDone ? _error : null; } }
		public byte[] bytes { get { return _isDone ? _bytes : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		private async Task fetch(string address)
		{
			try
			{
				if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
					_bytes = File.ReadAllBytes(new Uri(address).LocalPath);
				else
				{
					using (HttpResponseMessage response = await _client.GetAsync(address, HttpCompletionOption.ResponseHeadersRead))
					{
						if (!response.IsSuccessStatusCode)
							throw new Exception((int)response.StatusCode + " " + response.ReasonPhrase);
						long total = response.Content.Headers.ContentLength ?? -1;
						MemoryStream body = new MemoryStream();
						using (Stream stream = await response.Content.ReadAsStreamAsync())
						{
							byte[] buffer = new byte[16384];
							int read;
							while ((read = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
							{
								body.Write(buffer, 0, read);
								if (total > 0)
									_progress = Math.Min(0.99f, (float)body.Length / total);
							}
						}
						_bytes = body.ToArray();
					}
				}
			}
			catch (Exception e)
			{
				_error = e.Message;
			}
			_progress = 1;
			_isDone = true;
		}
	}
}
