/*
 * Exposes Win32 DestroyIcon so managed code can release icon handles.
 */
using System;
using System.Runtime.InteropServices;

namespace QuaraVan;


public class User32
{
	/// <summary>
	/// Returns nonzero on success; the handle is invalid afterward.
	/// </summary>
	[DllImport("User32.dll")]
	public static extern int DestroyIcon(IntPtr hIcon);
}
