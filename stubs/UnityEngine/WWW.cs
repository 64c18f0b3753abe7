// Stands in for UnityEngine.WWW: a real GET, through HttpClient for http(s) and from disk for file URLs.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<string> task;

		public WWW(string url)
		{
			Uri uri;
			if (Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile) task = Task.Run(() => File.ReadAllText(uri.LocalPath, Encoding.UTF8));
			else task = Task.Run(async () =>
			{
				using (HttpResponseMessage r = await client.GetAsync(url))
				{
					r.EnsureSuccessStatusCode();
					return await r.Content.ReadAsStringAsync();
				}
			});
		}

		/// <summary>A coroutine that yields this WWW resumes once it is true. Asked while loading, it waits up to a frame's 0.02 s
		/// of real time, as a frame lasts in the engine, so the host's frames don't outrun the download and the game's time-outs.</summary>
		public bool isDone { get { return ((IAsyncResult)task).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(Time.Frame)); } }
		/// <summary>Null while loading and on success; the failure's message otherwise.</summary>
		public string error
		{
			get
			{
				if (!task.IsCompleted || task.Status == TaskStatus.RanToCompletion) return null;
				return task.Exception != null ? task.Exception.GetBaseException().Message : "cancelled";
			}
		}
		public string text { get { return task.Status == TaskStatus.RanToCompletion ? task.Result : ""; } }
	}
}
