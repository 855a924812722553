/*
 * Repeatedly sends a recruit request on a Windows Forms timer and lists the two heroes each reply
 * returns, coloured by their hero code. The start button arms the timer. Each tick posts to
 * posturl, adds the results, then re-reads the slider to set the next interval. The stop button or
 * any stop condition halts the timer, and posturl must be set by the caller before starting
 * because every tick sends to it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using T3Kindoms.Com.Peldaria.Net;
using T3Kindoms.Com.Peldaria.Utils;

namespace T3Kindoms
{
    public class RecruitForm : Form
    {
        private Panel panel1;
        private Button startbtn;
        private TrackBar timespan;
        private Label label1;
        private TextBox textBox1;
        private Button stopbtn;
        private CheckBox bluecheck;
        private Timer recruitTimer;
        private ListView listView1;
        int tick = 0;
        public string posturl = "";
        private IContainer components = null;

        public RecruitForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs only when the user drags the slider. Its range is 500–5000 in steps of 500, and the
        /// text box shows the value with a 毫秒 suffix.
        /// </summary>
        private void Ticktime_Scroll(object sender, EventArgs e)
        {
            tick = timespan.Value;
            textBox1.Text = timespan.Value.ToString() + "毫秒";
        }

        private void RecruitForm_Load(object sender, EventArgs e)
        {
            // Setting Value in code does not raise Scroll, so the text box is filled here as well.
            // This raises the designer's starting value of 500 to 1000.
            timespan.Value = 1000;
            textBox1.Text = timespan.Value.ToString() + "毫秒";
        }

        private void startbtn_Click(object sender, EventArgs e)
        {
            // The first tick fires after 100 ms. The tick handler then switches the timer to the
            // slider interval.
            recruitTimer.Interval = 100;
            recruitTimer.Start();
        }

        private void recruitTimer_Tick(object sender, EventArgs e)
        {
            // Sends request 10615 with argument 1. A feedback of 1000 means success, 1 means no
            // tokens are left, and anything else is treated as an error.
            PubList entity = new PubList(SendMessage.Write(posturl, 10615, new int[] { 1 }));
            if (entity.feedback == 1000)
            {
                ListViewItem item1 = new ListViewItem(Utils.CodeToName(entity.heroCode1.ToString()), 0);
                item1.ForeColor = Utils.CodeToColor(entity.heroCode1.ToString());
                // BeginUpdate and EndUpdate keep the list from redrawing between the two
                // additions. EnsureVisible scrolls to the newest entry.
                listView1.BeginUpdate();
                listView1.Items.Add(item1);

                ListViewItem item2 = new ListViewItem(Utils.CodeToName(entity.heroCode2.ToString()), 1);
                item2.ForeColor = Utils.CodeToColor(entity.heroCode2.ToString());
                listView1.Items.Add(item2);
                item2.EnsureVisible();
                listView1.EndUpdate();

                if (item1.ForeColor == Color.Red || item2.ForeColor == Color.Red)
                {
                    // The timer is stopped before the modal box appears, because a Windows Forms
                    // timer keeps ticking while a message box is open.
                    recruitTimer.Stop();
                    MessageBox.Show("恭喜获得红色武将，请前往酒馆招募！");
                }

                // Blue results stop the run only when the checkbox is ticked. Red results always
                // stop it.
                if (bluecheck.Checked)
                {
                    if (item1.ForeColor == Color.Blue || item2.ForeColor == Color.Blue)
                    {
                        recruitTimer.Stop();
                        MessageBox.Show("恭喜获得蓝色武将，请前往酒馆招募！");
                    }
                }
            }
            else if (entity.feedback == 1)
            {
                this.recruitTimer.Stop();
                MessageBox.Show("初级招贤令已经用尽！");
            }
            else
            {
                recruitTimer.Stop();
                MessageBox.Show("不能招募，未知错误！");
            }
            // This runs after every tick, so a slider change takes effect from the next interval.
            // For example, if the slider is at 2000, the next tick comes 2 s later.
            recruitTimer.Interval = timespan.Value;
        }

        private void stopbtn_Click(object sender, EventArgs e)
        {
            recruitTimer.Stop();
        }

        /// <summary>
        /// components owns recruitTimer, so disposing it also releases the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RecruitForm));
            this.panel1 = new Panel();
            this.startbtn = new Button();
            this.timespan = new TrackBar();
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.stopbtn = new Button();
            this.bluecheck = new CheckBox();
            this.recruitTimer = new Timer(this.components);
            this.listView1 = new DoubleBufferListView();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.timespan)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.listView1);
            this.panel1.Location = new Point(14, 71);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(596, 239);
            this.panel1.TabIndex = 1;
            // 
            // startbtn
            // 
            this.startbtn.Location = new Point(255, 22);
            this.startbtn.Name = "startbtn";
            this.startbtn.Size = new Size(75, 23);
            this.startbtn.TabIndex = 2;
            this.startbtn.Text = "开始";
            this.startbtn.UseVisualStyleBackColor = true;
            this.startbtn.Click += new EventHandler(this.startbtn_Click);
            // 
            // timespan
            // 
            this.timespan.LargeChange = 1000;
            this.timespan.Location = new Point(12, 22);
            this.timespan.Maximum = 5000;
            this.timespan.Minimum = 500;
            this.timespan.Name = "timespan";
            this.timespan.Size = new Size(163, 45);
            this.timespan.SmallChange = 500;
            this.timespan.TabIndex = 3;
            this.timespan.TickFrequency = 500;
            this.timespan.Value = 500;
            this.timespan.Scroll += new EventHandler(this.Ticktime_Scroll);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(182, 13);
            this.label1.Name = "label1";
            this.label1.Size = new Size(53, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "招募间隔";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(181, 35);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(54, 21);
            this.textBox1.TabIndex = 5;
            this.textBox1.TextAlign = HorizontalAlignment.Right;
            // 
            // stopbtn
            // 
            this.stopbtn.Location = new Point(351, 22);
            this.stopbtn.Name = "stopbtn";
            this.stopbtn.Size = new Size(75, 23);
            this.stopbtn.TabIndex = 6;
            this.stopbtn.Text = "停止";
            this.stopbtn.UseVisualStyleBackColor = true;
            this.stopbtn.Click += new EventHandler(this.stopbtn_Click);
            // 
            // bluecheck
            // 
            this.bluecheck.AutoSize = true;
            this.bluecheck.Location = new Point(456, 26);
            this.bluecheck.Name = "bluecheck";
            this.bluecheck.Size = new Size(84, 16);
            this.bluecheck.TabIndex = 7;
            this.bluecheck.Text = "遇到蓝将停";
            this.bluecheck.UseVisualStyleBackColor = true;
            // 
            // recruitTimer
            // 
            this.recruitTimer.Tick += new EventHandler(this.recruitTimer_Tick);
            // 
            // listView1
            // 
            this.listView1.BackColor = Color.Sienna;
            this.listView1.Location = new Point(4, 3);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(589, 233);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            // 
            // RecruitForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(614, 312);
            this.Controls.Add(this.bluecheck);
            this.Controls.Add(this.stopbtn);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.timespan);
            this.Controls.Add(this.startbtn);
            this.Controls.Add(this.panel1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RecruitForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "武将招募系统";
            this.Load += new EventHandler(this.RecruitForm_Load);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.timespan)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    class DoubleBufferListView : ListView
    {
        /// <summary>
        /// DoubleBuffered listView控件
        /// </summary>
        public DoubleBufferListView()
        {
            // These styles paint through an off-screen buffer, and UpdateStyles applies them to
            // the control.
            base.SetStyle(
                            ControlStyles.AllPaintingInWmPaint |
                            ControlStyles.DoubleBuffer |
                            ControlStyles.OptimizedDoubleBuffer,
                            true);
            base.UpdateStyles();
        }
    }
}
