/*
 * Defines the plugin contract: name and version text, Load, and Run receiving the Sukigose host.
 */
#pragma warning disable 1591

namespace SukigosePlugin
{
	/// プラグイン用のインターフェース
	public interface IPlugin
	{
		string Name { get; }
		string Version { get; }
		void Load();
		void Run( Sukigose _host );
	}
}
