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
		Controls.Add(new Label { Text = "Destination folder", AutoSize = true });
		Destination.SetBounds(12, 30, 260, 20);
		Save.SetBounds(12, 60, 100, 25);
		Save.Text = "Save";
		Save.Click += Save_Click;
		Controls.AddRange(new Control[] { Destination, Save });
	}

	// The emails of one extracted folder: the free version takes at most 50 of each folder.
	internal static IEnumerable<string> Emails(string tempPath, string folder, string SoftwareAs)
	{
		return Directory.GetFiles(Path.Combine(tempPath, folder), "*.eml").Take(SoftwareAs == SecAuth.freeval ? 50 : int.MaxValue);
	}

	void Save_Click(object sender, EventArgs e)
	{
		if(Destination.Text.Trim() == "") {
			MessageBox.Show("Please enter the destination folder.", pd.pd_title);
			return;
		}
		string pst = Path.Combine(Destination.Text, DestinationStoreName + ".pst");
		MailStore.Write(pst, tempPath, FolderList.SelectMany(f => Emails(tempPath, f, SoftwareAs)));
		MessageBox.Show("Saved " + pst, pd.pd_title);
		Close();
	}
}
