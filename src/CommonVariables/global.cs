/*
 * Shared constants that every loader compares against: the header text, the two version ints and
 * the UTF-8 decoder.
 */
using System.Text;

namespace CommonVariables
{
	public class global
	{
		public static Encoding utf_8 = Encoding.UTF8;
		public static string g_sHeaderString = "Evsavo Mobile BaseBall";
		public static int g_nVersion1 = 4626;
		public static int g_nVersion2 = 1118738;
		public static bool _TEST_GOLD = false;
	}
}
