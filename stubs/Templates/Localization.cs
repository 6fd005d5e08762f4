// Stand-in for the maker's shared template strings (English only).
namespace AddinExpress.AddIns.Templates.Localization
{
	/// <summary>
	/// Each property returns one fixed English string.
	/// </summary>
	public static class ui
	{
		public static string DoNotShowThisMessageAgain { get { return "Do not show this message again"; } }
	}

	public static class messages
	{
		public static string ProtectedSheet { get { return "The sheet is protected. Unprotect it and try again."; } }
		public static string WarningInputBoxFailed { get { return "The range could not be selected."; } }
		public static string NotSupportVersionFormat { get { return "{0} {1} does not support this version of Excel."; } }
	}
}
