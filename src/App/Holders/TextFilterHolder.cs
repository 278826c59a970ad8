/*
 * Shares one predicate over strings through a static field.
 */
using System;

namespace App.Holders
{
	internal sealed class TextFilterHolder
	{
		/// <summary>
		/// Null until assigned; invoking it before then throws NullReferenceException.
		/// </summary>
		internal static Func<string, bool> TextFilter;
	}
}
