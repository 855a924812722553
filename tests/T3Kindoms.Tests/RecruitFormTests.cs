/*
 * Runs RecruitForm against test servers seeded with hero codes and checks the listed names, their
 * colours, when a run stops and the message that ends it.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace T3Kindoms.Tests
{
    public class RecruitFormTests
    {
        [Fact]
        public void OpensWithItsIconAndTheIntervalOf1000()
        {
            using (RecruitForm form = new RecruitForm())
            {
                form.Show();
                Assert.NotNull(form.Icon);
                // A new form shows a 1000 ms interval before anything is set.
                Assert.Equal("1000毫秒", Support.Field<TextBox>(form, "textBox1").Text);
            }
        }

        /// <summary>
        /// Starts a run against the stand-in server and returns the listed heroes, their colours
        /// and the message that ended the run.
        /// </summary>
        private static string[] Run(GameServer server, bool stopOnBlue, out Color[] colors)
        {
            using (RecruitForm form = new RecruitForm())
            {
                form.posturl = server.Url;
                form.Show();
                Support.Field<CheckBox>(form, "bluecheck").Checked = stopOnBlue;
                Timer timer = Support.Field<Timer>(form, "recruitTimer");
                // Pump ends once the recruit timer is disabled, which marks the end of a run.
                string[] boxes = Support.Pump(Support.Field<Button>(form, "startbtn").PerformClick, () => !timer.Enabled).ToArray();
                ListViewItem[] items = Support.Field<ListView>(form, "listView1").Items.Cast<ListViewItem>().ToArray();
                colors = items.Select(i => i.ForeColor).ToArray();
                // Listed hero names come first, then the message box texts.
                return items.Select(i => i.Text).Concat(boxes).ToArray();
            }
        }

        [Fact]
        public void RedHeroStopsTheRunAndBluePassesUnlessAsked()
        {
            Color[] colors;
            // Five orders: the first request gives white and green, the second blue and red; blue
            // doesn't stop the run, red does, after two 10615 requests.
            using (GameServer server = new GameServer("5", "110001", "120001", "130001", "140001"))
            {
                Assert.Equal(new[] { "单经", "张虎", "陈武", "马云禄", "恭喜获得红色武将，请前往酒馆招募！" }, Run(server, false, out colors));
                Assert.Equal(new[] { Color.White, Color.Green, Color.Blue, Color.Red }, colors);
                Assert.Equal(new[] { "10615 1", "10615 1" }, server.Lines(2));
            }
            // With stop-on-blue set, blue 130001 in the first pair ends the run after one request.
            using (GameServer server = new GameServer("5", "130001", "110001"))
            {
                Assert.Equal(new[] { "陈武", "单经", "恭喜获得蓝色武将，请前往酒馆招募！" }, Run(server, true, out colors));
            }
        }

        [Fact]
        public void RunStopsWhenTheOrdersAreUsedUp()
        {
            Color[] colors;
            using (GameServer server = new GameServer("1", "110001", "120001"))
            {
                // With one order, the first request lists two heroes and the second gets feedback
                // 1, the used-up message.
                Assert.Equal(new[] { "单经", "张虎", "初级招贤令已经用尽！" }, Run(server, false, out colors));
            }
        }
    }
}
