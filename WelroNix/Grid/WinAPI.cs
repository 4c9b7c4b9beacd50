namespace WelroNix
{
	/// <summary>
	/// Window message numbers.
	/// </summary>
	public static class WinAPI
	{
		public const int WM_SETFOCUS = 0x0007;
		public const int WM_KILLFOCUS = 0x0008;
		public const int WM_MOUSEACTIVATE = 0x0021;
	}
}
