/*
 * Drives the program through its real windows. Tests click menu items and buttons, and a timer
 * hands each dialog that appears to a scripted step. Message box texts are collected in said.
 * Mailboxes are built as ZIP archives of .eml folders, and migrations are checked by logging into
 * the IMAP server and counting messages in each folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MailKit;
using MailKit.Net.Imap;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace QuaraVan.Tests;

public class QuaraVanTests
{
	/// <summary>
	/// Holds the texts of message boxes closed by Answer, in order; xUnit creates a fresh instance
	/// per test, so the list starts empty.
	/// </summary>
	readonly List<string> said = new List<string>();

	static string TempDir()
	{
		return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
	}

	static QuaraVan NewMain()
	{
		QuaraVan main = new QuaraVan();
		main.Show();
		return main;
	}

	/// <summary>
	/// Returns the item's PerformClick without calling it, so Dialogs can start its timer before
	/// the click. Single throws if the menu or item text is missing or duplicated.
	/// </summary>
	static Action Menu(QuaraVan main, string menu, string item)
	{
		ToolStripMenuItem m = (ToolStripMenuItem)main.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == menu);
		return m.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick;
	}

	// Clicks, and hands each form that opens to the next step through BeginInvoke, as a user's
	// click would come; a form beyond the steps is closed, and fails.
	static void Dialogs(Action click, params Action<Form>[] steps)
	{
		int i = 0;
		Form last = null;
		// The timer ticks on this thread's message loop, which only runs while the click is
		// blocked inside a modal dialog or message box.
		Timer timer = new Timer { Interval = 200 };
		timer.Tick += (s, e) => {
			Form f = Application.OpenForms[Application.OpenForms.Count - 1];
			// The main window and the form last handed on are skipped, so a form still on top is
			// not given a second step until another form has appeared.
			if(f is QuaraVan || f == last) {
				return;
			}
			last = f;
			// BeginInvoke defers the step until Tick returns, so any box the step opens runs under
			// that queued call and not inside the timer. Once the steps run out, extra forms get
			// Close, and i passes steps.Length.
			f.BeginInvoke(i < steps.Length ? steps[i] : Close, f);
			i++;
		};
		timer.Start();
		click();
		timer.Stop();
		// In the export test four forms appear: the dialog, its warning, the same dialog again and
		// the saved message, so i ends at 4.
		Assert.Equal(steps.Length, i);
	}

	static void Close(Form f)
	{
		f.Close();
	}

	// Keeps a message box's text and closes it.
	void Answer(Form f)
	{
		// msgbox_text is a non-public instance field of the message box form, so it is read by
		// reflection. Closing the box then lets the caller's Show return.
		said.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
		f.Close();
	}

	// A mailbox as the stand-in stores it, opened through File > Open: Inbox of 55 emails, Sent of 2.
	static QuaraVan Opened()
	{
		// The .ost is made by zipping dir, so each subfolder becomes a mail folder of .eml files
		// once extracted.
		string dir = TempDir(), ost = dir + ".ost";
		foreach(var (folder, count) in new[] { ("Inbox", 55), ("Sent", 2) }) {
			Directory.CreateDirectory(Path.Combine(dir, folder));
			for(int i = 0; i < count; i++) {
				File.WriteAllText(Path.Combine(dir, folder, i + ".eml"), $"Subject: {folder} {i}\r\n\r\nHello\r\n");
			}
		}
		ZipFile.CreateFromDirectory(dir, ost);
		QuaraVan main = NewMain();
		Dialogs(Menu(main, "File", "Open"), f => {
			// The open-file dialog's file name field is its editable ComboBox; typing the path
			// there and clicking Open picks the file without browsing.
			f.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = ost;
			f.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
		});
		Assert.Equal(new[] { "Inbox", "Sent" }, main.treeView.Nodes.Cast<TreeNode>().Select(n => n.Text));
		return main;
	}

	// The user's folders on the server, with their numbers of emails.
	static IEnumerable<string> Uploaded(string user)
	{
		using(ImapClient client = new ImapClient()) {
			client.Connect(new Uri(SecAuth.ServerX11));
			client.Authenticate(user, "secret");
			// ToList reads every folder before the client is disposed. Status fills each folder's
			// Count, giving entries such as INBOX/50, and sorting makes the server's order
			// irrelevant.
			return client.GetFolders(client.PersonalNamespaces[0]).Select(f => {
				f.Status(StatusItems.Count);
				return f.Name + "/" + f.Count;
			}).OrderBy(n => n).ToList();
		}
	}

	// Runs the program on a thread of its own, hands its window to the step, and waits for its end.
	static void RunProgram(Action<QuaraVan> step)
	{
		// Program.Main blocks in Application.Run until the main window closes, so it gets its own
		// STA thread. The timer, started before Run, fires once inside that loop and hands over
		// the window.
		Thread thread = new Thread(() => {
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) => {
				timer.Stop();
				step(Application.OpenForms.OfType<QuaraVan>().Last());
			};
			timer.Start();
			Program.Main();
		});
		thread.IsBackground = true;
		thread.SetApartmentState(ApartmentState.STA);
		thread.Start();
		// The program must end within 30 seconds; IsBackground keeps a hung thread from holding
		// the test process open.
		Assert.True(thread.Join(30000));
	}

	[Fact]
	public void StartShowsTheMainWindowAndClosingItEndsTheProgram()
	{
		bool shown = false;
		Form other = null;
		RunProgram(main => {
			// The checks run inside the live program before any close; the menu has three top
			// items: File, Activation and Help.
			shown = main.Visible && main.treeView.Visible && main.MainMenuStrip.Items.Count == 3 && main.exportButton.Visible;
			other = new Form();
			other.Show();
			main.Close();
		});
		Assert.True(shown);
		// The test expects closing the main window to end the program and dispose the other form
		// opened on that thread.
		Assert.True(other.IsDisposed);
	}

	[Fact]
	public void ExitMenuEndsTheProgram()
	{
		// Passes only if Exit makes Program.Main return within the 30-second Join.
		RunProgram(main => Menu(main, "File", "Exit")());
	}

	[Fact]
	public void HelpMenuOpensTheProductPages()
	{
		QuaraVan main = NewMain();
		string dir = TempDir();
		string Page(string name)
		{
			string path = Path.Combine(dir, name);
			// Each product link becomes an executable script that creates path.ran. Opening a link
			// is detected as that file appearing within 10 seconds.
			File.WriteAllText(path, "#!/bin/sh\ntouch \"$0.ran\"\n");
			Process.Start("chmod", "+x " + path).WaitForExit();
			return path;
		}
		main.pd.pd_support_url = Page("Support");
		main.pd.pd_helpurl = Page("Help");
		main.pd.pd_buyurl = Page("Purchase");
		main.pd.pd_about_url = Page("About");
		foreach(string item in new[] { "Support", "Help", "Purchase", "About" }) {
			Menu(main, "Help", item)();
			Assert.True(SpinWait.SpinUntil(() => File.Exists(Path.Combine(dir, item + ".ran")), 10000), item);
		}
	}

	[Fact]
	public void RestoreButtonTogglesMaximized()
	{
		// Under Xvfb no window manager maximizes a shown window: the button is clicked unshown.
		QuaraVan main = new QuaraVan();
		// Invoking the protected OnClick by reflection raises Click on a form that was never
		// shown.
		Action click = () => typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main.restoreButton, new object[] { EventArgs.Empty });
		click();
		Assert.Equal(FormWindowState.Maximized, main.WindowState);
		click();
		Assert.Equal(FormWindowState.Normal, main.WindowState);
	}

	[Fact]
	public void DestroyIconReleasesAnIconHandleOnce()
	{
		using(Bitmap bitmap = new Bitmap(16, 16)) {
			// A fresh handle from GetHicon must be destroyed with a nonzero result, and a zero
			// handle must give zero.
			Assert.NotEqual(0, User32.DestroyIcon(bitmap.GetHicon()));
		}
		Assert.Equal(0, User32.DestroyIcon(IntPtr.Zero));
	}

	[Fact]
	public void SaveAsPstNeedsAMailboxAndADestinationAndKeepsTheFreeLimit()
	{
		// No steps are given, so the Export button must return without opening any form while no
		// mailbox is open.
		Dialogs(NewMain().exportButton.PerformClick);
		QuaraVan main = Opened();
		string dest = TempDir(), pst = Path.GetFileNameWithoutExtension(main.ostPath) + ".pst";
		// The steps are: Save with no destination, answer the warning, Save with dest, then close
		// the saved message.
		Dialogs(Menu(main, "File", "Export"), f => ((SaveostpstOptions)f).Save.PerformClick(), Answer, f => {
			((SaveostpstOptions)f).Destination.Text = dest;
			((SaveostpstOptions)f).Save.PerformClick();
		}, Close);
		Assert.Single(said);
		// pst is a relative name, so this checks that nothing was written to the working
		// directory.
		Assert.False(File.Exists(pst));
		using(ZipArchive zip = ZipFile.OpenRead(Path.Combine(dest, pst))) {
			// Inbox held 55 messages, so 50 entries show the free cap; Sent keeps both of its 2.
			Assert.Equal(new[] { "Inbox/50", "Sent/2" }, zip.Entries.GroupBy(e => e.FullName.Split('/')[0]).Select(g => g.Key + "/" + g.Count()));
		}
	}

	[Fact]
	public void MigrationRefusedByTheServerUploadsNothingThenEveryFolder()
	{
		foreach(var (item, server) in new[] { ("Office 365 Migration", SecAuth.ServerX11), ("Geneva Migration", SecAuth.ServerX12) }) {
			QuaraVan main = Opened();
			// The user name comes from a fresh random file name with its dot removed, so each run
			// checks a user's folders from scratch.
			string user = Path.GetFileName(TempDir()).Replace(".", ""), target = null;
			void Export(Form f, string password)
			{
				target = ((OSTExportToOffice365)f).SERVER;
				((OSTExportToOffice365)f).UserName.Text = user;
				((OSTExportToOffice365)f).Password.Text = password;
				((OSTExportToOffice365)f).Export.PerformClick();
			}
			// The wrong password leaves the dialog open after its error box, so the same dialog
			// receives the second Export.
			Dialogs(Menu(main, "File", item), f => Export(f, "wrong"), Answer, f => Export(f, "secret"), Close);
			Assert.Equal(server, target);
			// Folder names are as the server reports them, with the Inbox appearing as INBOX; 50
			// of its 55 messages arrive under the free plan.
			Assert.Equal(new[] { "INBOX/50", "Sent/2" }, Uploaded(user));
		}
		// Only the two wrong-password errors are recorded; the success boxes are closed by Close.
		Assert.Equal(2, said.Count);
	}

	[Fact]
	public void ActivationAsksForAKeyAndTheServerRefusesIt()
	{
		QuaraVan main = NewMain();
		var opened = new List<string>();
		void Activate(Form f, string key)
		{
			opened.Add(f.GetType().Name);
			((ActivationCodeForm)f).Key.Text = key;
			((ActivationCodeForm)f).ActivateButton.PerformClick();
		}
		// The same five steps run for the Activate button and both Activation items: blank key,
		// its warning, a real key, the refusal, and then closing the dialog.
		foreach(Action click in new[] { main.activate.PerformClick, Menu(main, "Activation", "Activate Software"), Menu(main, "Activation", "Get Activation Code") }) {
			Dialogs(click, f => Activate(f, " "), Answer, f => Activate(f, "QV-1234-5678"), Answer, Close);
		}
		// Each dialog is named twice because it receives both Activate steps; Activate Software is
		// the only entry that opens the subclass.
		Assert.Equal("ActivationCodeForm ActivationCodeForm ActivateSoftware ActivateSoftware ActivationCodeForm ActivationCodeForm", string.Join(" ", opened));
		Assert.Equal(3, said.Count(s => s.Contains("enter the activation key")));
		Assert.Equal(3, said.Count(s => s.Contains("refused")));
		// With every key refused, the main window keeps no licence and stays on the free plan.
		Assert.Null(main.lc);
		Assert.Equal(SecAuth.freeval, main.SoftwareAs);
	}
}
