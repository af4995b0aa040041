/*
 * Parses a comma-separated model text file line by line, and the number of fields on a line
 * decides what it declares. 12 fields are a named box with nine GlBox numbers and a texture point;
 * 15 fields add a default angle. 2 fields set a part option, and 3 fields set a motion or a scale.
 * Lines with any other field count are skipped. Option and scale lines only act on boxes declared
 * above them, and only on the first box with a matching name. Results are read through the getters
 * afterwards.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Tao.OpenGl;
using Tao.Platform.Windows;

namespace すきごせ
{
    public class ModelLoad
    {
        private List<GlBox> boxList;
        private List<String> nameTable;
        private Hashtable rotateTable;
        private Hashtable rotateAngle;
        private Hashtable defaultAngle;
        private Hashtable optionPane;


        /// <summary>
        /// Loading happens in the constructor, so a missing file or a bad box line throws before
        /// the object exists.
        /// </summary>
        public ModelLoad(String path)
        {
            read(path);
        }

        private void read(String path)
        {
            if (File.Exists(path))
            {
                boxList = new List<GlBox>();
                nameTable = new List<string>();
                rotateTable = new Hashtable();
                rotateAngle = new Hashtable();
                defaultAngle = new Hashtable();
                optionPane = new Hashtable();
                StreamReader stream = new StreamReader(path);
                String text = stream.ReadToEnd();
                stream.Close();
                // Without this normalization, a trailing "\r" would stay in the last field, and
                // option values such as "m" would not match.
                text = text.Replace("\r\n", "\n");
                foreach (String l in text.Split('\n'))
                {
                    String[] x = l.Split(',');
                    
                    // Box line, e.g. "head,8,8,8,0,0,0,-4,-8,-4,0,0": a name, nine doubles for
                    // GlBox and two texture coordinates.
                    if (x.Length == 12)
                    {
                        try
                        {
                            GlBox b = new GlBox(Double.Parse(x[1]), Double.Parse(x[2]), Double.Parse(x[3]), Double.Parse(x[4]), Double.Parse(x[5]), Double.Parse(x[6]), Double.Parse(x[7]), Double.Parse(x[8]), Double.Parse(x[9]));
                            b.texturePoint = new Point(Int32.Parse(x[10]), Int32.Parse(x[11]));
                            boxList.Add(b);
                            nameTable.Add(x[0]);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Data);
                            // Any parse failure aborts the whole load; boxes read so far are lost
                            // with the failed constructor.
                            throw new IOException("miss");
                        }

                    }
                    else if (x.Length == 15)
                    {
                        try
                        {
                            GlBox b = new GlBox(Double.Parse(x[1]), Double.Parse(x[2]), Double.Parse(x[3]), Double.Parse(x[4]), Double.Parse(x[5]), Double.Parse(x[6]), Double.Parse(x[7]), Double.Parse(x[8]), Double.Parse(x[9]));
                            b.texturePoint = new Point(Int32.Parse(x[10]), Int32.Parse(x[11]));
                            b.setAngle(Double.Parse(x[12]), Double.Parse(x[13]), Double.Parse(x[14]));
                            // The default angle is both applied now and kept by name for reset. A
                            // duplicate name makes Add throw inside the try, which also ends in
                            // the IOException.
                            defaultAngle.Add(x[0],new Vector3(Double.Parse(x[12]), Double.Parse(x[13]), Double.Parse(x[14])));
                            boxList.Add(b);
                            nameTable.Add(x[0]);
                        }
                        catch(Exception ex){
                            Console.WriteLine(ex.Data);
                            throw new IOException("miss");
                        }
                        
                    }
                    else if (x.Length == 2)
                    {
                        // A second option for the same name throws ArgumentException here, which
                        // is not caught and leaves the constructor.
                        optionPane.Add(x[0],x[1]);
                        Console.WriteLine("{0} = {1}", x[0],x[1]);
                        // "m" mirrors the first earlier box with this name. A box declared later
                        // with that name is not mirrored, though the option stays in optionPane.
                        if(x[1].Equals("m")){
                            for(int i=0;i<nameTable.Count;i++)
                            {
                                if(nameTable[i].Equals(x[0]))
                                {
                                    boxList[i].mirror = true;
                                    break;
                                }
                            }
                        }
                    }
                    else if (x.Length == 3)
                    {
                        if (x[0].StartsWith("$"))
                        {
                            // Every "$" line stores an amplitude, but only the four known tags get
                            // a mode. A part with another tag has no rotateMode entry and never
                            // moves. A bad number or duplicate name throws out of the constructor
                            // uncaught.
                            rotateAngle.Add(x[1],Int32.Parse(x[2]));
                            if (x[0].Equals("$nod1")) rotateTable.Add(x[1], 1);
                            if (x[0].Equals("$nod2")) rotateTable.Add(x[1], 2);
                            if (x[0].Equals("$shake1")) rotateTable.Add(x[1], 3);
                            if (x[0].Equals("$shake2")) rotateTable.Add(x[1], 4);
                        }
                        else if (x[0].Equals("&scale"))
                        {
                               // Unknown names are ignored; a value that fails Double.Parse throws
                               // uncaught.
                               for(int i=0;i<nameTable.Count;i++)
                               {
                                   if (nameTable[i].Equals(x[1]))
                                   {
                                       Console.WriteLine(x[2]);
                                       boxList[i].scale = Double.Parse(x[2]);
                                       break;
                                   }
                               }
                        }
                    }

                }
            }
            else
            {
                // A missing file is reported as IOException, like a bad box line.
                throw new IOException("ukeru");
            }

        }
        public List<GlBox> getModel()
        {
            return boxList;
        }


        public String[] getNames()
        {
            // The copy is parallel by index to getModel's list.
            String[] nameList = new String[nameTable.Count];
            for (int i = 0; i < nameTable.Count; i++)
            {
                nameList[i] = nameTable[i];
            }
            return nameList;
        }

        /// <summary>
        /// This getter and the ones below it return the live tables, not copies.
        /// </summary>
        public Hashtable getRotate()
        {
            return rotateTable;
        }

        public Hashtable getAngles()
        {
            return rotateAngle;
        }

        public Hashtable getDefaultAngles()
        {
            return defaultAngle;
        }


        public Hashtable getOptionPane()
        {
            return optionPane;
        }

    }
}
