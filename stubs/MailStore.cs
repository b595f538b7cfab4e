// Stand-in for an Outlook data-file library: a mailbox file (.ost, .ust, .pst) is a ZIP archive
// with one folder per mail folder holding .eml messages.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace QuaraVan;

public static class MailStore
{
	// Extracts the mailbox into folder and returns the names of its mail folders.
	public static List<string> Extract(string mailbox, string folder)
	{
		ZipFile.ExtractToDirectory(mailbox, folder);
		return Directory.GetDirectories(folder).Select(Path.GetFileName).OrderBy(n => n).ToList();
	}

	// Writes a .pst of the given message files, each in the mail folder it has under root.
	public static void Write(string pst, string root, IEnumerable<string> emails)
	{
		using(ZipArchive zip = new ZipArchive(File.Create(pst), ZipArchiveMode.Create)) {
			foreach(string f in emails) {
				zip.CreateEntryFromFile(f, f.Substring(root.Length + 1).Replace('\\', '/'));
			}
		}
	}
}
