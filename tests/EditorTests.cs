/*
 * Drives the editor window from outside: the static constructor writes four part images into the
 * parts folders, and the tests set layers, colours, accessories and draw order through the host
 * interface, then read pixels back from the skin saved as PNG or from a screen capture of the
 * preview. Other tests round-trip a project file, read hand-written older project layouts and
 * exercise plug-ins. The tests share those folders and real forms, so parallel runs are switched
 * off.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SukigosePlugin;
using Xunit;
using すきごせ;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EditorTests
{
    /// <summary>
    /// The editor reads parts/ and models/ from this same base directory, so files written here are
    /// what a new MainForm lists.
    /// </summary>
    static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

    /// <summary>
    /// Runs before the first test, so every MainForm built later lists these parts; the
    /// parts/&lt;layer&gt; folders must already exist, as Bitmap.Save creates none.
    /// </summary>
    static EditorTests()
    {
        Part("Skin", "t_skin", Color.FromArgb(200, 100, 50), new Rectangle(0, 0, 16, 16));
        Part("Eye", "t_eye", Color.White, new Rectangle(8, 8, 4, 2));
        Part("Hat", "t_hat", Color.FromArgb(0, 0, 255), new Rectangle(40, 0, 8, 8));
        Part("Accessories", "t_acc", Color.FromArgb(0, 255, 0), new Rectangle(10, 10, 1, 1));
    }

    static void Part(string layer, string name, Color color, Rectangle rect)
    {
        using (Bitmap bitmap = new Bitmap(64, 32))
        {
            using (Graphics g = Graphics.FromImage(bitmap)) g.FillRectangle(new SolidBrush(color), rect);
            bitmap.Save(Path.Combine(Dir, "parts", layer, name + ".png"));
        }
    }

    [Fact]
    public void PreviewShowsTheSkinsFrontsWithTheLeftArmMirrored()
    {
        // Red and lime fill the left and right halves of texture area x 8–15, y 8–15, and blue and
        // yellow the two halves of x 44–47, y 20–31, where the test later expects them on screen.
        using (Bitmap bitmap = new Bitmap(64, 32))
        {
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.FillRectangle(Brushes.Red, 8, 8, 4, 8);
                g.FillRectangle(Brushes.Lime, 12, 8, 4, 8);
                g.FillRectangle(Brushes.Blue, 44, 20, 2, 12);
                g.FillRectangle(Brushes.Yellow, 46, 20, 2, 12);
            }
            bitmap.Save(Path.Combine(Dir, "parts", "Skin", "t_front.png"));
        }
        MainForm form = new MainForm();
        Layer(form, SukigoseGraphics.Skin).Text = "t_front";
        form.Show();
        // Pumps messages for about a second so the preview gets painted; CopyFromScreen reads the
        // real screen, so the window must be visible and uncovered.
        for (int i = 0; i < 50; i++)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        Control preview = form.Controls.OfType<Tao.Platform.Windows.SimpleOpenGlControl>().Single();
        Bitmap shot = new Bitmap(preview.Width, preview.Height);
        using (Graphics g = Graphics.FromImage(shot)) g.CopyFromScreen(preview.PointToScreen(Point.Empty), Point.Empty, preview.Size);
        form.Close();
        // The biped stands upright, facing us, 300/44 pixels a unit, its y = 8 at the middle.
        Func<double, double, int> at = (x, y) => shot.GetPixel(170 + (int)(x * 300 / 44), 150 + (int)((y - 8) * 300 / 44)).ToArgb();
        // at(-2, -4) reads pixel (170 − 13, 150 − 81) = (157, 69), left of centre in the upper
        // part of the view.
        Assert.Equal(Color.Red.ToArgb(), at(-2, -4));
        Assert.Equal(Color.Lime.ToArgb(), at(2, -4));
        // Left to right the arms read blue, yellow, yellow, blue: the mirrored left arm takes the
        // same strip reversed.
        Assert.Equal(Color.Blue.ToArgb(), at(-7, 6));
        Assert.Equal(Color.Yellow.ToArgb(), at(-5, 6));
        Assert.Equal(Color.Yellow.ToArgb(), at(5, 6));
        Assert.Equal(Color.Blue.ToArgb(), at(7, 6));
    }

    /// <summary>
    /// Setting Text on the returned box raises TextChanged, which recomposes the skin at once.
    /// </summary>
    static ComboBox Layer(Sukigose host, SukigoseGraphics layer)
    {
        Control control = null;
        host.GetControl(layer, ref control);
        return (ComboBox)control;
    }

    static ListBox Order(MainForm form)
    {
        return form.Controls.OfType<ListBox>().Single(l => l.Items.Contains("肌"));
    }

    static Bitmap Saved(MainForm form)
    {
        string path = Path.GetTempFileName();
        form.SaveSkin(path);
        using (Image image = Image.FromFile(path)) return new Bitmap(image);
    }

    [Fact]
    public void ComposesLayersInOrderWithColoursAndAccessories()
    {
        MainForm form = new MainForm();
        Assert.NotNull(form.BackgroundImage);
        Layer(form, SukigoseGraphics.Skin).Text = "t_skin";
        Layer(form, SukigoseGraphics.Eye).Text = "t_eye";
        // White eye pixels times (100, 150, 200) / 255 give exactly (100, 150, 200); each bar
        // change recomposes by itself.
        form.SetColorValue(100, SukigoseColor.EyeR);
        form.SetColorValue(150, SukigoseColor.EyeG);
        form.SetColorValue(200, SukigoseColor.EyeB);
        form.GetSelectAccessories.Items.Add("t_acc");
        // Adding to the accessory list raises no recompose, hence the explicit call.
        form.PreviewUpdate();
        Bitmap skin = Saved(form);
        Assert.Equal(Color.FromArgb(200, 100, 50).ToArgb(), skin.GetPixel(0, 0).ToArgb());
        Assert.Equal(Color.FromArgb(100, 150, 200).ToArgb(), skin.GetPixel(8, 8).ToArgb());
        Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), skin.GetPixel(10, 10).ToArgb());
        Assert.Equal(0, skin.GetPixel(30, 20).A);
        Assert.False(form.GetDrawOrder);

        // Drawn last, the skin covers the eye.
        ListBox order = Order(form);
        order.Items.Remove("肌");
        // Remove and Add move 肌 to the end without any change event, so PreviewUpdate follows.
        order.Items.Add("肌");
        form.PreviewUpdate();
        Assert.True(form.GetDrawOrder);
        Assert.Equal(Color.FromArgb(200, 100, 50).ToArgb(), Saved(form).GetPixel(8, 8).ToArgb());
    }

    [Fact]
    public void ProjectSavedFromTheWindowOpensIntoTheSameState()
    {
        // The model file must exist before the window is built, as the constructor lists models/
        // only once.
        Directory.CreateDirectory(Path.Combine(Dir, "models"));
        File.WriteAllText(Path.Combine(Dir, "models", "t_model.txt"), "head,8,8,8,0,0,0,-4,-8,-4,0,0\n");
        MainForm form = new MainForm();
        Layer(form, SukigoseGraphics.Skin).Text = "t_skin";
        Layer(form, SukigoseGraphics.Hat).Text = "t_hat";
        form.GetSelectAccessories.Items.Add("t_acc");
        // The other hair bars stay at their starting 255, so the hair colour comes back as (255,
        // 12, 255).
        form.SetColorValue(12, SukigoseColor.HairG);
        form.GetSelectModel.SelectedItem = "t_model.txt";
        ListBox order = Order(form);
        order.Items.Remove("帽子");
        order.Items.Insert(0, "帽子");
        string path = Path.GetTempFileName();
        form.SaveProject(path);

        MainForm opened = new MainForm();
        opened.OpenProject(path);
        Assert.Equal("t_skin", Layer(opened, SukigoseGraphics.Skin).Text);
        Assert.Equal("t_hat", Layer(opened, SukigoseGraphics.Hat).Text);
        Assert.Equal("", Layer(opened, SukigoseGraphics.Eye).Text);
        Assert.Equal(new object[] { "t_acc" }, opened.GetSelectAccessories.Items.Cast<object>());
        Assert.Equal(Color.FromArgb(255, 12, 255), opened.GetHairColor);
        Assert.Equal("t_model.txt", opened.GetSelectModel.Text);
        Assert.Equal(order.Items.Cast<object>(), Order(opened).Items.Cast<object>());
        Assert.Equal(Saved(form).GetPixel(40, 0).ToArgb(), Saved(opened).GetPixel(40, 0).ToArgb());
    }

    /// <summary>
    /// Writes an older layout with BinaryWriter: the marker, six suffixed layer texts, count 2 and
    /// two suffixed accessories, nine colour bytes 0, 20, …, 160, and a trailing true; strings
    /// carry BinaryWriter's length prefix.
    /// </summary>
    static string OldProject(string marker, string suffix)
    {
        string path = Path.GetTempFileName();
        using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
        {
            writer.Write(marker);
            foreach (string text in new[] { "s", "e", "c", "h", "l", "" }) writer.Write(text + suffix);
            writer.Write(2);
            writer.Write("a" + suffix);
            writer.Write("b" + suffix);
            for (int i = 0; i < 9; i++) writer.Write((byte)(i * 20));
            writer.Write(true);
        }
        return path;
    }

    [Theory]
    [InlineData("NSI", ".png")]
    [InlineData("92NSI2", "")]
    public void OlderProjectLayoutsOpen(string marker, string suffix)
    {
        // In the NSI layout the texts carry ".png", and they must come back with it stripped.
        SukigoseProject project = SukigoseProject.FromFile(OldProject(marker, suffix), 6, 9);
        Assert.Equal(new[] { "s", "e", "c", "h", "l", "" }, project.texts);
        Assert.Equal(new object[] { "a", "b" }, project.acs.Items.Cast<object>());
        Assert.Equal(new[] { 0, 20, 40, 60, 80, 100, 120, 140, 160 }, project.values);
        // No model name or order list was written, so "Default" and a null order are expected.
        Assert.Equal("Default", project.type);
        Assert.Null(project.order);
    }

    [Fact]
    public void AnotherMarkerIsRefused()
    {
        Assert.Throws<FormatException>(() => SukigoseProject.FromFile(OldProject("/^92NSI2", ""), 6, 9));
    }

    [Fact]
    public void RandomColorFromPluginsSetsTheColours()
    {
        MainForm form = new MainForm();
        Layer(form, SukigoseGraphics.Eye).Text = "t_eye";
        // Item 1 is the plug-in menu after File; it must hold exactly one entry, whose text is
        // Name, a space, then Version.
        ToolStripItem item = ((ToolStripMenuItem)form.MainMenuStrip.Items[1]).DropDownItems.Cast<ToolStripItem>().Single();
        Assert.Equal("色ランダムプラグイン 1.0", item.Text);
        var runs = new List<Color[]>();
        for (int i = 0; i < 2; i++)
        {
            Thread.Sleep(50);
            item.PerformClick();
            runs.Add(new[] { form.GetEyeColor, form.GetHairColor, form.GetClothColor });
            Assert.All(runs[i], c => Assert.True(c.R < 50 && c.G < 50 && c.B < 50));
            Assert.Equal(form.GetEyeColor.ToArgb(), Saved(form).GetPixel(8, 8).ToArgb());
        }
        Assert.NotEqual(runs[0], runs[1]);
    }

    /// <summary>
    /// A test IImage plug-in that logs the layer numbers its hooks see, copies the eye buffer,
    /// paints the skin's first pixel and refuses the hat.
    /// </summary>
    class Recorder : IPlugin, IImage
    {
        public List<int> pre = new List<int>(), post = new List<int>();
        public byte[] eye;
        public string Name { get { return "recorder"; } }
        public string Version { get { return "1"; } }
        public void Load() { }
        public void Run(Sukigose host) { }

        public bool PreDraw(int num, byte[] buffer)
        {
            pre.Add(num);
            if (num == SukigoseUtil.EYE) eye = (byte[])buffer.Clone();
            // The skin's first pixel is drawn as left here, blue.
            if (num == SukigoseUtil.SKIN) { buffer[0] = 255; buffer[1] = 0; buffer[2] = 0; }
            return num != SukigoseUtil.HAT;
        }

        public void PostDraw(int num, byte[] buffer)
        {
            post.Add(num);
        }
    }

    [Fact]
    public void ImagePluginsSeeEachLayerAndMayRefuseIt()
    {
        MainForm form = new MainForm();
        Recorder recorder = new Recorder();
        form.plugins.Add(recorder);
        Layer(form, SukigoseGraphics.Skin).Text = "t_skin";
        Layer(form, SukigoseGraphics.Eye).Text = "t_eye";
        Layer(form, SukigoseGraphics.Hat).Text = "t_hat";
        form.SetColorValue(0, SukigoseColor.EyeG);
        // The Text and colour changes above each recomposed through the recorder; clearing leaves
        // only this PreviewUpdate's calls.
        recorder.pre.Clear();
        recorder.post.Clear();
        form.PreviewUpdate();
        // Layers arrive in the starting draw order, skin 0 to hat 5, and PostDraw sees the same
        // sequence, the refused hat included.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, recorder.pre);
        Assert.Equal(recorder.pre, recorder.post);
        Assert.Equal(64 * 32 * 4, recorder.eye.Length);
        // Pixel (8, 8) starts at byte (8 × 64 + 8) × 4 = 2080; white with green 0 gives blue 255,
        // green 0, red 255, alpha 255.
        Assert.Equal(new byte[] { 255, 0, 255, 255 }, recorder.eye.Skip((8 * 64 + 8) * 4).Take(4));
        Bitmap skin = Saved(form);
        // Bytes 255, 0, 0 in blue-green-red order read back as pure blue, so the plug-in's edit
        // was drawn.
        Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), skin.GetPixel(0, 0).ToArgb());
        Assert.Equal(0, skin.GetPixel(40, 0).A);
    }
}
