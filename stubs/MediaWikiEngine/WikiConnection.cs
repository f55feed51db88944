// Stand-in for the MediaWikiEngine library, which no package registry serves: only the members
// that Commonplace calls, doing the real work over HTTP.
namespace MediaWikiEngine
{
	/// <summary>
	/// A connection to the wiki on one host (a "host:port" form is taken too).
	/// </summary>
	public class WikiConnection
	{
		/// <summary>
		/// Shared by every connection: the path of the wiki's index.php on each host.
		/// </summary>
		public static class WikiEndpoint
		{
			public static string BaseAddress = "/w/index.php";
		}

		public string Hostname
		{
			get { return _hostname; }
		}

		private string _hostname;

		public WikiConnection (string hostname)
		{
			_hostname = hostname;
		}
	}
}
