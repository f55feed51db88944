/*
 * Holds one process-wide copy of the application settings, read from StoredConfig when the type is
 * first used and again on each Refresh call. LoadConfig turns the stored strings into typed
 * fields, and the read-only properties hand those fields out, so callers see changes saved
 * elsewhere only after Refresh.
 */
using System;
using System.Collections.Generic;
using Commonplace.Domain;

namespace Commonplace
{
	public class CachedConfig
	{
		#region Properties
        public bool WatchPages
		{
			get { return _addToWatch; }
		}


		public string DefaultLicense
		{
			get { return _defaultLicense; }
		}

		public bool HasDefaultLicense
		{
			get { return string.Empty != _defaultLicense; }
		}

        public bool UseInfoTemplate
		{
			get { return _useInfoTemplate; }
		}

        public bool Autoupdate
		{
			get { return _checkNewVersion; }
		}

		public WikiConnectionConfig WikiConnection
		{
			get { return _wikiConfig; }
		}

		/// <summary>
		/// Returns the license options.
		/// </summary>
		public List<License> Licenses
		{
			get { return _licenses; }
		}
		#endregion
    
		#region Construction
		/// <summary>
		/// Created eagerly at type initialization, so the constructor's LoadConfig has run before
		/// the first Instance access returns.
		/// </summary>
		static CachedConfig _instance = new CachedConfig();
		public static CachedConfig Instance
		{
			get { return _instance; }
		}

		string _defaultLicense = string.Empty;
		bool _addToWatch = false;
		bool _checkNewVersion = true;
		List<License> _licenses = new List<License> ();
		bool _useInfoTemplate = true;
		WikiConnectionConfig _wikiConfig = new WikiConnectionConfig ();

		private CachedConfig ()
		{
			LoadConfig ();
		}
		#endregion

		#region Methods
		public void Refresh ()
		{
			LoadConfig ();
		}

		private void LoadConfig ()
		{
			StoredConfig config = new StoredConfig ();

			List<string> licenseStrings = config.GetList ("licenses");
			_licenses.Clear ();
			foreach (string licenseString in licenseStrings)
			{
				// Entries without a '|' are dropped rather than passed to the License constructor.
				if (licenseString.Contains ("|"))
					_licenses.Add (new Domain.License (licenseString));
			}

			string watch = config ["watchuploads"];
			string license = config ["defaultlicense"];
			string infoTemplate = config ["useinfotemplate"];
			string autoupdate = config ["autoupdate"];
			string wikiConfigEncoded = config ["wiki"];
			// An empty value keeps the current connection, so a Refresh after the entry is cleared
			// still reports the previously loaded wiki.
			if (string.Empty != wikiConfigEncoded)
				_wikiConfig = new Domain.WikiConnectionConfig (wikiConfigEncoded);


			// Defaults differ per flag: watching is on only for exactly "true", the info template
			// is off only for exactly "false", and update checks stay on for an empty value or
			// "true".
			if ("true" == watch)
				_addToWatch = true;
			else
				_addToWatch = false;

			if ("false" == infoTemplate)
				_useInfoTemplate = false;
			else
				_useInfoTemplate = true;

			if ("" == autoupdate || "true" == autoupdate)
				_checkNewVersion = true;
			else
				_checkNewVersion = false;

			if (license.Length > 0)
				_defaultLicense = license;
			else
				_defaultLicense = string.Empty;
		}
		#endregion
	}
}
