/*
 * Xunit tests fix the behaviour of the static helpers: colour from a six-digit code, name lookup
 * by code, seconds formatted as hours, minutes and seconds, and DES decryption returning null on
 * bad input.
 */
using System.Drawing;
using T3Kindoms.Com.Peldaria.Utils;
using Xunit;

namespace T3Kindoms.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void CodeToColorTakesTheGradeFromTheSecondDigit()
        {
            Assert.Equal(Color.White, Utils.CodeToColor("110001"));
            Assert.Equal(Color.Green, Utils.CodeToColor("220001"));
            Assert.Equal(Color.Blue, Utils.CodeToColor("330001"));
            Assert.Equal(Color.Red, Utils.CodeToColor("440001"));
            // A second digit of 5 is expected to give Red too, the same as 4.
            Assert.Equal(Color.Red, Utils.CodeToColor("150004"));
        }

        [Fact]
        public void CodeToNameFindsTheHeroAndKeepsAnUnknownCode()
        {
            Assert.Equal("单经", Utils.CodeToName("110001"));
            Assert.Equal("吕翔", Utils.CodeToName("510012"));
            // A code with no match comes back unchanged instead of failing.
            Assert.Equal("999999", Utils.CodeToName("999999"));
        }

        [Fact]
        public void StoHMSSplitsSecondsIntoHoursMinutesAndSeconds()
        {
            // 3725 = 3600 + 2×60 + 5, so 1 hour, 2 minutes, 5 seconds.
            Assert.Equal("1小时2分5秒", Utils.StoHMS(3725));
            Assert.Equal("0小时0分59秒", Utils.StoHMS(59));
        }

        [Fact]
        public void DecryptDESRefusesWrongAndEmptyText()
        {
            // Each bad input, including empty text, must yield null rather than throw.
            Assert.Null(MyEncrypt.DecryptDES(""));
            Assert.Null(MyEncrypt.DecryptDES("12345"));
            Assert.Null(MyEncrypt.DecryptDES("1234"));
            Assert.Null(MyEncrypt.DecryptDES("MTIzNDU2Nzg="));
        }
    }
}
