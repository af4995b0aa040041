/*
 * Declares two image hooks, each given an int and byte buffer; PreDraw returns bool.
 */
namespace SukigosePlugin
{
	public interface IImage
	{
		bool PreDraw( int num, byte[] buffer );

		void PostDraw( int num, byte[] buffer );
	}
}
