/*
 * Fetches version data over HTTP through one WebClient that uses the system proxy and default
 * credentials. RequestVersionInfo starts an asynchronous download tagged WebResultType.Version,
 * and the completion handler forwards the text or error as a WebResult through ResultReceived.
 */
using Shared.Core;
using Ui.Models;
using System;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Text;
using Ui.Constants;

namespace Ui.Network
{
	internal class WebClientService : IDisposable
	{
		internal event EventHandler<Common.EventArgs.EventArgs<WebResult>> ResultReceived;

		private readonly WebClient webClient;

		protected void OnResultReceived(WebResult result)
		{
			ResultReceived?.Invoke(this, new Common.EventArgs.EventArgs<WebResult>(result));
		}

		internal WebClientService()
		{
			IWebProxy proxy = null;
			try
			{
				// If the system proxy cannot be read, the failure is only logged and the client
				// gets a null proxy.
				proxy = WebRequest.GetSystemWebProxy();
				proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
			}
			catch (Exception exception)
			{
				Logger.Log(exception, Logger.Level.Warning, "");
			}

			WebClient client = new WebClient();
			client.Proxy = proxy;
			client.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
			client.Encoding = Encoding.UTF8;
			client.UseDefaultCredentials = true;
			webClient = client;
		}

		private void OnDownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
		{
			// Unsubscribes after each completion, so every request must subscribe again.
			webClient.DownloadStringCompleted -= OnDownloadStringCompleted;

			if (e.Cancelled)
			{
				return;
			}

			WebResult result;
			if (e.Error != null)
			{
				// UserState carries the WebResultType passed to DownloadStringAsync.
				result = new WebResult(e.Error, (WebResultType)e.UserState);
			}
			else
			{
				result = new WebResult(e.Result, (WebResultType)e.UserState);
			}

			OnResultReceived(result);
		}

		internal void RequestVersionInfo()
		{
			// Removing before adding leaves exactly one subscription even after repeated calls.
			webClient.DownloadStringCompleted -= OnDownloadStringCompleted;
			webClient.DownloadStringCompleted += OnDownloadStringCompleted;

			// No version address configured: there is nothing to ask.
			if (string.IsNullOrEmpty(PMConstants.GetVersionUrl()))
			{
				return;
			}

			string url = PMConstants.GetVersionUrl() + GetCacheBuster();
			Logger.LogInfo(string.Format("{0}", url));

			webClient.DownloadStringAsync(new Uri(url), WebResultType.Version);
		}

		private static string GetCacheBuster()
		{
			// Appends a random query such as "?12345" so each request URL differs.
			return "?" + new Random().Next();
		}

		internal bool IsUrlReachable(Uri uri)
		{
			try
			{
				OpenUrl(uri);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		internal void OpenUrl(Uri uri)
		{
			// OpenRead throws on failure, so opening and closing the stream serves as a
			// reachability probe.
			using (Stream stream = webClient.OpenRead(uri))
			{
			}
		}

		public void Dispose()
		{
			webClient?.Dispose();
		}
	}
}
