/*
 * Runs the QuaraVan main window as the application's message loop until that window closes.
 */
using System;
using System.Windows.Forms;

namespace QuaraVan;

public static class Program
{
	[STAThread]
	public static void Main()
	{
		Application.Run(new QuaraVan());
	}
}
