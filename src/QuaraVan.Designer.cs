using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace QuaraVan;

partial class QuaraVan
{
	IContainer components;
	internal TreeView treeView;
	internal string extension, ostPath, ustPath, tempPath, MD0Xm5Mtf8, F6dXUIC5b9, xsyX3XM2Es;
	internal List<string> FolderList;
	internal ProductDetails pd = new ProductDetails();
	internal License lc;
	internal string SoftwareAs = SecAuth.freeval;
	internal Button exportButton, activate, restoreButton;

	public QuaraVan()
	{
		InitializeComponent();
	}

	void InitializeComponent()
	{
		components = new Container();
		treeView = new TreeView { Dock = DockStyle.Fill };
		FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
		Button NewButton(string text, EventHandler click)
		{
			Button b = new Button();
			b.Text = text;
			b.Click += click;
			buttons.Controls.Add(b);
			return b;
		}
		exportButton = NewButton("Export", exportButton_Click);
		activate = NewButton("Activate", activate_Click);
		restoreButton = NewButton("Restore", restoreButton_Click);
		MenuStrip menu = new MenuStrip();
		menu.Items.Add(new ToolStripMenuItem("File", null,
			new ToolStripMenuItem("Open", null, openToolStripMenuItem_Click),
			new ToolStripMenuItem("Export", null, EmailExport_Click),
			new ToolStripMenuItem("Office 365 Migration", null, Office365migrationToolStripMenuItem_Click),
			new ToolStripMenuItem("Geneva Migration", null, GenevaToolStripMenuItem_Click),
			new ToolStripMenuItem("Exit", null, ExitToolStripMenuItem_Click)));
		menu.Items.Add(new ToolStripMenuItem("Activation", null,
			new ToolStripMenuItem("Activate Software", null, activateSoftwareToolStripMenuItem_Click),
			new ToolStripMenuItem("Get Activation Code", null, getActivationCodeToolStripMenuItem_Click)));
		menu.Items.Add(new ToolStripMenuItem("Help", null,
			new ToolStripMenuItem("Support", null, supportToolStripMenuItem_Click),
			new ToolStripMenuItem("Help", null, helpToolStripMenuItem_Click),
			new ToolStripMenuItem("Purchase", null, purchaseToolStripMenuItem_Click),
			new ToolStripMenuItem("About", null, aboutToolStripMenuItem_Click)));
		Controls.Add(treeView);
		Controls.Add(buttons);
		Controls.Add(menu);
		MainMenuStrip = menu;
		ClientSize = new System.Drawing.Size(640, 480);
		Text = pd.pd_title;
		FormClosed += QuaraVan_FormClosed;
	}

	void openToolStripMenuItem_Click(object sender, EventArgs e)
	{
		OpenFileDialog d = new OpenFileDialog();
		d.Filter = "Outlook offline files (*.ost;*.ust)|*.ost;*.ust";
		if(d.ShowDialog() != DialogResult.OK) {
			return;
		}
		extension = Path.GetExtension(d.FileName).TrimStart('.').ToLower();
		if(extension == "ost") {
			ostPath = d.FileName;
		} else {
			ustPath = d.FileName;
		}
		tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		FolderList = MailStore.Extract(d.FileName, tempPath);
		treeView.Nodes.Clear();
		foreach(string f in FolderList) {
			treeView.Nodes.Add(f);
		}
	}

	void ToggleMaximized(object sender, EventArgs e)
	{
		WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
	}

	void ActivationCode_FormClosed(object sender, FormClosedEventArgs e)
	{
		License l = ((ActivationCodeForm)sender).lc;
		if(l != null) {
			lc = l;
			SoftwareAs = l.Plan;
		}
	}

	void ActivateSoftware_Closing(object sender, FormClosedEventArgs e)
	{
		ActivationCode_FormClosed(sender, e);
	}

	void SaveOptions_FormClosed(object sender, FormClosedEventArgs e)
	{
	}

	void Office365Migration_FormClosed(object sender, FormClosedEventArgs e)
	{
	}

	void Geneva_FormClosed(object sender, FormClosedEventArgs e)
	{
	}
}
