/*
 * Fetches the wiki's Licenses page through MediaWikiEngine and turns each line that contains a
 * pipe into a License. When the page does not exist, it returns an empty list.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Collections.Generic;

using Commonplace.Domain;
using MediaWikiEngine;
using MediaWikiEngine.Command;
using MediaWikiEngine.Domain;

namespace Commonplace.Controller
{
	public class LicenseLoader
	{
		public static List<Commonplace.Domain.License> LoadLicenses( WikiConnectionConfig config )
		{
			List<Commonplace.Domain.License> licenses = new List<Commonplace.Domain.License>();
			WikiConnection.WikiEndpoint.BaseAddress = config.BasePath;
			WikiConnection conn = new WikiConnection( config.Hostname );
			InteractiveCommand cmd = new InteractiveCommand( conn );
			
			// Request page and read it.
			GetPageResult r = cmd.GetPage( "MediaWiki", "Licenses" );
			if( !r.Page.Exists )
				return licenses;
			
			// Leading asterisks and spaces are optional and the match is unanchored, but the line
			// needs text on both sides of a '|': '* cc-by|Attribution' captures
			// 'cc-by|Attribution', and lines without a pipe are skipped.
			string lpat = @"\**\s*(?<license>.+\|.+)";
			StringReader sr = new StringReader( r.Page.WikiMarkup );
			string s = String.Empty;
			while( null != ( s = sr.ReadLine() ) )
			{
				Match lm = Regex.Match( s, lpat );
				if( lm.Success && lm.Groups["license"].Success )
				{
					Commonplace.Domain.License l = new Commonplace.Domain.License( lm.Groups["license"].Value );
					licenses.Add( l );
				}
			}
			
			return licenses;
		}
	}
}
