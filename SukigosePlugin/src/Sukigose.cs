/*
 * Defines the host interface that a plugin's Run receives, exposing the host form and controls,
 * the eye, hair and cloth colors, image size and draw order, plus methods to set a color value and
 * refresh the preview.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SukigosePlugin
{
	public interface Sukigose
	{
		string GetVersion { get; }
		int GetVersionNum { get; }
		void GetControl( SukigoseGraphics layer, ref Control control );
		Form GetForm { get; }
		ListBox GetSelectAccessories { get; }
		ComboBox GetSelectModel { get; }
		Color GetEyeColor { get; }
		Color GetHairColor { get; }
		Color GetClothColor { get; }
		Size GetImageSize { get; }
		bool GetDrawOrder { get; }
		void SetColorValue( int value, SukigoseColor trackber );
		void PreviewUpdate();
	}

	public enum SukigoseGraphics
	{
		/// <summary>
		/// Numbers layers 0 to 6 in an order unlike SukigoseUtil's constants, e.g. Eye is 5 here
		/// but 1 there.
		/// </summary>
		Skin = 0, Leg = 1, Cloth = 2, Hair = 3, Hat = 4, Eye = 5, Accessories = 6
	}

	public enum SukigoseColor
	{
		/// <summary>
		/// Each color takes three consecutive values in R, G, B order.
		/// </summary>
		EyeR = 0, EyeG = 1, EyeB = 2, HairR = 3, HairG = 4, HairB = 5, ClothR = 6, ClothG = 7, ClothB = 8
	}
}
