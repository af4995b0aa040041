/*
 * Holds six integer layer constants numbered 0 to 5, with no accessories entry.
 */
namespace SukigosePlugin
{
	public class SukigoseUtil
	{
		public const int SKIN = 0;
		public const int EYE = 1;
		public const int CLOTH = 2;
		public const int HAIR = 3;
		public const int LEG = 4;
		public const int HAT = 5;
	}
}
