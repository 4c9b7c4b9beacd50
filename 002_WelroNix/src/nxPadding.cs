/*
 * Holds named integer padding constants; the class keeps no state.
 */
namespace WelroNix
{
	public class nxPadding
	{
		public const int Doubled = 4;
		public const int ImageToText = 4;
		public const int Standard = 2;
		public nxPadding()
		{
		}
	}
}
