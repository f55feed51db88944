namespace Commonplace.Domain
{
	/// <summary>
	/// One licence line as the wiki's MediaWiki:Licenses page gives it, "template|parameters|label".
	/// </summary>
	public class License
	{
		public static readonly License None = new License (string.Empty, "None");

		public string Data
		{
			get { return _data; }
		}

		/// <summary>
		/// The label after the last "|"; this is what the dropdowns show and what is saved as the
		/// default licence.
		/// </summary>
		public string Name
		{
			get { return _name; }
		}

		string _data;
		string _name;

		public License (string data) : this (data, data.Substring (data.LastIndexOf ('|') + 1))
		{
		}

		private License (string data, string name)
		{
			_data = data;
			_name = name;
		}

		public override string ToString ()
		{
			return Name;
		}
	}
}
