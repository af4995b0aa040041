/*
 * Humanoid model made of seven boxes. Each box has a texture offset into a shared image, and the
 * left limbs reuse the right limbs' regions, mirrored. Each render call first updates the part
 * angles for the current motionMode and then draws the parts. Modes 1 and 2 advance frame by 10 on
 * every render, so the animation speed follows the render rate. Any other mode leaves the angles
 * unchanged.
 */
using System;
using System.Drawing;
using Tao.OpenGl;

namespace すきごせ
{
    public class ModelBiped : Model
    {
        public GlBox head;
        public GlBox headwear;
        public GlBox body;
        public GlBox rightArm;
        public GlBox leftArm;
        public GlBox rightLeg;
        public GlBox leftLeg;

        public int motionMode;

        private int frame;

        public ModelBiped()
        {
            head = new GlBox(8, 8, 8, 0, 0, 0, -4, -8, -4);//head
            head.texturePoint = new Point(0, 0);
            headwear = new GlBox(8, 8, 8, 0, 0, 0, -4, -8, -4, 1.1);//head
            headwear.texturePoint = new Point(32, 0);
            body = new GlBox(8, 12, 4, 0, 0, 0, -4, 0, -2);//body
            body.texturePoint = new Point(16, 16);
            rightArm = new GlBox(4, 12, 4, -5, 2, 0, -3, -2, -2);//right arm
            rightArm.texturePoint = new Point(40, 16);
            leftArm = new GlBox(4, 12, 4, 5, 2, 0, -1, -2, -2);//left arm
            leftArm.texturePoint = new Point(40, 16);
            leftArm.mirror = true;
            rightLeg = new GlBox(4, 12, 4, -2, 12, 0, -2, 0, -2);//right leg
            rightLeg.texturePoint = new Point(0, 16);
            leftLeg = new GlBox(4, 12, 4, 2, 12, 0, -2, 0, -2);//left leg
            leftLeg.texturePoint = new Point(0, 16);
            leftLeg.mirror = true;
        }

        public override void render()
        {
            setLoationAngle();

            rightLeg.render(true);
            leftLeg.render(true);
            rightArm.render(true);
            body.render(true);
            leftArm.render(true);
            head.render(true);
            // Depth writes are turned off only for headwear, which is drawn last. It is still
            // depth-tested against the parts already drawn but writes no depth. The mask is
            // restored for the next frame.
            Gl.glDepthMask(Gl.GL_FALSE);
            headwear.render(true);
            Gl.glDepthMask(Gl.GL_TRUE);
        }

        private void setLoationAngle()
        {
            if (motionMode == 1)
            {
                frame += 10;
                // Walking swing of up to 50 in either direction. At frame 90, sin is 50: left arm
                // 50, right arm -50, left leg -50, right leg 50, so each limb moves against its
                // neighbour.
                double sin = Math.Sin(frame * Math.PI / 180) * 50;
                leftArm.setAngle(sin, 0, 0);
                rightArm.setAngle(-sin, 0, 0);
                leftLeg.setAngle(-sin, 0, 0);
                rightLeg.setAngle(sin, 0, 0);
            }
            if (motionMode == 2)
            {
                frame += 10;
                // Every part gets the same angle on all three axes, wrapped to 0..359; at frame
                // 370 each angle is 10.
                head.setAngle(frame % 360, frame % 360, frame % 360);
                headwear.setAngle(frame % 360, frame % 360, frame % 360);
                body.setAngle(frame % 360, frame % 360, frame % 360);
                rightArm.setAngle(frame % 360, frame % 360, frame % 360);
                leftArm.setAngle(frame % 360, frame % 360, frame % 360);
                rightLeg.setAngle(frame % 360, frame % 360, frame % 360);
                leftLeg.setAngle(frame % 360, frame % 360, frame % 360);

            }
        }
    }
}
