/*
 * Checks the record side on its own: picking a record type from a file extension, scaling a loaded
 * image, keeping DetailList's records and panels in the same order, and the two-way link between a
 * record and the panel it creates. Controls are reached by their names through Settings.Find, so
 * renaming one breaks these lookups.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Commonplace.Controller;
using Commonplace.Domain;
using Xunit;

namespace Commonplace.Tests
{
	public class RecordTests
	{
		[Fact]
		public void FileTypeComesFromTheExtensionWhateverItsCase ()
		{
			// The extension match ignores case; an extension with no known record type throws
			// ArgumentException.
			Assert.Equal (typeof (ImageDetailRecord), FileTypeRecognizer.Instance.GetFileType ("a/Photo.JPG"));
			Assert.Equal (typeof (AudioDetailRecord), FileTypeRecognizer.Instance.GetFileType ("song.Ogg"));
			Assert.Equal (typeof (FileDetailRecord), FileTypeRecognizer.Instance.GetFileType ("map.svg"));
			Assert.Throws<ArgumentException> (() => FileTypeRecognizer.Instance.GetFileType ("notes.txt"));
		}

		[Fact]
		public void LargeImageIsScaledToFitTheBounds ()
		{
			string path = Path.Combine (Path.GetTempPath (), "commonplace-wide.png");
			using (Bitmap bitmap = new Bitmap (1000, 600))
				bitmap.Save (path, ImageFormat.Png);

			ImageDetailRecord record = new ImageDetailRecord ();
			record.Filename = path;
			// A 1000 by 600 bitmap comes back at 250 by 150: both sides divided by four, so the
			// 5:3 ratio holds.
			Assert.Equal (new Size (250, 150), record.Image.Size);
		}

		[Fact]
		public void ListAndPanelsStayInStep ()
		{
			using (Form form = new Form ())
			{
				DetailList list = new DetailList ();
				form.Controls.Add (list);
				form.Show ();
				FileDetailRecord[] records = new FileDetailRecord[4];
				for (int i = 0; i < records.Length; i++)
				{
					records [i] = new FileDetailRecord ();
					records [i].Filename = "file" + i + ".pdf";
					list.AddFile (records [i]);
				}

				// Removing through a panel's own button and through the list must leave the same
				// state: records 0 and 2, with panels in that order and 180 pixels apart.
				Settings.Find<Button> (list.DetailControls [1], "_remove").PerformClick ();
				list.Remove (records [3]);
				Assert.Equal (new DetailRecord[] { records [0], records [2] }, list.Details);
				Assert.Equal (list.Details, list.DetailControls.Select (c => c.Detail));
				Assert.Equal (180, list.DetailControls [1].Top - list.DetailControls [0].Top);

				VScrollPanel panel = Settings.Find<VScrollPanel> (list, "_displayPanel");
				// A child twice the panel's width must still leave the horizontal scroll bar
				// hidden.
				panel.Controls.Add (new Button { Width = panel.ClientSize.Width * 2 });
				Assert.False (panel.HorizontalScroll.Visible);

				list.ClearFiles ();
				Assert.Empty (list.Details);
				Assert.Empty (list.DetailControls);
			}
		}

		[Fact]
		public void PanelEditsGoIntoTheRecordAndRecordChangesShow ()
		{
			FileDetailRecord record = new FileDetailRecord ();
			record.Filename = Path.Combine ("photos", "river.pdf");
			using (DetailControl panel = record.CreateDetailControl ())
			{
				// The label shows only the file name without its folder; the edits below reach the
				// record at once, with no save step.
				Assert.Equal ("river.pdf", Settings.Find<Label> (panel, "_file").Text);
				Settings.Find<TextBox> (panel, "_description").Text = "A river";
				Settings.Find<ComboBox> (panel, "_license").Text = "Public domain";
				Settings.Find<CheckBox> (panel, "_watch").Checked = true;
				Assert.Equal ("A river", record.Description);
				Assert.Equal ("Public domain", record.License);
				Assert.True (record.Watch);

				// Setting a record property updates the open panel too.
				record.Author = "Alice";
				Assert.Equal ("Alice", Settings.Find<TextBox> (panel, "_author").Text);
			}
		}
	}
}
