/*
 * Checks a configured HTTPS address for an XML version document, compares the version it
 * advertises with the running assembly's file version, and, if the user agrees in a Yes/No dialog,
 * downloads the named installer to the desktop. GetNewFile starts DoDownload in the background.
 * DoDownload calls NewVersionExists, which fills the message, new version and URL fields that
 * ConfirmDesireToUpdate then reads. DoDownload sets the saved file path, which DownloadComplete
 * reports once the delegate finishes. Any exception along the way becomes a silent false result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Configuration;
using System.Diagnostics;
using System.Net;
using System.Xml;
using System.IO;

namespace Commonplace.Controller
{
    public class AutoUpdate
    {
        private const string _ApplicationName = "Wikimedia Commonplace";

        private static string _autoupdateCheckLocation;
        static AutoUpdate()
        {
            _autoupdateCheckLocation = "https://updates.example/wikimedia/commonplace/version/";
            _autoupdateCheckLocation = ConfigurationManager.AppSettings["Autoupdate.URL"];
        }

        private Version _currentVersion;
        private Version _newVersion;

        private XmlElement _message = null;
        private string _newUrl = string.Empty;

        private string _fullPath;

        public AutoUpdate()
        {
            // The comparison baseline is the file version of the executing assembly on disk,
            // parsed into a Version.
            _currentVersion =
                new Version(FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion);
        }

        private bool NewVersionExists()
        {
            // The version document and the installer it names are read over HTTPS only, so that no one
            // on the network can change what the user is asked to install.
            if (new Uri(_autoupdateCheckLocation).Scheme != Uri.UriSchemeHttps)
                return false;

            XmlDocument versionDoc = new XmlDocument();
            using (WebClient wc = new WebClient())
            using (Stream s = wc.OpenRead(_autoupdateCheckLocation))
                versionDoc.Load(s);

            _message = versionDoc.SelectSingleNode("//message") as XmlElement;

            XmlElement current = versionDoc.SelectSingleNode("//current") as XmlElement;

            // Version compares each component numerically, so "1.10" counts as newer than "1.9". A
            // missing current element throws here, and DoDownload's catch absorbs the exception.
            _newVersion = new Version(current.GetAttribute("version"));

            // An equal or older advertised version returns false and leaves _newUrl unchanged.
            if (_newVersion > _currentVersion)
            {
                _newUrl = current.GetAttribute("url");
                return new Uri(_newUrl).Scheme == Uri.UriSchemeHttps;
            }
            else
                return false;
        }

        private bool ConfirmDesireToUpdate()
        {
            // show dialog to user
            // 	if user says ok, return true
            // 	otherwise, return false

            string moreInfo = "";

            // build up messages from <message>...</message> element if provided
            if (null != _message)
            {
                moreInfo += "\r\n\r\nThe new version advertises the following changes:\r\n\r\n";
                // Each text node is trimmed and ends its own line, each br element adds a blank
                // line, and each li element becomes a " - " bullet. Any other node is skipped.
                foreach (XmlNode messageNode in _message.ChildNodes)
                {
                    if (messageNode is XmlText)
                        moreInfo += messageNode.Value.Trim() + "\r\n";
                    else if (messageNode is XmlElement && messageNode.Name == "br")
                        moreInfo += "\r\n";
                    else if (messageNode is XmlElement && messageNode.Name == "li")
                        moreInfo += string.Format(" - {0}\r\n", messageNode.InnerText.Trim());
                }
            }

            DialogResult result = MessageBox.Show(string.Format("A new version ({0}) of this application is available.\r\nWould you like to download and install the update now?{1}",
                _newVersion.ToString(), moreInfo), _ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (DialogResult.Yes == result)
                return true;
            else
                return false;
        }

        public void GetNewFile()
        {
            _downloader = new DownloadRunner(DoDownload);
            // BeginInvoke runs DoDownload on a thread-pool thread. The dialogs it shows therefore
            // have no owner window, and the caller returns at once.
            _downloader.BeginInvoke(new AsyncCallback(DownloadComplete), null);
        }

        private DownloadRunner _downloader = null;
        private delegate bool DownloadRunner();

        private void DownloadComplete(IAsyncResult result)
        {
            // EndInvoke retrieves DoDownload's result. When that result is false, the user gets no
            // message.
            bool success = _downloader.EndInvoke(result);

            if (success)
                MessageBox.Show(string.Format("The new version has been downloaded to your desktop into a file named {0}.\nUninstall the current version of Wikimedia Commonplace and install the downloaded version.", _fullPath),
                    _ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private bool DoDownload()
        {
            // small delay in case the download is super fast...
            System.Threading.Thread.Sleep(2000);

            try
            {
                if (NewVersionExists())
                {
                    if (ConfirmDesireToUpdate())
                    {
                        WebClient wc = new WebClient();

                        UriBuilder remoteUri = new UriBuilder(_newUrl);
                        // For a path like "/files/setup.msi", the last '/' is kept, giving
                        // "/setup.msi". A path ending in '/' leaves just "/", which the next check
                        // rejects.
                        string filename = remoteUri.Path.Substring(remoteUri.Path.LastIndexOf('/'));

                        if (filename.Length <= 1)   // nothing meaningful to use as a name
                            return false;

                        filename = string.Format("{0}_{1}", _newVersion, filename.Remove(0, 1));

                        string targetPath =
                            Environment.GetFolderPath(
                                Environment.SpecialFolder.DesktopDirectory);

                        // This field is kept so DownloadComplete can show where the file went. It
                        // is written before the download starts, so a failed download still leaves
                        // it set.
                        _fullPath = System.IO.Path.Combine(targetPath, filename);
                        
                        wc.DownloadFile(_newUrl, _fullPath);

                        return true;
                    }
                }
            }
            catch
            {
                // Just eat any downloading exceptions.   
            }

            return false;
        }

    }
}
