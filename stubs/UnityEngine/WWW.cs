// Stands in for UnityEngine.WWW: a real GET, through HttpClient for http(s) and from disk for file URLs.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<byte[]> task;
		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			Uri uri;
			if (Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile) task = Task.Run(() => File.ReadAllBytes(uri.LocalPath));
			else task = Task.Run(async () =>
			{
				using (HttpResponseMessage r = await client.GetAsync(url))
				{
					r.EnsureSuccessStatusCode();
					return await r.Content.ReadAsByteArrayAsync();
				}
			});
		}

		public bool isDone { get { return task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		/// <summary>Null on success; the failure's message otherwise (or while still loading, null).</summary>
		public string error
		{
			get
			{
				if (!task.IsCompleted || task.Status == TaskStatus.RanToCompletion) return null;
				Exception e = task.Exception != null ? task.Exception.GetBaseException() : null;
				return e != null ? e.Message : "cancelled";
			}
		}
		public byte[] bytes { get { return task.Status == TaskStatus.RanToCompletion ? task.Result : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public void Dispose() { }
	}
}
