/*
 * Checks the preview models' poses: the built-in biped after one walk and one spin render, and
 * custom models read from text files by MainForm.LoadModel, covering box, mirror, option, scale
 * and amplitude lines, their motion and reset, and bad numbers refused both by LoadModel and by
 * the window's model box.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using すきごせ;

public class ModelTests
{
    [Fact]
    public void BipedWalksAndSpins()
    {
        ModelBiped biped = new ModelBiped();
        // After one walk render the limbs swing by sin 10° × 50 ≈ 8.68 degrees, the arms opposite
        // each other and each leg opposite its arm.
        biped.motionMode = 1;
        biped.render();
        double swing = Math.Sin(10 * Math.PI / 180) * 50;
        Assert.Equal(swing, biped.leftArm.angleX, 9);
        Assert.Equal(-swing, biped.rightArm.angleX, 9);
        Assert.Equal(-swing, biped.leftLeg.angleX, 9);
        Assert.Equal(swing, biped.rightLeg.angleX, 9);
        biped.motionMode = 2;
        biped.render();
        Assert.Equal(20, biped.head.angleY);
    }

    static string ModelFile(string text)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void ModelFileLinesMoveAndReturnToTheirDefaults()
    {
        // The CRLF line, the blank line and the four-field line are expected to load without error
        // and add no name.
        ModelCustom model = MainForm.LoadModel(ModelFile(
            "head,8,8,8,0,0,0,-4,-8,-4,0,0\r\n" +
            "arm,4,12,4,5,2,0,-1,-2,-2,40,16,0,0,30\n" +
            "arm,m\n" +
            "hat,8,8,8,0,0,0,-4,-8,-4,32,0\n" +
            "hat,b\n" +
            "&scale,hat,1.3\n" +
            "$nod1,head,30\n" +
            "$shake1,arm,40\n" +
            "\n" +
            "a,b,c,d\n"));
        Assert.Equal(new[] { "head", "arm", "hat" }, model.nameTable);
        Assert.True(model.boxs[1].mirror);
        Assert.False(model.boxs[0].mirror);
        Assert.Equal(1.3, model.boxs[2].scale);
        Assert.Equal("b", model.optionPane["hat"]);
        Assert.Equal(30, model.boxs[1].angleZ);

        model.motionMode = 1;
        // Three walk renders are expected to bring the head to 15 of its nod amplitude 30 and the
        // arm to 20 of its shake amplitude 40, clearing the arm's default z angle of 30.
        for (int i = 0; i < 3; i++) model.render();
        Assert.Equal(15, model.boxs[0].angleX, 9);
        Assert.Equal(20, model.boxs[1].angleY, 9);
        Assert.Equal(0, model.boxs[1].angleZ);
        Assert.Equal(0, model.boxs[2].angleX);

        model.motionMode = 0;
        model.reset();
        Assert.Equal(new double[] { 0, 0, 30 }, new[] { model.boxs[1].angleX, model.boxs[1].angleY, model.boxs[1].angleZ });
        Assert.Equal(0, model.boxs[0].angleX);

        model.motionMode = 2;
        model.render();
        Assert.Equal(-140, model.boxs[2].angleZ);
    }

    [Fact]
    public void ModelFileWithABadNumberIsRefused()
    {
        Assert.Throws<IOException>(() => MainForm.LoadModel(ModelFile("head,8,x,8,0,0,0,-4,-8,-4,0,0\n")));

        // The window reports a file with a bad amplitude too and keeps its model; the timer closes
        // the report.
        string models = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "models");
        Directory.CreateDirectory(models);
        File.WriteAllText(Path.Combine(models, "t_badamp.txt"), "head,8,8,8,0,0,0,-4,-8,-4,0,0\n$nod1,head,x\n");
        MainForm form = new MainForm();
        // A Windows Forms timer keeps ticking inside the modal report's message loop, so it is
        // started before the selection that raises the report.
        Timer timer = new Timer { Interval = 200, Enabled = true };
        timer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) if (f != form) f.Close(); };
        form.GetSelectModel.SelectedItem = "t_badamp.txt";
        timer.Dispose();
        Assert.Equal("Default", form.GetSelectModel.Text);
    }
}
