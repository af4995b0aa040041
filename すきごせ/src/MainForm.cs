/*
 * Runs the skin editor window and serves as the Sukigose host that plug-ins and tests drive. A
 * change of a layer's text or a colour bar calls PreviewUpdate, which composes a new 64×32 skin
 * from the part files in draw order and flags it; the next paint of the OpenGL control turns that
 * skin into a texture and renders the current model with it. The model is the built-in biped or
 * one loaded from models/, and a timer repaints while a motion is chosen. Projects carry layer
 * texts, accessories, colours, model name and draw order through SukigoseProject.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SukigosePlugin;
using Tao.OpenGl;

namespace すきごせ
{
    /// <summary>
    /// The editor: chooses a part for each layer, their colours, draw order and accessories,
    /// composes the skin from them and shows it on a model.
    /// </summary>
    public partial class MainForm : Form, Sukigose
    {
        /// <summary>
        /// The layers' folders under parts/ and their captions, indexed as in SukigoseUtil.
        /// </summary>
        public static readonly string[] LayerNames = { "Skin", "Eye", "Cloth", "Hair", "Leg", "Hat" };
        /// <summary>
        /// Compose maps a draw-order item back to its layer by its index here, and GetDrawOrder
        /// compares the list with this order, so captions must stay unique and parallel to
        /// LayerNames.
        /// </summary>
        public static readonly string[] LayerLabels = { "肌", "目", "服", "髪", "足", "帽子" };
        private static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Public so callers can add plug-ins after construction; Compose hands every IImage among
        /// them each layer's pixels.
        /// </summary>
        public List<IPlugin> plugins = new List<IPlugin>();
        private Bitmap skin;
        private Texture texture;
        /// <summary>
        /// Lets the paint handler remake the GL texture once per new skin, at a point where the
        /// control's context is current.
        /// </summary>
        private bool textureChanged;
        private Model model = new ModelBiped();
        /// <summary>
        /// Name of the model shown; the model handler ignores a selection equal to it.
        /// </summary>
        private string modelName = "Default";
        private Optiones optiones = new Optiones();
        /// <summary>
        /// View rotation as a quaternion with the scalar first; { 1, 0, 0, 0 } is no turn.
        /// </summary>
        private double[] rotation = { 1, 0, 0, 0 };
        private Point lastMouse;

        public MainForm()
        {
            InitializeComponent();
            for (int i = 0; i < layerBoxes.Length; i++)
            {
                FillParts(layerBoxes[i], LayerNames[i]);
            }
            FillParts(accessoryBox, "Accessories");
            orderList.Items.AddRange(LayerLabels);
            modelBox.Items.Add("Default");
            if (Directory.Exists(Path.Combine(Dir, "models")))
            {
                string[] files = Directory.GetFiles(Path.Combine(Dir, "models"));
                Array.Sort(files);
                foreach (string file in files)
                {
                    modelBox.Items.Add(Path.GetFileName(file));
                }
            }
            // Raises the model handler, which returns at once because modelName is already
            // "Default".
            modelBox.SelectedIndex = 0;
            motionBox.SelectedIndex = 0;
            propertyGrid.SelectedObject = optiones;
            LoadPlugins();
            // Composes the first skin, so skin is set before any paint or SaveSkin.
            PreviewUpdate();
        }

        private void FillParts(ComboBox box, string layer)
        {
            foreach (string file in Directory.GetFiles(Path.Combine(Dir, "parts", layer), "*.png"))
            {
                box.Items.Add(Path.GetFileNameWithoutExtension(file));
            }
        }

        /// <summary>
        /// Creates each public IPlugin class of the DLLs in plugins/ and lists it in the plug-in menu.
        /// </summary>
        private void LoadPlugins()
        {
            string dir = Path.Combine(Dir, "plugins");
            if (!Directory.Exists(dir)) return;
            foreach (string file in Directory.GetFiles(dir, "*.dll"))
            {
                foreach (Type type in Assembly.LoadFrom(file).GetExportedTypes())
                {
                    // Activator needs a concrete class with a public parameterless constructor;
                    // Load runs before the plug-in is listed.
                    if (type.IsClass && !type.IsAbstract && typeof(IPlugin).IsAssignableFrom(type))
                    {
                        IPlugin plugin = (IPlugin)Activator.CreateInstance(type);
                        plugin.Load();
                        plugins.Add(plugin);
                        // plugin is declared inside the loop, so each entry's lambda runs its own
                        // instance with this window as host.
                        pluginMenu.DropDownItems.Add(plugin.Name + " " + plugin.Version, null, (s, e) => plugin.Run(this));
                    }
                }
            }
        }

        #region Sukigose メンバ

        public string GetVersion
        {
            get { return GetType().Assembly.GetName().Version.ToString(3); }
        }

        public int GetVersionNum
        {
            get { Version v = GetType().Assembly.GetName().Version; return v.Major * 100 + v.Minor; }
        }

        public void GetControl(SukigoseGraphics layer, ref Control control)
        {
            // Accessories gives the chooser combo box, not the list of chosen ones; other layers
            // are found by enum name in LayerNames, and a name missing there gives index -1 and an
            // IndexOutOfRangeException.
            control = layer == SukigoseGraphics.Accessories ? accessoryBox : layerBoxes[Array.IndexOf(LayerNames, layer.ToString())];
        }

        public Form GetForm
        {
            get { return this; }
        }

        public ListBox GetSelectAccessories
        {
            get { return accessoryList; }
        }

        public ComboBox GetSelectModel
        {
            get { return modelBox; }
        }

        public Color GetEyeColor
        {
            get { return BarColor((int)SukigoseColor.EyeR); }
        }

        public Color GetHairColor
        {
            get { return BarColor((int)SukigoseColor.HairR); }
        }

        public Color GetClothColor
        {
            get { return BarColor((int)SukigoseColor.ClothR); }
        }

        public Size GetImageSize
        {
            get { return new Size(64, 32); }
        }

        public bool GetDrawOrder
        {
            get
            {
                for (int i = 0; i < orderList.Items.Count; i++)
                {
                    if (!orderList.Items[i].Equals(LayerLabels[i])) return true;
                }
                return false;
            }
        }

        public void SetColorValue(int value, SukigoseColor trackber)
        {
            // The designer's bars run from 0 to 255 and TrackBar throws
            // ArgumentOutOfRangeException outside that; a changed value recomposes through
            // ValueChanged.
            colorBars[(int)trackber].Value = value;
        }

        public void PreviewUpdate()
        {
            Compose();
            glControl.Invalidate();
        }

        #endregion

        private Color BarColor(int red)
        {
            // red indexes a group's red bar, and the next two bars are its green and blue; the
            // designer places the eye, hair and cloth groups at bars 0, 3 and 6.
            return Color.FromArgb(colorBars[red].Value, colorBars[red + 1].Value, colorBars[red + 2].Value);
        }

        /// <summary>
        /// Draws each layer's part in the draw order onto a transparent skin, eye, hair and cloth
        /// tinted by their colours and handed to the IImage plug-ins, then the accessories.
        /// </summary>
        private void Compose()
        {
            Bitmap bitmap = new Bitmap(GetImageSize.Width, GetImageSize.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                foreach (object item in orderList.Items)
                {
                    // The caption's index is the layer number used for LayerNames, layerBoxes, the
                    // tint and the plug-ins' num.
                    int num = Array.IndexOf(LayerLabels, item);
                    // A layer whose part file is absent becomes a blank transparent bitmap, which
                    // the plug-ins still see.
                    Bitmap part = LoadPart(LayerNames[num], layerBoxes[num].Text) ?? new Bitmap(GetImageSize.Width, GetImageSize.Height);
                    Rectangle rect = new Rectangle(Point.Empty, part.Size);
                    BitmapData data = part.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                    // At 32 bits a pixel each row is width × 4 bytes, so the locked rows form one
                    // block of this size.
                    byte[] bytes = new byte[part.Width * part.Height * 4];
                    Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
                    Color color = num == SukigoseUtil.EYE ? GetEyeColor : num == SukigoseUtil.HAIR ? GetHairColor : num == SukigoseUtil.CLOTH ? GetClothColor : Color.White;
                    // The bytes of a pixel are blue, green, red, alpha.
                    for (int i = 0; i < bytes.Length; i += 4)
                    {
                        // Integer scaling by channel / 255: blue 200 under a colour whose blue is
                        // 128 gives 200 × 128 / 255 = 100; alpha is untouched.
                        bytes[i] = (byte)(bytes[i] * color.B / 255);
                        bytes[i + 1] = (byte)(bytes[i + 1] * color.G / 255);
                        bytes[i + 2] = (byte)(bytes[i + 2] * color.R / 255);
                    }
                    bool draw = true;
                    foreach (IPlugin plugin in plugins)
                    {
                        // Every IImage plug-in sees the buffer, even after another has refused,
                        // and may change it; one false skips the layer.
                        if (plugin is IImage && !((IImage)plugin).PreDraw(num, bytes)) draw = false;
                    }
                    // The possibly edited bytes go back before unlocking, so plug-in changes are
                    // what gets drawn.
                    Marshal.Copy(bytes, 0, data.Scan0, bytes.Length);
                    part.UnlockBits(data);
                    if (draw) g.DrawImage(part, rect);
                    foreach (IPlugin plugin in plugins)
                    {
                        if (plugin is IImage) ((IImage)plugin).PostDraw(num, bytes);
                    }
                    part.Dispose();
                }
                // Accessories go on top of all layers, in list order, untinted and unseen by
                // plug-ins; missing files are skipped, and a repeated name is drawn again.
                foreach (object item in accessoryList.Items)
                {
                    Bitmap part = LoadPart("Accessories", item.ToString());
                    if (part == null) continue;
                    g.DrawImage(part, new Rectangle(Point.Empty, part.Size));
                    part.Dispose();
                }
            }
            if (skin != null) skin.Dispose();
            skin = bitmap;
            textureChanged = true;
        }

        private static Bitmap LoadPart(string layer, string name)
        {
            string path = Path.Combine(Dir, "parts", layer, name + ".png");
            if (!File.Exists(path)) return null;
            using (Image image = Image.FromFile(path))
            {
                // The copy lets the Image be disposed, which frees the file that Image.FromFile
                // holds open.
                return new Bitmap(image);
            }
        }

        public void SaveSkin(string path)
        {
            skin.Save(path, ImageFormat.Png);
        }

        public void SaveProject(string path)
        {
            string[] texts = new string[layerBoxes.Length];
            int[] values = new int[colorBars.Length];
            for (int i = 0; i < layerBoxes.Length; i++) texts[i] = layerBoxes[i].Text;
            for (int i = 0; i < colorBars.Length; i++) values[i] = colorBars[i].Value;
            new SukigoseProject(texts, accessoryList, modelBox.Text, values, orderList).Serializable(path);
        }

        public void OpenProject(string path)
        {
            SukigoseProject project;
            try
            {
                project = SukigoseProject.FromFile(path, layerBoxes.Length, colorBars.Length);
            }
            catch (Exception ex) when (ex is FormatException || ex is IOException)
            {
                MessageBox.Show("プロジェクトを開けません: " + path, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Each changed text or value recomposes through its event; the accessory and order
            // lists raise none, so the closing PreviewUpdate covers them.
            for (int i = 0; i < layerBoxes.Length; i++) layerBoxes[i].Text = project.texts[i];
            accessoryList.Items.Clear();
            foreach (object item in project.acs.Items) accessoryList.Items.Add(item);
            for (int i = 0; i < colorBars.Length; i++) colorBars[i].Value = project.values[i];
            // Runs the model handler, which loads the named file unless it is the model already
            // shown.
            modelBox.SelectedItem = project.type;
            if (project.order != null)
            {
                orderList.Items.Clear();
                foreach (object item in project.order.Items) orderList.Items.Add(item);
            }
            PreviewUpdate();
        }

        private void changed(object sender, EventArgs e)
        {
            PreviewUpdate();
        }

        private void addAccessoryButton_Click(object sender, EventArgs e)
        {
            // An empty choice adds nothing; any other text is added, even one already listed or
            // one with no part file.
            if (accessoryBox.Text == "") return;
            accessoryList.Items.Add(accessoryBox.Text);
            PreviewUpdate();
        }

        private void removeAccessoryButton_Click(object sender, EventArgs e)
        {
            if (accessoryList.SelectedIndex < 0) return;
            accessoryList.Items.RemoveAt(accessoryList.SelectedIndex);
            PreviewUpdate();
        }

        private void MoveOrder(int step)
        {
            int from = orderList.SelectedIndex, to = from + step;
            // From 0 with step -1, to is -1 and nothing moves; with no selection nothing moves
            // either.
            if (from < 0 || to < 0 || to >= orderList.Items.Count) return;
            object item = orderList.Items[from];
            orderList.Items.RemoveAt(from);
            orderList.Items.Insert(to, item);
            orderList.SelectedIndex = to;
            PreviewUpdate();
        }

        private void colorButton_Click(object sender, EventArgs e)
        {
            ColorSelectButton button = (ColorSelectButton)sender;
            // Tag holds the group's red bar index, 0, 3 or 6, from the designer; each bar set
            // below recomposes by itself.
            int red = (int)button.Tag;
            Color color = button.GetColor();
            colorBars[red].Value = color.R;
            colorBars[red + 1].Value = color.G;
            colorBars[red + 2].Value = color.B;
        }

        private void saveSkinMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog { Filter = "PNG|*.png" };
            if (dialog.ShowDialog() == DialogResult.OK) SaveSkin(dialog.FileName);
        }

        private void saveProjectMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            if (dialog.ShowDialog() == DialogResult.OK) SaveProject(dialog.FileName);
        }

        private void openProjectMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            if (dialog.ShowDialog() == DialogResult.OK) OpenProject(dialog.FileName);
        }

        /// <summary>
        /// "Default" is the biped; any other name is a file in models/. A file that ModelLoad
        /// refuses is reported and the model shown stays.
        /// </summary>
        private void modelBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string name = modelBox.SelectedItem.ToString();
            // Skips a reload of the model shown, and stops the re-entry caused when a failed load
            // puts the old name back.
            if (name == modelName) return;
            try
            {
                model = modelBox.SelectedIndex == 0 ? new ModelBiped() : LoadModel(Path.Combine(Dir, "models", name));
                modelName = name;
            }
            catch (Exception ex) when (ex is IOException || ex is FormatException || ex is OverflowException || ex is ArgumentException)
            {
                MessageBox.Show("モデルを読み込めません: " + name, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                modelBox.SelectedItem = modelName;
            }
            motionBox_SelectedIndexChanged(sender, e);
        }

        public static ModelCustom LoadModel(string path)
        {
            ModelLoad load = new ModelLoad(path);
            ModelCustom custom = new ModelCustom();
            custom.boxs = load.getModel();
            custom.nameTable = load.getNames();
            custom.rotateMode = load.getRotate();
            custom.rotateAngle = load.getAngles();
            custom.defaultAngle = load.getDefaultAngles();
            custom.optionPane = load.getOptionPane();
            return custom;
        }

        private void motionBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int mode = motionBox.SelectedIndex;
            if (model is ModelBiped)
            {
                ((ModelBiped)model).motionMode = mode;
            }
            else
            {
                ((ModelCustom)model).motionMode = mode;
                // A stopped custom model returns to its default angles; the biped is not reset
                // here.
                if (mode == 0) ((ModelCustom)model).reset();
            }
            // The timer repaints every 50 ms only while a motion runs.
            timer.Enabled = mode > 0;
            glControl.Invalidate();
        }

        /// <summary>
        /// A drag turns the model about the axis across it, a degree a pixel.
        /// </summary>
        private void glControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            // A drag of dx 3, dy 4 has length 5, which gives a 5° turn about the unit axis (0.8,
            // 0.6, 0).
            double dx = e.X - lastMouse.X, dy = e.Y - lastMouse.Y, length = Math.Sqrt(dx * dx + dy * dy);
            lastMouse = e.Location;
            if (length == 0) return;
            // half is half the turn in radians, and sin carries the 1 / length that makes (dy, dx,
            // 0) a unit axis.
            double half = length * Math.PI / 360, sin = Math.Sin(half) / length;
            GLUtil.qmul(out rotation, new[] { Math.Cos(half), dy * sin, dx * sin, 0 }, rotation);
            glControl.Invalidate();
        }

        private void glControl_Paint(object sender, PaintEventArgs e)
        {
            // The control's context must be current before any GL call, including the texture
            // rebuild.
            glControl.MakeCurrent();
            if (textureChanged)
            {
                if (texture != null) texture.Disponse();
                texture = new Texture(skin);
                textureChanged = false;
            }
            Gl.glViewport(0, 0, glControl.Width, glControl.Height);
            Gl.glMatrixMode(Gl.GL_PROJECTION);
            Gl.glLoadIdentity();
            double aspect = (double)glControl.Width / glControl.Height;
            // The view is 44 units high and 44 × aspect wide, so units are square: at 340 × 300
            // that is 300 / 44 ≈ 6.8 pixels a unit both ways.
            Gl.glOrtho(-22 * aspect, 22 * aspect, -22, 22, -100, 100);
            Gl.glMatrixMode(Gl.GL_MODELVIEW);
            Gl.glLoadIdentity();
            double[] matrix;
            GLUtil.qrot(out matrix, rotation);
            // Applied after the flip and centring below, the drag rotation turns the model about
            // its point y = 8.
            Gl.glMultMatrixd(matrix);
            // The models' y axis points down: turn them upright, their middle at the centre.
            Gl.glRotated(180, 1, 0, 0);
            Gl.glTranslated(0, -8, 0);
            Gl.glClearColor(0.9f, 0.9f, 0.9f, 1);
            Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
            Gl.glEnable(Gl.GL_DEPTH_TEST);
            Gl.glEnable(Gl.GL_BLEND);
            Gl.glBlendFunc(Gl.GL_SRC_ALPHA, Gl.GL_ONE_MINUS_SRC_ALPHA);
            Gl.glEnable(Gl.GL_ALPHA_TEST);
            // Zero-alpha texels are discarded, so they write no depth and hide nothing behind
            // them.
            Gl.glAlphaFunc(Gl.GL_GREATER, 0);
            // GL state lasts between paints, so lighting is turned off each time and only the
            // shadow option turns it back on.
            Gl.glDisable(Gl.GL_LIGHTING);
            if (optiones.ShowGrid)
            {
                Gl.glDisable(Gl.GL_TEXTURE_RECTANGLE_ARB);
                Gl.glColor3d(0.4, 0.4, 0.4);
                Gl.glBegin(Gl.GL_LINES);
                for (int i = -16; i <= 16; i += 4)
                {
                    // Nine lines each way, 4 units apart from -16 to 16, in the plane y = 24.
                    Gl.glVertex3d(i, 24, -16); Gl.glVertex3d(i, 24, 16);
                    Gl.glVertex3d(-16, 24, i); Gl.glVertex3d(16, 24, i);
                }
                Gl.glEnd();
                // The current colour persists and, under the default modulate texture mode, would
                // tint the skin.
                Gl.glColor3d(1, 1, 1);
            }
            if (optiones.ShowShadow)
            {
                Gl.glEnable(Gl.GL_LIGHTING);
                Gl.glEnable(Gl.GL_LIGHT0);
                // Normals are brought back to unit length after GlBox's glScaled, so lighting on
                // scaled boxes keeps its strength.
                Gl.glEnable(Gl.GL_NORMALIZE);
            }
            // A rectangle texture takes pixel coordinates, the units GlBox computes.
            Gl.glBindTexture(Gl.GL_TEXTURE_RECTANGLE_ARB, texture.name[0]);
            model.render();
            glControl.SwapBuffers();
        }
    }
}
