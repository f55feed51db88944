/*
 * Drives the main window through AddFiles and ApplyBulk, then inspects the DetailList it holds,
 * found by the control name "_detailList". Each test first writes saved settings through
 * Settings.Save, because new records take their default license and watch flag from that shared
 * configuration.
 */
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Commonplace.Domain;
using Xunit;

namespace Commonplace.Tests
{
	public class MainFormTests
	{
		[Fact]
		public void AddFilesMakesRecordsByTypeAndNamesTheSkippedOnes ()
		{
			Settings.Save ("defaultlicense", "Public domain", "watchuploads", "true");
			string folder = Path.Combine (Path.GetTempPath (), "commonplace-add");
			Directory.CreateDirectory (folder);
			string png = Path.Combine (folder, "photo.png");
			string broken = Path.Combine (folder, "broken.png");
			string text = Path.Combine (folder, "notes.txt");
			using (Bitmap bitmap = new Bitmap (40, 30))
				bitmap.Save (png);
			File.WriteAllText (broken, "not an image");

			using (MainForm window = new MainForm ())
			{
				DetailList list = Settings.Find<DetailList> (window, "_detailList");
				// Only the damaged image and the text file come back as skipped; song.ogg, never
				// written to disk, is still accepted.
				Assert.Equal (new[] { broken, text },
					window.AddFiles (new[] { png, broken, Path.Combine (folder, "song.ogg"), text }));
				Assert.Equal (new[] { typeof (ImageDetailRecord), typeof (AudioDetailRecord) },
					list.Details.ConvertAll (r => r.GetType ()));
				Assert.Equal (2, list.DetailControls.Count);
				Assert.Equal ("Public domain", list.Details [0].License);
				Assert.True (list.Details [1].Watch);
			}
		}

		[Fact]
		public void BulkApplyKeepsEmptyFieldsAndNumbersTheNames ()
		{
			Settings.Save ("watchuploads", "false");
			using (MainForm window = new MainForm ())
			{
				DetailList list = Settings.Find<DetailList> (window, "_detailList");
				window.AddFiles (new[] { "a.pdf", "b.svg" });
				DetailRecord first = list.Details [0];
				first.Description = "Kept";
				FileDetailRecord bulk = new FileDetailRecord ();
				bulk.Name = "Trip";
				bulk.Author = "Alice";
				bulk.Watch = true;

				// With the No answer the bulk name must not reach the first record, which keeps
				// its empty name.
				window.ApplyBulk (bulk, true, ActionResultForm.ActionResult.No);
				Assert.Equal ("", first.Name);

				// Names gain a running number from 1 in list order, the empty bulk description
				// leaves "Kept" alone, and with false here the watch flag stays off.
				window.ApplyBulk (bulk, false, ActionResultForm.ActionResult.Yes);
				Assert.Equal (new[] { "Trip 1", "Trip 2" }, list.Details.ConvertAll (r => r.Name));
				Assert.Equal ("Kept", first.Description);
				Assert.Equal ("Alice", list.Details [1].Author);
				Assert.False (first.Watch);
				// The numbered name must also show in the record's open panel.
				Assert.Equal ("Trip 1", Settings.Find<TextBox> (list.DetailControls [0], "_name").Text);

				window.ApplyBulk (bulk, true, ActionResultForm.ActionResult.Yes);
				Assert.True (first.Watch);
			}
		}
	}
}
