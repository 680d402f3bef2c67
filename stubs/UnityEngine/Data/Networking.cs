// Stand-in for the Unity engine: UnityEngine.Networking. Requests are real HTTP, made at once on the calling thread,
// with scheme, host and port rewritten to FILL_WEB_BASE_URL (default http://127.0.0.1:8080).
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		string url;

		public DownloadHandler downloadHandler { get; set; }
		public long responseCode { get; private set; }
		public bool isNetworkError { get; private set; }
		public bool isHttpError => responseCode >= 400;

		public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri, downloadHandler = new DownloadHandler() };

		public UnityWebRequestAsyncOperation Send()
		{
			try
			{
				var baseUri = new Uri(System.Environment.GetEnvironmentVariable("FILL_WEB_BASE_URL") ?? "http://127.0.0.1:8080");
				var target = new UriBuilder(url) { Scheme = baseUri.Scheme, Host = baseUri.Host, Port = baseUri.Port }.Uri;
				using (var response = client.Send(new HttpRequestMessage(HttpMethod.Get, target)))
				{
					var body = new MemoryStream();
					response.Content.ReadAsStream().CopyTo(body);
					responseCode = (long)response.StatusCode;
					downloadHandler?.Receive(body.ToArray());
				}
			}
			catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException || e is UriFormatException || e is IOException)
			{
				isNetworkError = true;
			}
			return new UnityWebRequestAsyncOperation();
		}

		// Nothing native is held here: the request lets go of its download handler, as Unity's does.
		public void Dispose()
		{
			downloadHandler = null;
		}
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		internal UnityWebRequestAsyncOperation()
		{
			Complete();
		}
	}

	public class DownloadHandler
	{
		protected byte[] data;

		public string text => data == null ? null : Encoding.UTF8.GetString(data);

		internal virtual void Receive(byte[] bytes)
		{
			data = bytes;
		}
	}

	public class DownloadHandlerTexture : DownloadHandler
	{
		Texture2D content;

		public DownloadHandlerTexture(bool readable)
		{
		}

		public Texture2D texture => content ?? (content = MakeTexture());

		// A placeholder texture of the PNG's size (1x1 when the data is no PNG).
		Texture2D MakeTexture()
		{
			bool png = data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
			return png ? new Texture2D(ReadInt(16), ReadInt(20)) : new Texture2D(1, 1);
		}

		int ReadInt(int at) => data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
	}
}
