/*
 * Opens RobForm against the test server and checks that it lists the offered choices and the time
 * left, and sends a change only when a different choice is confirmed.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace T3Kindoms.Tests
{
    public class RobFormTests
    {
        [Fact]
        public void LoadsTheChoicesAndChangesTheActiveOne()
        {
            using (GameServer server = new GameServer("0"))
            {
                RobForm form = new RobForm(server.Url);
                form.Show();
                int[] ids = Support.Field<int[]>(form, "ids");
                string[] names = Support.Field<string[]>(form, "robavailable");
                RadioButton[] buttons = new[] { "robbtn1", "robbtn2", "robbtn3" }.Select(n => Support.Field<RadioButton>(form, n)).ToArray();
                // ids holds the server's three choice numbers, and each button shows the name
                // robavailable holds at that number.
                Assert.Equal(ids.Select(id => names[id]), buttons.Select(b => b.Text));
                // The server sets an 8-hour end when it starts, so a fresh form shows 7 hours 59
                // minutes.
                Assert.StartsWith("距离截粮结束还有7小时59分", Support.Field<Label>(form, "cChooselbl").Text);
                Assert.True(buttons.All(b => b.Enabled));

                // Confirming a different choice asks first, then sends 11206 with 2 and the new id
                // after the loading request 11206 1 0.
                buttons[1].Checked = true;
                string[] boxes = Support.Pump(Support.Field<Button>(form, "confirmbtn").PerformClick, () => form.IsDisposed).ToArray();
                Assert.Equal(new[] { "修改截粮会重新计时，确认修改吗？" }, boxes);
                Assert.Equal(new[] { "11206 1 0", "11206 2 " + ids[1] }, server.Lines(2));

                // A second form loads the change: the active choice is checked and cannot be
                // picked again.
                form = new RobForm(server.Url);
                form.Show();
                buttons = new[] { "robbtn1", "robbtn2", "robbtn3" }.Select(n => Support.Field<RadioButton>(form, n)).ToArray();
                Assert.True(buttons[1].Checked);
                Assert.False(buttons[1].Enabled);
                // Confirming the active choice sends nothing and closes the form.
                Assert.Empty(Support.Pump(Support.Field<Button>(form, "confirmbtn").PerformClick, () => form.IsDisposed));
                // Only the second form's loading request arrives, three lines in all.
                Assert.Equal(3, server.Lines(3).Length);
            }
        }
    }
}
