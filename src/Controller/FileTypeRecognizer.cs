/*
 * Maps a file's extension to the record type that describes it, to a MIME type, and to an
 * open-file dialog filter, all through one shared instance. The three lists cover the same sixteen
 * extensions, so adding a format means changing GetFileType, GetMimeType and FileSelectionMask
 * together.
 */
using System;
using System.IO;
using System.Text;

using Commonplace.Domain;

namespace Commonplace.Controller
{
	public class FileTypeRecognizer
	{
		#region Singleton operations
		public static FileTypeRecognizer Instance
		{
			get
			{
				return _instance;
			}
		}
		
		/// <summary>
		/// Protected so outside code goes through Instance, which the static field initializer
		/// creates once.
		/// </summary>
		protected FileTypeRecognizer()
		{
			
		}
		#endregion

		#region Operations
		/// <summary>
		/// Throws ArgumentException when the extension is unknown or absent, as for 'notes.txt' or
		/// 'README', rather than falling back to a default type.
		/// </summary>
		public Type GetFileType( string filename )
		{
			// FileInfo only parses the path here, so the file need not exist; its Extension keeps
			// the leading dot, and lowercasing turns 'Photo.JPG' into '.jpg' and so
			// ImageDetailRecord.
			FileInfo fi = new FileInfo( filename );
			
			// Check extensions to see which type we should use.
			switch( fi.Extension.ToLower() )
			{
				case ".jpg":
				case ".jpeg":
				case ".gif":
				case ".png":
					return typeof( ImageDetailRecord );
			
				case ".ogg":
				case ".mid":
				case ".midi":
					return typeof( AudioDetailRecord );

				case ".svg":
				case ".xcf":
				case ".sxd":
				case ".pdf":
				case ".djvu":
				case ".djv":
				case ".sxw":
				case ".sxi":
				case ".sxc":
					return typeof( FileDetailRecord );
			}
			
			// Throw an error if we couldn't take it any further.
			throw new ArgumentException( "Not a recognized or processed file type" );
		}
		
		/// <summary>
		/// Expects the extension with its leading dot, as FileInfo.Extension gives it; unlike
		/// GetFileType it does not throw for an unrecognised extension but returns
		/// application/octet-stream.
		/// </summary>
		public string GetMimeType( string extension )
		{
			switch( extension.ToLower() )
			{
				case ".jpg":
				case ".jpeg":
					return "image/jpeg";
				case ".gif":
					return "image/gif";
				case ".png":
					return "image/png";
				case ".svg":
					return "image/svg+xml";
				case ".ogg":
					return "application/ogg";
				case ".mid":
				case ".midi":
					return "audio/midi";
				case ".sxd":
					return "application/vnd.sun.xml.draw";
				case ".sxw":
					return "application/vnd.sun.xml.writer";
				case ".sxi":
					return "application/vnd.sun.xml.impress";
				case ".sxc":
					return "application/vnd.sun.xml.calc";
				case ".djvu":
				case ".djv":
					return "image/vnd.djvu";
				case ".pdf":
					return "application/pdf";
				case ".xcf":
					return "image/x-xcf";
				default:
					return "application/octet-stream";
			}
		}
		
		public string FileSelectionMask
		{
			get
			{
				StringBuilder s = new StringBuilder();
				// Each entry is a description and a pattern list joined by '|', and entries are
				// joined by '|' as well, so every Append but the last ends with one; a trailing
				// pipe would break the pairing.
				s.Append( "All Files (Images, Audio and Other)|*.jpg;*.jpeg;*.gif;*.png;*.svg;*.ogg;*.mid;*.midi;*.sxd;*.sxw;*.sxi;*.sxc;*.djvu;*.djv;*.pdf;*.xcf|" );
				s.Append( "All Images (JPEG, GIF, PNG, SVG)|*.jpg;*.jpeg;*.gif;*.png;*.svg|" );
				s.Append( "JPEG Images (*.jpg, *.jpeg)|*.jpg;*.jpeg|" );
				s.Append( "GIF Images (*.gif)|*.gif|" );
				s.Append( "PNG Images (*.png)|*.png|" );
				s.Append( "SVG Images (*.svg)|*.svg|" );
				s.Append( "All Audio Files (OGG, MIDI)|*.ogg;*.mid;*.midi|" );
				s.Append( "OGG Audio or Video (*.ogg)|*.ogg|" );
				s.Append( "MIDI Audio (*.mid, *.midi)|*.mid;*.midi|" );
				s.Append( "All Other Files (OpenOffice, DjVU, PDF, XCF)|*.sxd;*.sxw;*.sxi;*.sxc;*.djvu;*.djv;*.pdf;*.xcf|" );
				s.Append( "OpenOffice Files (*.sxd, *.sxw, *.sxi, *.sxc)|*.sxd;*.sxw;*.sxi;*.sxc|" );
				s.Append( "DjVU Files (*.djvu)|*.djvu;*.djv|" );
				s.Append( "PDF Documents (*.pdf)|*.pdf|" );
				s.Append( "XCF Files (*.xcf)|*.xcf" );
				return s.ToString();
			}
		}
		#endregion

		#region Member variables
		private static FileTypeRecognizer _instance = new FileTypeRecognizer();
		#endregion
	}
}
