using System.Drawing;
using System.Windows.Forms;

namespace すきごせ
{
    partial class MainForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new MenuStrip();
            this.pluginMenu = new ToolStripMenuItem("プラグイン(&P)");
            this.menuStrip.Items.Add(new ToolStripMenuItem("ファイル(&F)", null,
                new ToolStripMenuItem("プロジェクトを開く(&O)...", null, this.openProjectMenuItem_Click),
                new ToolStripMenuItem("プロジェクトを保存(&S)...", null, this.saveProjectMenuItem_Click),
                new ToolStripMenuItem("スキンをPNGで保存(&E)...", null, this.saveSkinMenuItem_Click)));
            this.menuStrip.Items.Add(this.pluginMenu);
            // レイヤー
            this.layerBoxes = new CustomComboBox[LayerNames.Length];
            for (int i = 0; i < this.layerBoxes.Length; i++)
            {
                this.AddLabel(LayerLabels[i], 10, 38 + 28 * i);
                this.layerBoxes[i] = new CustomComboBox { Location = new Point(70, 35 + 28 * i), Size = new Size(150, 22), Sorted = true };
                this.layerBoxes[i].TextChanged += this.changed;
                this.Controls.Add(this.layerBoxes[i]);
            }
            // アクセサリー
            this.AddLabel("アクセサリー", 10, 208);
            this.accessoryBox = new CustomComboBox { Location = new Point(10, 228), Size = new Size(150, 22), Sorted = true };
            this.addAccessoryButton = new CustomButton { Location = new Point(165, 227), Size = new Size(55, 24), Text = "追加" };
            this.addAccessoryButton.Click += this.addAccessoryButton_Click;
            this.accessoryList = new ListBox { Location = new Point(10, 256), Size = new Size(150, 70) };
            this.removeAccessoryButton = new CustomButton { Location = new Point(165, 256), Size = new Size(55, 24), Text = "削除" };
            this.removeAccessoryButton.Click += this.removeAccessoryButton_Click;
            // 描画順
            this.AddLabel("描画順", 10, 335);
            this.orderList = new ListBox { Location = new Point(10, 355), Size = new Size(150, 95) };
            this.upButton = new CustomButton { Location = new Point(165, 355), Size = new Size(55, 24), Text = "上へ" };
            this.upButton.Click += (s, e) => this.MoveOrder(-1);
            this.downButton = new CustomButton { Location = new Point(165, 385), Size = new Size(55, 24), Text = "下へ" };
            this.downButton.Click += (s, e) => this.MoveOrder(1);
            // 色
            this.colorBars = new CustomTrackBar[9];
            this.colorButtons = new ColorSelectButton[3];
            for (int i = 0; i < this.colorBars.Length; i++)
            {
                if (i % 3 == 0)
                {
                    this.AddLabel(new[] { "目の色", "髪の色", "服の色" }[i / 3], 250, 38 + 42 * i);
                    this.colorButtons[i / 3] = new ColorSelectButton { Location = new Point(330, 33 + 42 * i), Size = new Size(40, 24), Tag = i };
                    this.colorButtons[i / 3].Click += this.colorButton_Click;
                    this.Controls.Add(this.colorButtons[i / 3]);
                }
                this.AddLabel("RGB".Substring(i % 3, 1), 250, 68 + 42 * i - 12 * (i % 3));
                this.colorBars[i] = new CustomTrackBar { AutoSize = false, Location = new Point(270, 62 + 42 * i - 12 * (i % 3)), Size = new Size(200, 30), Maximum = 255, Value = 255, TickStyle = TickStyle.None };
                this.colorBars[i].ValueChanged += this.changed;
                this.Controls.Add(this.colorBars[i]);
            }
            // プレビュー
            this.AddLabel("モデル", 500, 38);
            this.modelBox = new CustomComboBox { Location = new Point(560, 35), Size = new Size(150, 22) };
            this.modelBox.SelectedIndexChanged += this.modelBox_SelectedIndexChanged;
            this.AddLabel("動作", 500, 66);
            this.motionBox = new CustomComboBox { Location = new Point(560, 63), Size = new Size(150, 22) };
            this.motionBox.Items.AddRange(new object[] { "停止", "歩く", "回転" });
            this.motionBox.SelectedIndexChanged += this.motionBox_SelectedIndexChanged;
            this.glControl = new Tao.Platform.Windows.SimpleOpenGlControl { Location = new Point(500, 95), Size = new Size(340, 300) };
            this.glControl.Paint += this.glControl_Paint;
            this.glControl.MouseDown += (s, e) => this.lastMouse = e.Location;
            this.glControl.MouseMove += this.glControl_MouseMove;
            this.propertyGrid = new PropertyGrid { Location = new Point(500, 400), Size = new Size(340, 130), ToolbarVisible = false };
            this.propertyGrid.PropertyValueChanged += (s, e) => this.glControl.Invalidate();
            this.timer = new Timer(this.components) { Interval = 50 };
            this.timer.Tick += (s, e) => this.glControl.Invalidate();
            // MainForm
            this.Controls.AddRange(new Control[] { this.accessoryBox, this.addAccessoryButton, this.accessoryList, this.removeAccessoryButton,
                this.orderList, this.upButton, this.downButton, this.modelBox, this.motionBox, this.glControl, this.propertyGrid, this.menuStrip });
            this.BackgroundImage = Properties.Resources.background;
            this.ClientSize = new Size(850, 540);
            this.MainMenuStrip = this.menuStrip;
            this.Text = "すきごせ";
        }

        #endregion

        private void AddLabel(string text, int x, int y)
        {
            this.Controls.Add(new Label { Text = text, Location = new Point(x, y), AutoSize = true, BackColor = Color.Transparent });
        }

        private MenuStrip menuStrip;
        private ToolStripMenuItem pluginMenu;
        private CustomComboBox[] layerBoxes;
        private CustomComboBox accessoryBox;
        private CustomButton addAccessoryButton;
        private ListBox accessoryList;
        private CustomButton removeAccessoryButton;
        private ListBox orderList;
        private CustomButton upButton;
        private CustomButton downButton;
        private CustomTrackBar[] colorBars;
        private ColorSelectButton[] colorButtons;
        private CustomComboBox modelBox;
        private CustomComboBox motionBox;
        private Tao.Platform.Windows.SimpleOpenGlControl glControl;
        private PropertyGrid propertyGrid;
        private Timer timer;
    }
}
