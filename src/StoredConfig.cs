/*
 * Keeps settings as string values and string lists in two dictionaries keyed by name. They are
 * loaded from config.xml under the user's application-data folder when an instance is constructed,
 * and Save writes them back whole. Changes stay in memory until Save, and an instance never
 * rereads the file, so another instance sees the changes only if it is created after the save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Commonplace
{
	/// <summary>
	/// The saved settings: named values and named lists, read from and written to a plain XML file
	/// in the program's folder under the user's application data.
	/// </summary>
	public class StoredConfig
	{
		/// <summary>
		/// Static, so every instance reads and writes the same file.
		/// </summary>
		private static string _path = Path.Combine (Path.Combine (
			Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData), "Commonplace"), "config.xml");

		private Dictionary<string, string> _values = new Dictionary<string, string> ();
		private Dictionary<string, List<string>> _lists = new Dictionary<string, List<string>> ();

		public StoredConfig ()
		{
			// With no file yet, both dictionaries stay empty and every key reads as empty.
			if (!File.Exists (_path))
				return;

			XmlDocument xmldoc = new XmlDocument ();
			// A null resolver keeps the loader from fetching any external entity or DTD the file
			// refers to.
			xmldoc.XmlResolver = null;
			xmldoc.Load (_path);
			foreach (XmlElement value in xmldoc.SelectNodes ("/config/value"))
				_values [value.GetAttribute ("name")] = value.InnerText;
			foreach (XmlElement list in xmldoc.SelectNodes ("/config/list"))
			{
				List<string> items = new List<string> ();
				foreach (XmlElement item in list.SelectNodes ("item"))
					items.Add (item.InnerText);
				_lists [list.GetAttribute ("name")] = items;
			}
		}

		/// <summary>
		/// An unset key reads as ""; setting null removes the key.
		/// </summary>
		public string this [string name]
		{
			get
			{
				string value;
				return _values.TryGetValue (name, out value) ? value : string.Empty;
			}
			set
			{
				if (null == value)
					_values.Remove (name);
				else
					_values [name] = value;
			}
		}

		public List<string> GetList (string name)
		{
			List<string> list;
			// Returns a copy, so a caller can change it without affecting the stored list until
			// UpdateList; an unknown name gives a new empty list.
			return _lists.TryGetValue (name, out list) ? new List<string> (list) : new List<string> ();
		}

		public void UpdateList (string name, List<string> list)
		{
			// Stores a copy, so later changes to the caller's list are not saved.
			_lists [name] = new List<string> (list);
		}

		public void Save ()
		{
			XmlDocument xmldoc = new XmlDocument ();
			// The file is rebuilt from memory on each save, so keys removed from the dictionaries
			// also disappear from it.
			xmldoc.AppendChild (xmldoc.CreateElement ("config"));
			foreach (KeyValuePair<string, string> pair in _values)
				AppendNamed (xmldoc, "value", pair.Key).InnerText = pair.Value;
			foreach (KeyValuePair<string, List<string>> pair in _lists)
			{
				XmlElement list = AppendNamed (xmldoc, "list", pair.Key);
				foreach (string item in pair.Value)
					list.AppendChild (xmldoc.CreateElement ("item")).InnerText = item;
			}

			// Creates the folder on first save; it does nothing when the folder already exists.
			Directory.CreateDirectory (Path.GetDirectoryName (_path));
			xmldoc.Save (_path);
		}

		private static XmlElement AppendNamed (XmlDocument xmldoc, string element, string name)
		{
			XmlElement node = xmldoc.CreateElement (element);
			node.SetAttribute ("name", name);
			xmldoc.DocumentElement.AppendChild (node);
			return node;
		}
	}
}
