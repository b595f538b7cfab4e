// Stand-in for the maker's licence server: it refuses every key, giving its reason.
namespace QuaraVan;

public static class LicenseServer
{
	public static License Activate(string key, out string error)
	{
		error = "The licence server refused the activation key.";
		return null;
	}
}
