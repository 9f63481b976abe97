// Stand-in for UnityEngine.WWW: a real HTTP GET with HttpClient; a coroutine waits on it, and
// with no network `error` is set as Unity sets it.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> m_task;
		public WWW(string url)
		{
			this.url = url;
			m_task = s_client.GetStringAsync(url);
		}
		public string url { get; private set; }
		/// <summary>Done once the answer or the failure has come; the frame loop does not wait longer.</summary>
		public bool isDone { get { return m_task.IsCompleted; } }
		public string text { get { try { m_task.Wait(TimeSpan.FromSeconds(10)); } catch (AggregateException) { } return m_task.IsCompletedSuccessfully ? m_task.Result : ""; } }
		public string error
		{
			get
			{
				try { m_task.Wait(TimeSpan.FromSeconds(10)); } catch (AggregateException) { }
				return m_task.IsFaulted ? m_task.Exception.InnerException.Message : m_task.IsCompleted ? null : "timeout";
			}
		}
		public AssetBundle assetBundle { get { return null; } }
		public void Dispose() { }
	}
}
