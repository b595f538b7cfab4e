/*
 * Writes the extracted mailbox back out as a .pst. The caller sets tempPath, FolderList,
 * DestinationStoreName, SoftwareAs and pd. Save then gathers every folder's messages through
 * Emails and passes them to MailStore.Write. Lay and Emails are also used by the activation and
 * migration dialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace QuaraVan;

public class SaveostpstOptions : Form
{
	public string tempPath, SourceOSTPath, DestinationStoreName, SoftwareAs;
	public TreeView treeView;
	public ProductDetails pd;
	public List<string> FolderList;
	internal TextBox Destination = new TextBox();
	internal Button Save = new Button();

	public SaveostpstOptions()
	{
		Text = "Save as PST";
		Lay(this, "Destination folder", Save, "Save", Save_Click, Destination);
	}

	// The dialogs' layout: a label, its text boxes one below another, then the button.
	internal static void Lay(Form form, string label, Button button, string text, EventHandler click, params TextBox[] boxes)
	{
		form.Controls.Add(new Label { Text = label, AutoSize = true });
		for(int i = 0; i < boxes.Length; i++) {
			// Boxes are stacked 26 pixels apart starting at y 30, so two boxes land at 30 and 56.
			boxes[i].SetBounds(12, 30 + 26 * i, 260, 20);
		}
		// The button sits just below the last box: with two boxes it goes at 34 + 52 = 86.
		button.SetBounds(12, 34 + 26 * boxes.Length, 100, 25);
		button.Text = text;
		button.Click += click;
		form.Controls.AddRange(boxes);
		form.Controls.Add(button);
	}

	// The emails of one extracted folder: the free version takes at most 50 of each folder.
	internal static IEnumerable<string> Emails(string tempPath, string folder, string SoftwareAs)
	{
		// Any SoftwareAs other than freeval, such as a licence's Plan, takes int.MaxValue, which
		// means no cap. A 55-message Inbox gives 50 files on the free plan and 55 otherwise.
		return Directory.GetFiles(Path.Combine(tempPath, folder), "*.eml").Take(SoftwareAs == SecAuth.freeval ? 50 : int.MaxValue);
	}

	void Save_Click(object sender, EventArgs e)
	{
		if(Destination.Text.Trim() == "") {
			MessageBox.Show("Please enter the destination folder.", pd.pd_title);
			return;
		}
		// The output file is DestinationStoreName plus .pst, placed inside the typed destination
		// folder.
		string pst = Path.Combine(Destination.Text, DestinationStoreName + ".pst");
		MailStore.Write(pst, tempPath, FolderList.SelectMany(f => Emails(tempPath, f, SoftwareAs)));
		MessageBox.Show("Saved " + pst, pd.pd_title);
		Close();
	}
}
