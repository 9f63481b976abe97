// Stand-in for UnityEngine.WWW: a real HTTP GET with HttpClient; a coroutine waits on it, and
// with no network its text is empty.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> m_task;
		public WWW(string url) { m_task = s_client.GetStringAsync(url); }
		/// <summary>Done once the answer or the failure has come; the frame loop does not wait longer.</summary>
		public bool isDone { get { return m_task.IsCompleted; } }
		public string text { get { try { m_task.Wait(TimeSpan.FromSeconds(10)); } catch (AggregateException) { } return m_task.IsCompletedSuccessfully ? m_task.Result : ""; } }
		public AssetBundle assetBundle { get { return null; } }
	}
}
