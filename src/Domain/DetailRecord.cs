/*
 * Holds one file's editable upload fields, all strings starting empty except the watch flag, and
 * tells listeners through Updated after every assignment. Every setter raises Updated even when
 * the value is unchanged.
 */
using System;

namespace Commonplace.Domain
{
	/// <summary>
	/// The details of one file to be put on the wiki. Every change raises Updated.
	/// </summary>
	public abstract class DetailRecord
	{
		public event EventHandler Updated;

		public string Filename
		{
			get { return _filename; }
			// The field is stored before OnUpdated, so listeners read the new value.
			set { _filename = value; OnUpdated (); }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; OnUpdated (); }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; OnUpdated (); }
		}

		public string Source
		{
			get { return _source; }
			set { _source = value; OnUpdated (); }
		}

		public string Author
		{
			get { return _author; }
			set { _author = value; OnUpdated (); }
		}

		public string Date
		{
			get { return _date; }
			set { _date = value; OnUpdated (); }
		}

		public string Categories
		{
			get { return _categories; }
			set { _categories = value; OnUpdated (); }
		}

		/// <summary>
		/// The licence's name, as the dropdowns show it.
		/// </summary>
		public string License
		{
			get { return _license; }
			set { _license = value; OnUpdated (); }
		}

		public bool Watch
		{
			get { return _watch; }
			set { _watch = value; OnUpdated (); }
		}

		/// <summary>
		/// Fields start empty rather than null, so ShowText and the empty-field checks in ApplyBulk
		/// see "" for an unset field.
		/// </summary>
		string _filename = string.Empty;
		string _name = string.Empty;
		string _description = string.Empty;
		string _source = string.Empty;
		string _author = string.Empty;
		string _date = string.Empty;
		string _categories = string.Empty;
		string _license = string.Empty;
		bool _watch = false;

		/// <summary>
		/// Each subclass chooses the panel that edits it; FileDetailRecord returns a plain
		/// DetailControl.
		/// </summary>
		public abstract DetailControl CreateDetailControl ();

		/// <summary>
		/// Virtual so a subclass can act on a change; the null check skips raising when nothing
		/// subscribes.
		/// </summary>
		protected virtual void OnUpdated ()
		{
			if (null != Updated)
				Updated (this, EventArgs.Empty);
		}
	}
}
