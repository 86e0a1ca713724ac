/*
 * Common base for the row types; Dispose only suppresses finalization and frees nothing.
 */
using System;

namespace CommonVariables
{
	public abstract class CDATA : IDisposable
	{
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
}
