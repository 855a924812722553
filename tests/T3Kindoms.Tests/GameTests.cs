/*
 * Calls Game's token, merchant, PVP, sign-in and VIP-gift requests against the test server and
 * checks Game's static results and the request lines the server prints.
 */
using System;
using Xunit;

namespace T3Kindoms.Tests
{
    public class GameTests
    {
        [Fact]
        public void TokensAreReadAndAMerchantIsClicked()
        {
            using (GameServer server = new GameServer("0"))
            {
                Game.Gettoken(server.Url);
                // The server starts with 3 arena tokens, 5 merchants, 10 PVP and 20 PVE tokens.
                Assert.Equal(new[] { 3, 5, 10, 20 }, new[] { Game.arenatoken, Game.walknpc, Game.pvptoken, Game.pvetoken });
                Game.Getwalk(server.Url, 7);
                Assert.Equal(4, Game.walknpc);
                Assert.Equal("通过点击行走的货商获取80银两！当前剩余货商数量为：4个。", Game.news);
                Assert.Equal("10805 0 12 7 0", server.Lines(3)[1]);
            }
        }

        [Fact]
        public void PvpFightWritesTheNewsOfAWinAndOfALoss()
        {
            using (GameServer server = new GameServer("0"))
            {
                // The server counts an even target id as a win, so "2" wins with 20 and 80 and "3"
                // loses with 5 and 0.
                Game.PVP_fight(server.Url, "2");
                Assert.Equal("PVP战斗结果：胜利，获得经验：20，获得银两：80。您目前的战绩为：胜1场，负0场。", Game.news);
                Game.PVP_fight(server.Url, "3");
                Assert.Equal("PVP战斗结果：失败，获得经验：5，获得银两：0。您目前的战绩为：胜1场，负1场。", Game.news);
            }
        }

        [Fact]
        public void SignInAndVipGiftReachTheServer()
        {
            using (GameServer server = new GameServer("0"))
            {
                Game.DailySignIn(server.Url);
                Game.GetVipGift(server.Url);
                // Sign-in sends the day of the month; the gift request carries no arguments.
                Assert.Equal(new[] { "11212 " + DateTime.Now.Day, "28019" }, server.Lines(2));
            }
        }
    }
}
