/*
 * Takes an activation key, passes it to LicenseServer.Activate and, when a License comes back,
 * stores it in lc and closes the dialog. The main window reads lc when the dialog closes.
 * ActivateSoftware is the same dialog with another title.
 */
using System;
using System.Windows.Forms;

namespace QuaraVan;

public class ActivationCodeForm : Form
{
	public ProductDetails pd;
	public License lc;
	public string SoftwareAs;
	internal TextBox Key = new TextBox();
	internal Button ActivateButton = new Button();

	public ActivationCodeForm()
	{
		Text = "Activation Code";
		SaveostpstOptions.Lay(this, "Activation key", ActivateButton, "Activate", Activate_Click, Key);
	}

	public void SetProduct(ProductDetails p)
	{
		pd = p;
	}

	public void SetLicense(License l)
	{
		lc = l;
	}

	public void SetSoftwareAs(string s)
	{
		SoftwareAs = s;
	}

	void Activate_Click(object sender, EventArgs e)
	{
		if(Key.Text.Trim() == "") {
			// pd must be set through SetProduct before any click, because every message box takes
			// its title from it.
			MessageBox.Show("Please enter the activation key.", pd.pd_title);
			return;
		}
		License l = LicenseServer.Activate(Key.Text.Trim(), out string error);
		// On refusal lc keeps its earlier value, so closing the dialog reports the previous
		// licence, or null.
		if(l == null) {
			MessageBox.Show(error, pd.pd_title);
			return;
		}
		lc = l;
		Close();
	}
}

public class ActivateSoftware : ActivationCodeForm
{
	public ActivateSoftware()
	{
		Text = "Activate Software";
	}
}
