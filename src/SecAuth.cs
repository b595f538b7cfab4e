/*
 * Holds the fixed plan names and messages. Server addresses and product links are read from the
 * application's appSettings through ConfigurationManager.
 */
using System.Configuration;

namespace QuaraVan;

public static class SecAuth
{
	public const string ostExt = ".ost", pstExt = ".pst", ost = "OST", pst = "PST";
	public const string AdvancedToolPlan = "Advanced", freeval = "Free";
	public const string errmsg3 = "Free Version Will Create 50 Emails per Folder Only. Buy the Paid Version to Backup Complete Mailbox";
	/// <summary>
	/// These static fields are read once per process; a key missing from appSettings gives null.
	/// </summary>
	public static readonly string ServerX11 = Setting("ServerX11"), ServerX12 = Setting("ServerX12");

	internal static string Setting(string key)
	{
		return ConfigurationManager.AppSettings[key];
	}
}

public class ProductDetails
{
	/// <summary>
	/// Each new ProductDetails reads its title and links afresh, so a test can overwrite one
	/// instance's links without affecting others.
	/// </summary>
	public string pd_title = SecAuth.Setting("pd_title"), pd_support_url = SecAuth.Setting("pd_support_url"),
		pd_helpurl = SecAuth.Setting("pd_helpurl"), pd_buyurl = SecAuth.Setting("pd_buyurl"), pd_about_url = SecAuth.Setting("pd_about_url");
}

public class License
{
	public string Plan;
}
