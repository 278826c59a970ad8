/*
 * Shares one Stfs instance through a static field.
 */
using NorveTor.STFSPackage;

namespace App.Holders
{
	internal sealed class StfsPackageHolder
	{
		/// <summary>
		/// Null until assigned, and reassigning it replaces the instance for every reader.
		/// </summary>
		internal static Stfs Package;
	}
}
