/*
 * Checks settings end to end against the real config file. The tests cover StoredConfig round
 * trips, how CachedConfig turns stored strings into settings, and how OptionsDialog saves, shows
 * and forgets choices. Dialog controls are reached by their private names, so renaming a control
 * breaks these tests.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Commonplace.Tests
{
	public class ConfigTests
	{
		[Fact]
		public void SavedValuesAndListsSurviveAndUnsetKeysReadEmpty ()
		{
			StoredConfig config = new StoredConfig ();
			config ["username"] = "Alice";
			// Setting null removes the key, so the reloaded config is expected to read it as "".
			config ["password"] = null;
			config.UpdateList ("licenses", new List<string> { "a|A", "b|B" });
			config.Save ();

			// A second instance rereads the file, so these asserts check what Save wrote rather
			// than the first instance's memory.
			StoredConfig read = new StoredConfig ();
			Assert.Equal ("Alice", read ["username"]);
			Assert.Equal ("", read ["password"]);
			// Item order is expected to survive the XML, one item element per entry.
			Assert.Equal (new[] { "a|A", "b|B" }, read.GetList ("licenses"));
			Assert.Empty (read.GetList ("nothing"));
		}

		[Fact]
		public void RefreshAppliesTheRulesOfEachSetting ()
		{
			// The test expects "yes" not to count as on for watching, while an unset autoupdate
			// counts as on.
			Settings.Save ("watchuploads", "yes", "autoupdate", null, "useinfotemplate", "false", "defaultlicense", "Public domain");

			Assert.False (CachedConfig.Instance.WatchPages);
			Assert.True (CachedConfig.Instance.Autoupdate);
			Assert.False (CachedConfig.Instance.UseInfoTemplate);
			Assert.Equal ("Public domain", CachedConfig.Instance.DefaultLicense);
			// Expects exactly these two licence names, in this order, although no licence list is
			// saved here.
			Assert.Equal (new[] { "GNU Free Documentation License", "Public domain" },
				CachedConfig.Instance.Licenses.ConvertAll (l => l.Name));

			Settings.Save ("watchuploads", "true", "autoupdate", "no");
			Assert.True (CachedConfig.Instance.WatchPages);
			Assert.False (CachedConfig.Instance.Autoupdate);
		}

		[Fact]
		public void OptionsDialogSavesTheChoicesAndShowsThemAgain ()
		{
			// Clearing defaultlicense and wiki sets up the dialog's fallbacks: the licence box is
			// expected to show None and the wiki label Wikimedia Commons.
			Settings.Save ("defaultlicense", null, "watchuploads", "false", "autoupdate", "true", "wiki", null);
			using (OptionsDialog dialog = new OptionsDialog ())
			{
				Assert.Equal ("None", Settings.Find<ComboBox> (dialog, "_defaultLicense").Text);
				Settings.Find<CheckBox> (dialog, "_addToWatch").Checked = true;
				Settings.Find<CheckBox> (dialog, "_checkNewVersion").Checked = false;
				Settings.Find<ComboBox> (dialog, "_defaultLicense").Text = "Public domain";
				// SaveConfig only writes the settings; the cache is read again through the
				// explicit Refresh below, as in MainForm's Options handler.
				dialog.SaveConfig ();
			}
			CachedConfig.Instance.Refresh ();
			Assert.Equal ("Public domain", CachedConfig.Instance.DefaultLicense);
			Assert.True (CachedConfig.Instance.WatchPages);

			using (OptionsDialog dialog = new OptionsDialog ())
			{
				Assert.Equal ("Public domain", Settings.Find<ComboBox> (dialog, "_defaultLicense").Text);
				Assert.True (Settings.Find<CheckBox> (dialog, "_addToWatch").Checked);
				Assert.False (Settings.Find<CheckBox> (dialog, "_checkNewVersion").Checked);
				Assert.Equal ("Current wiki: Wikimedia Commons", Settings.Find<Label> (dialog, "_currentWiki").Text);
			}
		}

		[Fact]
		public void ForgetMyLoginClearsUsernameAndPassword ()
		{
			Settings.Save ("username", "Alice", "password", "secret");
			using (OptionsDialog dialog = new OptionsDialog ())
			{
				Label status = Settings.Find<Label> (dialog, "_loginStatus");
				Assert.Equal ("Your login information is currently saved.", status.Text);
				// The click handler is private, so it is invoked through reflection with a null
				// sender.
				typeof (OptionsDialog).GetMethod ("_forgetLogin_Click", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke (dialog, new object[] { null, System.EventArgs.Empty });
				Assert.Equal ("Your login is not saved.", status.Text);
			}
			// A fresh StoredConfig reads the file, showing that the cleared login was saved, not
			// only shown as cleared.
			StoredConfig config = new StoredConfig ();
			Assert.Equal ("", config ["username"]);
			Assert.Equal ("", config ["password"]);
		}
	}
}
