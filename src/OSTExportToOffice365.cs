/*
 * Uploads the extracted mailbox to the IMAP server named by SERVER. The caller fills tempPath,
 * FolderList, SoftwareAs, pd and SERVER before showing the dialog. Export signs in with the typed
 * credentials, then appends each folder's .eml files and creates any folder that is missing. A
 * failed connect or login shows the error and leaves the dialog open for another try.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MailKit;
using MailKit.Net.Imap;
using MimeKit;

namespace QuaraVan;

public class OSTExportToOffice365 : Form
{
	public string tempPath, SourceOSTPath, DestinationStoreName, SoftwareAs, SERVER;
	public TreeView treeView;
	public ProductDetails pd;
	public List<string> FolderList;
	internal TextBox UserName = new TextBox(), Password = new TextBox();
	internal Button Export = new Button();

	public OSTExportToOffice365()
	{
		Text = "Migrate mailbox";
		Password.UseSystemPasswordChar = true;
		SaveostpstOptions.Lay(this, "User name / password", Export, "Export", Export_Click, UserName, Password);
	}

	void Export_Click(object sender, EventArgs e)
	{
		if(UserName.Text.Trim() == "") {
			MessageBox.Show("Please enter the user name.", pd.pd_title);
			return;
		}
		using(ImapClient client = new ImapClient()) {
			try {
				client.Connect(new Uri(SERVER));
				client.Authenticate(UserName.Text, Password.Text);
			} catch(Exception ex) {
				MessageBox.Show(ex.Message, pd.pd_title);
				return;
			}
			foreach(string f in FolderList) {
				IMailFolder folder;
				try {
					folder = client.GetFolder(f);
				} catch(FolderNotFoundException) {
					// A missing folder is created under the first personal namespace, and the true
					// flag lets it hold messages.
					folder = client.GetFolder(client.PersonalNamespaces[0]).Create(f, true);
				}
				// Emails applies the plan's cap, so under the free plan an Inbox of 55 messages
				// uploads 50.
				foreach(string m in SaveostpstOptions.Emails(tempPath, f, SoftwareAs)) {
					folder.Append(new AppendRequest(MimeMessage.Load(m)));
				}
			}
		}
		MessageBox.Show("Migrated to " + SERVER, pd.pd_title);
		Close();
	}
}
