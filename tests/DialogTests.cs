/*
 * Drives BulkPopulatePopup and ActionResultForm through their named child controls and checks the
 * values MainForm's bulk edit receives from them.
 */
using System.Windows.Forms;
using Commonplace.Domain;
using Xunit;

namespace Commonplace.Tests
{
	public class DialogTests
	{
		[Fact]
		public void BulkPopupGivesTickedFieldsOnly ()
		{
			Settings.Save ("defaultlicense", "Public domain");
			using (BulkPopulatePopup popup = new BulkPopulatePopup ())
			{
				Settings.Find<CheckBox> (popup, "_useName").Checked = true;
				Settings.Find<TextBox> (popup, "_name").Text = "Trip";
				Settings.Find<CheckBox> (popup, "_useSource").Checked = true;
				Settings.Find<TextBox> (popup, "_source").Text = "Own work";
				// Unticking Source after typing is expected to drop its text from the bulk record,
				// so only ticked fields count.
				Settings.Find<CheckBox> (popup, "_useSource").Checked = false;
				// Before _useLicense is ticked the licence reads empty; once ticked, it is
				// expected to take the saved default licence.
				Assert.Equal ("", popup.BulkRecord.License);
				Settings.Find<CheckBox> (popup, "_useLicense").Checked = true;
				// WatchSet stays false until _watch is ticked, so an untouched box leaves every
				// record's watch flag alone in ApplyBulk.
				Assert.False (popup.WatchSet);
				Settings.Find<CheckBox> (popup, "_watch").Checked = true;

				FileDetailRecord bulk = popup.BulkRecord;
				Assert.Equal ("Trip", bulk.Name);
				Assert.Equal ("", bulk.Source);
				Assert.Equal ("Public domain", bulk.License);
				Assert.True (popup.WatchSet);
				Assert.True (bulk.Watch);
			}
		}

		[Theory]
		[InlineData ("_yesAll", ActionResultForm.ActionResult.Yes)]
		[InlineData ("_noAll", ActionResultForm.ActionResult.No)]
		[InlineData ("_oneByOne", ActionResultForm.ActionResult.OneByOne)]
		[InlineData (null, ActionResultForm.ActionResult.No)]
		public void ActionResultFormAnswersWithTheButtonClicked (string button, ActionResultForm.ActionResult expected)
		{
			using (ActionResultForm form = new ActionResultForm ())
			{
				form.Show ();
				// Closing without a button is expected to answer No, which ApplyBulk treats as
				// changing nothing.
				if (null == button)
					form.Close ();
				else
					Settings.Find<Button> (form, button).PerformClick ();
				// Each button is expected to hide the form as well as set Result.
				Assert.False (form.Visible);
				Assert.Equal (expected, form.Result);
			}
		}
	}
}
