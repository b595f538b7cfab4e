using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace QuaraVan;

partial class QuaraVan
{
	IContainer UQyMFSgCo6;
	internal TreeView RYqMVjg6rq;
	internal string MPhXndSvoi, lSGX5YMirI, rfcXRb3RHv, KJ9XDc9apo, MD0Xm5Mtf8, F6dXUIC5b9, xsyX3XM2Es;
	internal List<string> s0PM2aY4Eo;
	internal ProductDetails E4UMtpVVMG = new ProductDetails();
	internal License w0cMZZ8XEm;
	internal string KgjMy0wXPR = SecAuth.freeval;
	internal Button myButton5, activate, MyRestoreButton1;

	public QuaraVan()
	{
		InitializeComponent();
	}

	void InitializeComponent()
	{
		UQyMFSgCo6 = new Container();
		RYqMVjg6rq = new TreeView { Dock = DockStyle.Fill };
		FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
		Button NewButton(string text, EventHandler click)
		{
			Button b = new Button();
			b.Text = text;
			b.Click += click;
			buttons.Controls.Add(b);
			return b;
		}
		myButton5 = NewButton("Export", myButton5_Click);
		activate = NewButton("Activate", activate_Click);
		MyRestoreButton1 = NewButton("Restore", MyRestoreButton1_Click_1);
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
		Controls.Add(RYqMVjg6rq);
		Controls.Add(buttons);
		Controls.Add(menu);
		MainMenuStrip = menu;
		ClientSize = new System.Drawing.Size(640, 480);
		Text = E4UMtpVVMG.pd_title;
		FormClosed += QuaraVan_FormClosed;
	}

	void openToolStripMenuItem_Click(object sender, EventArgs e)
	{
		OpenFileDialog d = new OpenFileDialog();
		d.Filter = "Outlook offline files (*.ost;*.ust)|*.ost;*.ust";
		if(d.ShowDialog() != DialogResult.OK) {
			return;
		}
		MPhXndSvoi = Path.GetExtension(d.FileName).TrimStart('.').ToLower();
		if(MPhXndSvoi == "ost") {
			lSGX5YMirI = d.FileName;
		} else {
			rfcXRb3RHv = d.FileName;
		}
		KJ9XDc9apo = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		s0PM2aY4Eo = MailStore.Extract(d.FileName, KJ9XDc9apo);
		RYqMVjg6rq.Nodes.Clear();
		foreach(string f in s0PM2aY4Eo) {
			RYqMVjg6rq.Nodes.Add(f);
		}
	}

	void MDI_Events1(object sender, EventArgs e)
	{
		WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
	}

	void ActivationCode_FormClosed(object sender, FormClosedEventArgs e)
	{
		License l = ((ActivationCodeForm)sender).lc;
		if(l != null) {
			w0cMZZ8XEm = l;
			KgjMy0wXPR = l.Plan;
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
