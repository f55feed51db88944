/*
 * Runs the wiki-facing code against loopback listeners: an HTTP server answering the raw
 * MediaWiki:Licenses page, a TCP listener that never accepts, and an XML round trip with no
 * network. Listeners are closed in finally blocks so a failed assertion leaves no port held.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Commonplace.Controller;
using Commonplace.Domain;
using Xunit;

namespace Commonplace.Tests
{
	public class WikiTests
	{
		[Fact]
		public void LicencesAreReadFromTheWikisLicensesPage ()
		{
			// Port 0 lets the system pick a free port; the probe is stopped so HttpListener can
			// take it.
			TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
			probe.Start ();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop ();

			HttpListener wiki = new HttpListener ();
			wiki.Prefixes.Add (string.Format ("http://127.0.0.1:{0}/", port));
			wiki.Start ();
			new Thread (() => {
				while (wiki.IsListening)
				{
					HttpListenerContext context;
					// Closing the listener makes GetContext throw, which ends this background
					// thread.
					try { context = wiki.GetContext (); } catch (Exception) { return; }
					bool found = context.Request.Url.AbsolutePath == "/w/index.php"
						&& context.Request.QueryString ["title"] == "MediaWiki:Licenses"
						&& context.Request.QueryString ["action"] == "raw";
					// Only starred lines with a bar become licenses, Name being the text after the
					// last bar: "self|cc-by-sa-4.0|Own work, CC BY-SA 4.0" gives "Own work, CC
					// BY-SA 4.0", while "* Own work" is left out.
					byte[] page = Encoding.UTF8.GetBytes ("Pick one:\n* Own work\n** GFDL|GNU Free Documentation License\n** self|cc-by-sa-4.0|Own work, CC BY-SA 4.0\n* PD-old|Public domain\n");
					context.Response.StatusCode = found ? 200 : 404;
					context.Response.OutputStream.Write (page, 0, page.Length);
					context.Response.Close ();
				}
			}) { IsBackground = true }.Start ();

			try
			{
				WikiConnectionConfig config = new WikiConnectionConfig (string.Format (
					"<wiki name=\"Local\"><hostname>127.0.0.1:{0}</hostname><basepath>/w/index.php</basepath></wiki>", port));
				var licenses = LicenseLoader.LoadLicenses (config);
				Assert.Equal (new[] { "GFDL|GNU Free Documentation License", "self|cc-by-sa-4.0|Own work, CC BY-SA 4.0", "PD-old|Public domain" },
					licenses.ConvertAll (l => l.Data));
				Assert.Equal ("GNU Free Documentation License", licenses [0].Name);
				Assert.Equal ("Own work, CC BY-SA 4.0", licenses [1].Name);

				config.BasePath = "/missing/index.php";
				// The 404 still carries the page body, so the empty result shows the status alone
				// decides.
				Assert.Empty (LicenseLoader.LoadLicenses (config));
			}
			finally
			{
				wiki.Close ();
			}
		}

		[Fact]
		public void UpdateCheckReadsNoVersionDocumentOverPlainHttp ()
		{
			TcpListener server = new TcpListener (IPAddress.Loopback, 0);
			server.Start ();
			try
			{
				AutoUpdate update = new AutoUpdate ();
				// The check address is a private static field, so reflection sets it on a null
				// target.
				typeof (AutoUpdate).GetField ("_autoupdateCheckLocation", BindingFlags.NonPublic | BindingFlags.Static)
					.SetValue (null, string.Format ("http://127.0.0.1:{0}/version.xml", ((IPEndPoint)server.LocalEndpoint).Port));
				update.GetNewFile ();
				Thread.Sleep (4000);
				// After four seconds no connection may be waiting, so the check must not contact a
				// plain-http address.
				Assert.False (server.Pending ());
			}
			finally
			{
				server.Stop ();
			}
		}

		[Fact]
		public void WikiConnectionReadsBackItsOwnXml ()
		{
			WikiConnectionConfig config = new WikiConnectionConfig ();
			config.Name = "Local & test";
			config.Hostname = "localhost:8080";
			// The "&" in the name must survive the XML round trip, and an unset base path reads
			// back as "/w/index.php".
			WikiConnectionConfig read = new WikiConnectionConfig (config.ToString ());
			Assert.Equal ("Local & test", read.Name);
			Assert.Equal ("localhost:8080", read.Hostname);
			Assert.Equal ("/w/index.php", read.BasePath);
		}
	}
}
