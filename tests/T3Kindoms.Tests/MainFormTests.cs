/*
 * Drives MainForm through its private controls: a PVP click against the test server, and a wrong
 * CDKEY that must be refused.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace T3Kindoms.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void PvpButtonFightsTheTargetAndLogsTheNews()
        {
            using (GameServer server = new GameServer("0"))
            using (MainForm form = new MainForm())
            {
                form.Show();
                // Setting Text raises TextChanged, which is what moves the address and id into
                // Global.
                Support.Field<TextBox>(form, "urlbox").Text = server.Url;
                Support.Field<TextBox>(form, "idbox").Text = "4";
                Support.Field<Button>(form, "pvpbtn").PerformClick();
                // The long id's halves print low first, and 4 is even, so the server reports a
                // win.
                Assert.Equal("27003 4 0", server.Lines(1)[0]);
                Assert.StartsWith("PVP战斗结果：胜利，", Support.Field<TextBox>(form, "logbox").Text);
            }
        }

        [Fact]
        public void WrongCdkeyIsRefusedAndWritesNoFile()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                Support.Field<TextBox>(form, "cdkeybox").Text = "12345";
                // The message box is modal, so the click returns only after Pump's timer answers
                // it; done can therefore be true at once.
                Assert.Equal(new[] { "您输入的CDKEY不正确，请确认是否输入了完整的CDKEY？" },
                    Support.Pump(Support.Field<Button>(form, "vipbtn").PerformClick, () => true));
                Assert.False(File.Exists(Directory.GetCurrentDirectory() + "\\CDKEY.dll"));
            }
        }
    }
}
