/*
 * Holds one current Guid, taken either from a fresh random Guid or from the one the caller passes
 * in.
 */
namespace WelroNix.NorsaLia
{
	using System;

	public class nxSequentialGuid
	{
		private Guid fCurrentGuid;

		private static int[] fSqlOrderMap = null;

		public nxSequentialGuid()
		{
			fCurrentGuid = Guid.NewGuid();
		}

		public nxSequentialGuid(Guid previousGuid)
		{
			fCurrentGuid = previousGuid;
		}
	}
}
