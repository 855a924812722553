/*
 * The main window. It holds the game address (Global.posturl) and a target id (Global.pvpid), opens
 * the recruit and ambush forms, runs Game's calls against the address, takes a CDKEY for
 * Global.BeVip, and writes each outcome into a read-only log.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace T3Kindoms
{
    public class MainForm : Form
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox urlbox;
        private TextBox idbox;
        private TextBox cdkeybox;
        private Button recruitbtn;
        private Button robbtn;
        private Button tokenbtn;
        private Button walkbtn;
        private Button pvpbtn;
        private Button signbtn;
        private Button giftbtn;
        private Button vipbtn;
        private TextBox logbox;
        private IContainer components = null;

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Appends one line to the read-only log box.
        /// </summary>
        private void Log(string text)
        {
            this.logbox.AppendText(text + Environment.NewLine);
        }

        /// <summary>
        /// Every edit copies the box into the shared Global.posturl, which each button reads at
        /// click time.
        /// </summary>
        private void urlbox_TextChanged(object sender, EventArgs e)
        {
            Global.posturl = this.urlbox.Text;
        }

        /// <summary>
        /// Every edit copies the box into Global.pvpid, which the merchant and PVP buttons read.
        /// </summary>
        private void idbox_TextChanged(object sender, EventArgs e)
        {
            Global.pvpid = this.idbox.Text;
        }

        /// <summary>
        /// The form gets the address at opening; later edits here don't change the posturl it
        /// already holds.
        /// </summary>
        private void recruitbtn_Click(object sender, EventArgs e)
        {
            RecruitForm recruit = new RecruitForm();
            recruit.posturl = Global.posturl;
            recruit.Show();
        }

        /// <summary>
        /// The ambush form takes the address in its constructor.
        /// </summary>
        private void robbtn_Click(object sender, EventArgs e)
        {
            new RobForm(Global.posturl).Show();
        }

        /// <summary>
        /// Gettoken fills Game's static counters, which are then read back for the log line.
        /// </summary>
        private void tokenbtn_Click(object sender, EventArgs e)
        {
            Game.Gettoken(Global.posturl);
            this.Log("竞技场令：" + Game.arenatoken + "，行走货商：" + Game.walknpc + "，PVP令：" + Game.pvptoken + "，PVE令：" + Game.pvetoken);
        }

        /// <summary>
        /// int.Parse throws when the target ID box is empty or not numeric; Game.news holds the
        /// text Getwalk leaves behind.
        /// </summary>
        private void walkbtn_Click(object sender, EventArgs e)
        {
            Game.Getwalk(Global.posturl, int.Parse(Global.pvpid));
            this.Log(Game.news);
        }

        /// <summary>
        /// The id goes as text here, unlike the merchant call, and the logged outcome is read from
        /// Game.news.
        /// </summary>
        private void pvpbtn_Click(object sender, EventArgs e)
        {
            Game.PVP_fight(Global.posturl, Global.pvpid);
            this.Log(Game.news);
        }

        /// <summary>
        /// The log line is written after the call without looking at any reply.
        /// </summary>
        private void signbtn_Click(object sender, EventArgs e)
        {
            Game.DailySignIn(Global.posturl);
            this.Log("已签到。");
        }

        /// <summary>
        /// As with sign-in, the log line follows the call without checking a reply.
        /// </summary>
        private void giftbtn_Click(object sender, EventArgs e)
        {
            Game.GetVipGift(Global.posturl);
            this.Log("已领取VIP礼包。");
        }

        /// <summary>
        /// Global.BeVip reports the result itself; MainFormTests shows a wrong key gives a message
        /// box and writes no CDKEY.dll.
        /// </summary>
        private void vipbtn_Click(object sender, EventArgs e)
        {
            Global.BeVip(this.cdkeybox.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The TextChanged handlers are attached here, so Global's address and id follow the boxes
        /// only once this has run.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.urlbox = new TextBox();
            this.idbox = new TextBox();
            this.cdkeybox = new TextBox();
            this.recruitbtn = new Button();
            this.robbtn = new Button();
            this.tokenbtn = new Button();
            this.walkbtn = new Button();
            this.pvpbtn = new Button();
            this.signbtn = new Button();
            this.giftbtn = new Button();
            this.vipbtn = new Button();
            this.logbox = new TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Text = "游戏地址";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 48);
            this.label2.Name = "label2";
            this.label2.Text = "目标ID";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(12, 141);
            this.label3.Name = "label3";
            this.label3.Text = "CDKEY";
            // 
            // urlbox
            // 
            this.urlbox.Location = new Point(80, 15);
            this.urlbox.Name = "urlbox";
            this.urlbox.Size = new Size(380, 21);
            this.urlbox.TabIndex = 1;
            this.urlbox.TextChanged += new EventHandler(this.urlbox_TextChanged);
            // 
            // idbox
            // 
            this.idbox.Location = new Point(80, 45);
            this.idbox.Name = "idbox";
            this.idbox.Size = new Size(120, 21);
            this.idbox.TabIndex = 2;
            this.idbox.TextChanged += new EventHandler(this.idbox_TextChanged);
            // 
            // cdkeybox
            // 
            this.cdkeybox.Location = new Point(80, 138);
            this.cdkeybox.Name = "cdkeybox";
            this.cdkeybox.Size = new Size(290, 21);
            this.cdkeybox.TabIndex = 3;
            // 
            // recruitbtn
            // 
            this.recruitbtn.Location = new Point(12, 75);
            this.recruitbtn.Name = "recruitbtn";
            this.recruitbtn.Size = new Size(82, 23);
            this.recruitbtn.TabIndex = 4;
            this.recruitbtn.Text = "武将招募";
            this.recruitbtn.UseVisualStyleBackColor = true;
            this.recruitbtn.Click += new EventHandler(this.recruitbtn_Click);
            // 
            // robbtn
            // 
            this.robbtn.Location = new Point(100, 75);
            this.robbtn.Name = "robbtn";
            this.robbtn.Size = new Size(82, 23);
            this.robbtn.TabIndex = 5;
            this.robbtn.Text = "修改截粮";
            this.robbtn.UseVisualStyleBackColor = true;
            this.robbtn.Click += new EventHandler(this.robbtn_Click);
            // 
            // tokenbtn
            // 
            this.tokenbtn.Location = new Point(188, 75);
            this.tokenbtn.Name = "tokenbtn";
            this.tokenbtn.Size = new Size(82, 23);
            this.tokenbtn.TabIndex = 6;
            this.tokenbtn.Text = "读取令牌";
            this.tokenbtn.UseVisualStyleBackColor = true;
            this.tokenbtn.Click += new EventHandler(this.tokenbtn_Click);
            // 
            // walkbtn
            // 
            this.walkbtn.Location = new Point(276, 75);
            this.walkbtn.Name = "walkbtn";
            this.walkbtn.Size = new Size(82, 23);
            this.walkbtn.TabIndex = 7;
            this.walkbtn.Text = "点击货商";
            this.walkbtn.UseVisualStyleBackColor = true;
            this.walkbtn.Click += new EventHandler(this.walkbtn_Click);
            // 
            // pvpbtn
            // 
            this.pvpbtn.Location = new Point(12, 105);
            this.pvpbtn.Name = "pvpbtn";
            this.pvpbtn.Size = new Size(82, 23);
            this.pvpbtn.TabIndex = 8;
            this.pvpbtn.Text = "PVP战斗";
            this.pvpbtn.UseVisualStyleBackColor = true;
            this.pvpbtn.Click += new EventHandler(this.pvpbtn_Click);
            // 
            // signbtn
            // 
            this.signbtn.Location = new Point(100, 105);
            this.signbtn.Name = "signbtn";
            this.signbtn.Size = new Size(82, 23);
            this.signbtn.TabIndex = 9;
            this.signbtn.Text = "每日签到";
            this.signbtn.UseVisualStyleBackColor = true;
            this.signbtn.Click += new EventHandler(this.signbtn_Click);
            // 
            // giftbtn
            // 
            this.giftbtn.Location = new Point(188, 105);
            this.giftbtn.Name = "giftbtn";
            this.giftbtn.Size = new Size(82, 23);
            this.giftbtn.TabIndex = 10;
            this.giftbtn.Text = "领取VIP礼包";
            this.giftbtn.UseVisualStyleBackColor = true;
            this.giftbtn.Click += new EventHandler(this.giftbtn_Click);
            // 
            // vipbtn
            // 
            this.vipbtn.Location = new Point(376, 136);
            this.vipbtn.Name = "vipbtn";
            this.vipbtn.Size = new Size(82, 23);
            this.vipbtn.TabIndex = 11;
            this.vipbtn.Text = "成为VIP";
            this.vipbtn.UseVisualStyleBackColor = true;
            this.vipbtn.Click += new EventHandler(this.vipbtn_Click);
            // 
            // logbox
            // 
            this.logbox.Location = new Point(12, 170);
            this.logbox.Multiline = true;
            this.logbox.Name = "logbox";
            this.logbox.ReadOnly = true;
            this.logbox.ScrollBars = ScrollBars.Vertical;
            this.logbox.Size = new Size(448, 180);
            this.logbox.TabIndex = 12;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(472, 362);
            this.Controls.Add(this.logbox);
            this.Controls.Add(this.vipbtn);
            this.Controls.Add(this.giftbtn);
            this.Controls.Add(this.signbtn);
            this.Controls.Add(this.pvpbtn);
            this.Controls.Add(this.walkbtn);
            this.Controls.Add(this.tokenbtn);
            this.Controls.Add(this.robbtn);
            this.Controls.Add(this.recruitbtn);
            this.Controls.Add(this.cdkeybox);
            this.Controls.Add(this.idbox);
            this.Controls.Add(this.urlbox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "T3Kindoms";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
