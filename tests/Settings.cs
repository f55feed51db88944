/*
 * The assembly attribute runs tests one at a time, since every test writes the same stored
 * configuration and reloads the shared cache.
 */
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Commonplace.Tests
{
	/// <summary>
	/// Writes saved settings as the options dialog would, then reloads the shared cache.
	/// </summary>
	static class Settings
	{
		/// <summary>
		/// Arguments alternate key then value, so an odd count reads past the end; the licenses
		/// list is rewritten on every call.
		/// </summary>
		public static void Save (params string[] pairs)
		{
			StoredConfig config = new StoredConfig ();
			for (int i = 0; i < pairs.Length; i += 2)
				config [pairs [i]] = pairs [i + 1];
			config.UpdateList ("licenses", new System.Collections.Generic.List<string> { "GFDL|GNU Free Documentation License", "PD|Public domain", "no bar" });
			config.Save ();
			CachedConfig.Instance.Refresh ();
		}

		public static T Find<T> (System.Windows.Forms.Control parent, string name) where T : System.Windows.Forms.Control
		{
			// Searches all descendants and takes the first match; a missing name throws on the
			// empty result.
			return (T)parent.Controls.Find (name, true) [0];
		}
	}
}
