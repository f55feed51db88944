// Stand-in for the MediaWikiEngine library, which no package registry serves: only the members
// that Commonplace calls, doing the real work over HTTP.
using System;
using System.Net;
using MediaWikiEngine.Domain;

namespace MediaWikiEngine.Command
{
	public class InteractiveCommand
	{
		private WikiConnection _connection;

		public InteractiveCommand (WikiConnection connection)
		{
			_connection = connection;
		}

		/// <summary>
		/// Reads the page through the wiki's raw view. A 404 answer means the page does not exist;
		/// any other failure throws.
		/// </summary>
		public GetPageResult GetPage (string ns, string title)
		{
			string url = string.Format ("http://{0}{1}?title={2}&action=raw", _connection.Hostname,
				WikiConnection.WikiEndpoint.BaseAddress, Uri.EscapeDataString (ns + ":" + title));
			try
			{
				using (WebClient client = new WebClient ())
				{
					client.Encoding = System.Text.Encoding.UTF8;
					return new GetPageResult (new Page (true, client.DownloadString (url)));
				}
			}
			catch (WebException e)
			{
				HttpWebResponse response = e.Response as HttpWebResponse;
				if (null != response && HttpStatusCode.NotFound == response.StatusCode)
					return new GetPageResult (new Page (false, string.Empty));
				throw;
			}
		}
	}
}
