/*
 * Writes and reads a project made of text strings, two lists of names, small integer values and a
 * type string, using the length-prefixed strings of BinaryWriter and BinaryReader. Serializable
 * writes the "/^CHIWA" layout. FromFile accepts that layout and two other markers whose layouts
 * carry no order list or type. The caller must pass FromFile the same text and value counts the
 * arrays had when saving. A separate settings class holds two preview switches.
 */
using System.ComponentModel;
using System;
using System.IO;
using System.Windows.Forms;
/*すきごせproject、すきごせon対応条件
 * NSI：俺の彼女と幼なじみが修羅場すぎる限定
 *92NSI：NSIプラス
 **/
namespace すきごせ
{
	public class SukigoseProject
	{
		public string[] texts;
		public int[] values;
		public ListBox acs;
		public ListBox order;
		public string type;
		public SukigoseProject(string[] texts,ListBox acs,string type,int[] values,ListBox order){
			this.texts=texts;this.values=values;this.acs=acs;this.type=type;this.order=order;
		
		}
		public void Serializable(string path)
		{
			using BinaryWriter bw=new BinaryWriter(new FileStream(path, FileMode.Create));
			// FromFile reads this marker first and uses it to choose which layout to parse.
			bw.Write("/^CHIWA");
			for(int i=0;i<texts.Length;i++)
			{
				bw.Write(texts[i] );
			}
			// Only this list gets a count prefix, so it can be read back without the caller
			// supplying its length.
			bw.Write(acs.Items.Count );
			for(int i=0;i<acs.Items.Count ;i++)
			{
				bw.Write(acs.Items[i].ToString() );
			}
			for(int i=0;i<values.Length;i++)
			{
				// Each value is stored as one byte, so only 0–255 survive; for example, 300 keeps
				// its low 8 bits and reads back as 44.
				bw.Write((byte)values[i] );
			}
			// FromFile reads exactly six order entries, so order must hold six items for the file
			// to load correctly.
			for(int i=0;i<order.Items .Count ;i++)
			{
				bw.Write(order.Items[i].ToString() );
			}
			bw.Write(type);
			bw.Write("俺の彼女と幼なじみが修羅場すぎる");
			bw.Close();
		}
		/// <summary>
		/// The file does not store the text and value counts, so textCount and valueCount must match
		/// the counts used when saving.
		/// </summary>
		public static SukigoseProject FromFile(string path,int textCount,int valueCount)
		{
			using BinaryReader br=new BinaryReader( new FileStream(path, FileMode.Open));
			string marker=br.ReadString();
			Console.WriteLine(marker);
			// Any other marker throws FormatException before further reading.
			if(!marker.Equals ("NSI")&&!marker.Equals ("92NSI2")&&!marker.Equals ("/^CHIWA"))
			{
				br.Close();
				throw new FormatException();
			}
			if(marker.Equals ("/^CHIWA"))
			{
				string[] texts=new string[textCount];
				for(int i=0;i<textCount;i++)
				{
					texts[i]=br.ReadString ();
				}
				int acsl=br.ReadInt32 ();
				string[] acsname=new string[acsl];
				for(int i=0;i<acsl;i++)
				{
					acsname[i]=br.ReadString ();
				}
				int[] values=new int[valueCount];
				for(int i=0;i<values.Length ;i++)
				{
					values[i]=br.ReadByte ();
				}
				// The six matches the number of order entries a saved project must hold.
				string[] order1=new string[6];
				for(int i=0;i<6;i++)
				{
					order1[i]=br.ReadString ();
				}
				string type=br.ReadString ();
				ListBox acs=new ListBox();
				acs.Items.AddRange (acsname);
				ListBox order=new ListBox();
				order.Items.AddRange (order1);
				br.Close ();
				return new SukigoseProject(texts,acs,type,values,order
				                           );
			}
			if(marker.Equals ("92NSI2"))
			{
				string[] texts=new string[textCount];
				for(int i=0;i<textCount;i++)
				{
					texts[i]=br.ReadString ();
				}
				int acsl=br.ReadInt32 ();
				string[] acsname=new string[acsl];
				for(int i=0;i<acsl;i++)
				{
					acsname[i]=br.ReadString ();
				}
				int[] values=new int[valueCount];
				for(int i=0;i<values.Length ;i++)
				{
					values[i]=br.ReadByte ();
				}
				// The boolean is read and discarded. The result gets type "Default" and a null
				// order, so callers must allow order to be null.
				br.ReadBoolean ();//背景
				ListBox acs=new ListBox();
				acs.Items.AddRange (acsname);
				br.Close ();
				return new SukigoseProject(texts,acs,"Default",values,null);
			}
			if(marker.Equals ("NSI"))
			{
				string[] texts=new string[textCount];
				for(int i=0;i<textCount;i++)
				{
					// In this layout names carry ".png", which is removed; for example, "a.png"
					// becomes "a". Replace removes every occurrence, not only a trailing one.
					texts[i]=br.ReadString ().Replace (".png","" );
				}
				int acsl=br.ReadInt32 ();
				string[] acsname=new string[acsl];
				for(int i=0;i<acsl;i++)
				{
					acsname[i]=br.ReadString ().Replace (".png","");

				}
				int[] values=new int[valueCount];
				for(int i=0;i<values.Length ;i++)
				{
					values[i]=br.ReadByte ();
				}
				br.ReadBoolean ();//背景
				ListBox acs=new ListBox();
				acs.Items.AddRange (acsname);
				br.Close ();
				return new SukigoseProject(texts,acs,"Default",values,null);
			}
			throw new FormatException();
		}
	}
	/// <summary>
	/// The Description, Category and DefaultValue attributes are what a PropertyGrid uses to label,
	/// group and reset these switches.
	/// </summary>
	public class Optiones
	{
		private bool shadow;private bool grid;
		[Description("プレビューするときに、陰影を表示します"),Category("プレビュー"),DefaultValue(false)]
		public bool ShowShadow{
			get{return shadow;}
			set{this.shadow=value;}
		}
		[Description("プレビューするときに、グリッドを表示します"),Category("プレビュー"),DefaultValue(false)]
		public bool ShowGrid{
			get{return grid;}
			set{this.grid=value;}
		}
	}
}
