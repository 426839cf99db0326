/*
 * Support contact settings and the templates used to compose a support email.
 */
namespace Selrolor.Zombicide.Constants
{
	public static class ConstantsSupport
	{
		public const string SUPPORT_EMAIL = @"";
		public const string SUPPORT_URL = @"https://support.example/a/zombicide";

		public const string SUPPORT_EMAIL_SUBJECT_FORMAT = @"[{0}] I have an issue with my game";
		/// <summary>
		/// Body template takes five arguments in order: id, version, device, OS and error;
		/// DEVICE_INFO_FORMAT and OS_INFO_FORMAT each join two values.
		/// </summary>
		public const string SUPPORT_EMAIL_BODY_FORMAT = "Please add description here\n\n" +
			"----------------------------------------\n" +
			"ID: {0}\n" +
			"VERSION: {1}\n" +
			"DEVICE: {2}\n" +
			"OS: {3}\n" +
			"ERROR: {4}";
		public const string SUPPORT_EMAIL_URI_FORMAT = "mailto:{0}?subject={1}&body={2}";

		/// <summary>
		/// Fallback texts used in place of an id and an error.
		/// </summary>
		public const string UNDEFINED_ID = "UNDEFINED";
		public const string UNDEFINED_EXCEPTION = "NO";
		public const string DEVICE_INFO_FORMAT = "{0} ({1})";
		public const string OS_INFO_FORMAT = "{0} {1}";
	}
}
