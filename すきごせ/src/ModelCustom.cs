/*
 * Model whose boxes and per-part tables are filled in from outside through its public fields. boxs
 * and nameTable are parallel by index, and the Hashtables are keyed by part name. render first
 * applies motion and then draws each box; parts whose option is "b" are drawn with depth writes
 * off. reset puts each part back to its default angle, or zero if it has none. All fields must be
 * set before render or reset, and nameTable must be at least as long as boxs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Tao.OpenGl;

namespace すきごせ
{
    public class ModelCustom : Model
    {
        public List<GlBox> boxs;
        public String[] nameTable;
        public Hashtable rotateMode;
        public Hashtable rotateAngle;
        public Hashtable defaultAngle;
        public Hashtable optionPane;

        public int motionMode;

        private int frame;

        public override void render()
        {
            setLoationAngle();

            for (int i = 0; i < boxs.Count; i++ )
            {
                if (optionPane.Contains(nameTable[i]))
                {
                    // Option "b" draws this part without writing depth, so parts drawn after it
                    // are not hidden by it.
                    if (optionPane[nameTable[i]].Equals("b"))
                    {
                        Gl.glDepthMask(Gl.GL_FALSE);
                        boxs[i].render(true);
                        Gl.glDepthMask(Gl.GL_TRUE);

                    }
                    else
                    {
                        boxs[i].render(true);
                    }
                }
                else
                {
                    boxs[i].render(true);
                }

            }
        }

        public void reset()
        {
           for(int i=0;i<boxs.Count;i++)
            {
                if (defaultAngle.Contains(nameTable[i]))
                {
                    Vector3 v = (Vector3)defaultAngle[nameTable[i]];
                    boxs[i].setAngle(v.angleX, v.angleY, v.angleZ);
                }
                else
                {
                    boxs[i].setAngle(0, 0, 0);
                }
            }
        }


        private void setLoationAngle()
        {
            if (motionMode == 1)
            {
                frame += 10;
                for(int i=0;i<boxs.Count;i++)
                {
                    if (rotateMode.Contains(nameTable[i]))
                    {
                        // The amplitude is stored as a boxed int. With an amplitude of 30 at frame
                        // 90, sin is 30. Modes 1 and 2 swing about X in opposite directions, modes
                        // 3 and 4 about Y; any other mode value leaves the part still.
                        double sin = Math.Sin(frame * Math.PI / 180) * (int)rotateAngle[nameTable[i]];
                        int mode = (int)rotateMode[nameTable[i]];
                        if (mode == 1)
                            boxs[i].setAngle(sin, 0, 0);
                        if (mode == 2)
                            boxs[i].setAngle((-sin), 0, 0);
                        if (mode == 3)
                            boxs[i].setAngle(0,sin, 0);
                        if (mode == 4)
                            boxs[i].setAngle(0,(-sin),  0);

                    }
                }
            }
            if (motionMode == 2)
            {
                frame += 10;

                for (int i = 0; i < boxs.Count; i++)
                {
                            // All parts spin together through -180..179 on every axis; frame 10
                            // gives -170.
                            boxs[i].setAngle(frame % 360 - 180, frame % 360 - 180, frame % 360 - 180);
                }

            }
        }
    }
}
