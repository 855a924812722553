/*
 * Shows the three ambush choices the server offers, the time remaining and which choice is active,
 * and lets the user switch to another. On load, one query fills the three radio buttons from the
 * returned IDs. The active choice is checked and disabled, so it can't be sent again. The confirm
 * button posts a change only for a checked, enabled button after the user agrees, then closes the
 * form either way.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using T3Kindoms.Com.Peldaria.Net;
using T3Kindoms.Com.Peldaria.Utils;

namespace T3Kindoms
{
    public class RobForm : Form
    {

        /// <summary>
        /// Holds the three option IDs from the load query. Each ID is an index into robavailable,
        /// and the same IDs are sent back when the user changes the choice.
        /// </summary>
        private int[] ids;
        private Label label1;
        private RadioButton robbtn1;
        private RadioButton robbtn2;
        private RadioButton robbtn3;
        private Label cChooselbl;
        private Button confirmbtn;
        string posturl = string.Empty;
        /// <summary>
        /// Index 0 holds a header line, and indices 1–9 hold the nine ambush options the IDs
        /// select.
        /// </summary>
        string[] robavailable = {
                                   "伏击种类，军令个数以及银两。",
                                   "新野伏击①，3个军令以及银两。",
                                   "新野伏击②，4个军令以及银两。",
                                   "新野伏击③，6个军令以及银两。",
                                   "华容道伏击①，5个军令以及银两。",
                                   "华容道伏击②，6个军令以及银两。",
                                   "华容道伏击③，10个军令以及银两。",
                                   "定军山伏击①，8个军令以及银两。",
                                   "定军山伏击②，10个军令以及银两。",
                                   "定军山伏击③，15个军令以及银两。"
                               };
        private IContainer components = null;

        public RobForm(string url)
        {
            posturl = url;
            InitializeComponent();
        }

        private void RobForm_Load(object sender, EventArgs e)
        {
            // Request 11206 with arguments {1, 0} reads the current state. The returned time is
            // divided by 1000 before Utils.StoHMS formats it.
            RobInfo info = new RobInfo(SendMessage.Write(this.posturl, 11206, new int[] { 1, 0 }));
            this.ids = info.actIDs;
            this.cChooselbl.Text = "距离截粮结束还有" + Utils.StoHMS(info.time/1000) + "，当前截粮的选择为：";
            // Assumes the reply carries at least three IDs, each within 0–9.
            this.robbtn1.Text = this.robavailable[this.ids[0]];
            this.robbtn1.ForeColor = this.RobColor(this.ids[0]);
            this.robbtn2.Text = this.robavailable[this.ids[1]];
            this.robbtn2.ForeColor = this.RobColor(this.ids[1]);
            this.robbtn3.Text = this.robavailable[this.ids[2]];
            this.robbtn3.ForeColor = this.RobColor(this.ids[2]);
            if (info.actID > 0)
            {
                // IndexOf returns -1 when actID is not among the three IDs. In that case no case
                // matches and no button is checked.
                switch (Array.IndexOf(this.ids, info.actID))
                {
                    case 0:
                        this.robbtn1.Checked = true;
                        this.robbtn1.Enabled = false;
                        return;

                    case 1:
                        this.robbtn2.Checked = true;
                        this.robbtn2.Enabled = false;
                        return;

                    case 2:
                        this.robbtn3.Checked = true;
                        this.robbtn3.Enabled = false;
                        return;
                }
            }
        }

        /// <summary>
        /// Colours an option by id modulo 3. For example, 3, 6 and 9 give red, 1, 4 and 7 give
        /// green, and 2, 5 and 8 give blue.
        /// </summary>
        private Color RobColor(int id)
        {
            Color color = Color.White;
            switch (id % 3)
            {
                case 0:
                    color = Color.Red;
                    break;

                case 1:
                    color = Color.Green;
                    break;

                case 2:
                    color = Color.Blue;
                    break;
            }
            return color;
        }

        private void confirmbtn_Click(object sender, EventArgs e)
        {
            // The Enabled test skips the button for the active choice, so confirming it sends
            // nothing and only closes the form. The dialog runs only for the checked button,
            // because && short-circuits.
            if ((this.robbtn1.Checked && this.robbtn1.Enabled) && (MessageBox.Show("修改截粮会重新计时，确认修改吗？", "确认", MessageBoxButtons.OKCancel) == DialogResult.OK))
            {
                // Request 11206 with arguments {2, id} switches to the chosen option. The reply is
                // parsed but not otherwise used here.
                new RobInfo(SendMessage.Write(this.posturl, 11206, new int[] { 2, this.ids[0] }));
                this.Close();
            }
            else if ((this.robbtn2.Checked && this.robbtn2.Enabled) && (MessageBox.Show("修改截粮会重新计时，确认修改吗？", "确认", MessageBoxButtons.OKCancel) == DialogResult.OK))
            {
                new RobInfo(SendMessage.Write(this.posturl, 11206, new int[] { 2, this.ids[1] }));
                this.Close();
            }
            else if ((this.robbtn3.Checked && this.robbtn3.Enabled) && (MessageBox.Show("修改截粮会重新计时，确认修改吗？", "确认", MessageBoxButtons.OKCancel) == DialogResult.OK))
            {
                new RobInfo(SendMessage.Write(this.posturl, 11206, new int[] { 2, this.ids[2] }));
                this.Close();
            }
            else
            {
                // Reached when no new option is checked or the user cancels the dialog. Both cases
                // close the form without sending anything.
                this.Close();
            }
        }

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
            this.label1 = new Label();
            this.robbtn1 = new RadioButton();
            this.robbtn2 = new RadioButton();
            this.robbtn3 = new RadioButton();
            this.cChooselbl = new Label();
            this.confirmbtn = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new Size(305, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "提示：重新截粮会清空计时器并重新计时，请谨慎操作。";
            // 
            // robbtn1
            // 
            this.robbtn1.AutoSize = true;
            this.robbtn1.ForeColor = Color.Red;
            this.robbtn1.Location = new Point(17, 75);
            this.robbtn1.Name = "robbtn1";
            this.robbtn1.Size = new Size(95, 16);
            this.robbtn1.TabIndex = 1;
            this.robbtn1.TabStop = true;
            this.robbtn1.Text = "radioButton1";
            this.robbtn1.UseVisualStyleBackColor = true;
            // 
            // robbtn2
            // 
            this.robbtn2.AutoSize = true;
            this.robbtn2.Location = new Point(17, 106);
            this.robbtn2.Name = "robbtn2";
            this.robbtn2.Size = new Size(95, 16);
            this.robbtn2.TabIndex = 1;
            this.robbtn2.TabStop = true;
            this.robbtn2.Text = "radioButton1";
            this.robbtn2.UseVisualStyleBackColor = true;
            // 
            // robbtn3
            // 
            this.robbtn3.AutoSize = true;
            this.robbtn3.Location = new Point(17, 137);
            this.robbtn3.Name = "robbtn3";
            this.robbtn3.Size = new Size(95, 16);
            this.robbtn3.TabIndex = 1;
            this.robbtn3.TabStop = true;
            this.robbtn3.Text = "radioButton1";
            this.robbtn3.UseVisualStyleBackColor = true;
            // 
            // cChooselbl
            // 
            this.cChooselbl.AutoSize = true;
            this.cChooselbl.Location = new Point(15, 47);
            this.cChooselbl.Name = "cChooselbl";
            this.cChooselbl.Size = new Size(113, 12);
            this.cChooselbl.TabIndex = 2;
            this.cChooselbl.Text = "当前截粮的选择为：";
            // 
            // confirmbtn
            // 
            this.confirmbtn.Location = new Point(138, 168);
            this.confirmbtn.Name = "confirmbtn";
            this.confirmbtn.Size = new Size(75, 23);
            this.confirmbtn.TabIndex = 3;
            this.confirmbtn.Text = "确认修改";
            this.confirmbtn.UseVisualStyleBackColor = true;
            this.confirmbtn.Click += new EventHandler(this.confirmbtn_Click);
            // 
            // RobForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(354, 206);
            this.Controls.Add(this.confirmbtn);
            this.Controls.Add(this.cChooselbl);
            this.Controls.Add(this.robbtn3);
            this.Controls.Add(this.robbtn2);
            this.Controls.Add(this.robbtn1);
            this.Controls.Add(this.label1);
            this.Name = "RobForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "修改截粮";
            this.Load += new EventHandler(this.RobForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
