/*
 * Shares one predicate over Ps3File values through a static field.
 */
using System;
using PS3FileSystem;

namespace App.Holders
{
	internal sealed class FileFilterHolder
	{
		/// <summary>
		/// Null until some caller assigns it; invoking it before then throws
		/// NullReferenceException.
		/// </summary>
		internal static Func<Ps3File, bool> FileFilter;
	}
}
