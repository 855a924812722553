/*
 * Turns hero codes into names through Game's hero tables and into colours from their grade digit,
 * and seconds into an hours, minutes and seconds text.
 */
using System.Drawing;

namespace T3Kindoms.Com.Peldaria.Utils
{
    public class Utils
    {
        /// <summary>
        /// 由武将代码查出武将名，查不到时返回代码本身。
        /// </summary>
        public static string CodeToName(string code)
        {
            // The code must be numeric, since int.Parse throws otherwise; a negative index from
            // Game.Search falls back to the code.
            int index = Game.Search(Game.heroID, Game.heroID.Length, int.Parse(code));
            return index < 0 ? code : Game.heroName[index];
        }

        /// <summary>
        /// 代码的第二位是武将的品级：1 白，2 绿，3 蓝，更高的品级都是红。
        /// </summary>
        public static Color CodeToColor(string code)
        {
            // The code needs at least two characters; e.g. "130001" has '3' and gives blue.
            switch (code[1])
            {
                case '1':
                    return Color.White;
                case '2':
                    return Color.Green;
                case '3':
                    return Color.Blue;
                default:
                    return Color.Red;
            }
        }

        /// <summary>
        /// 秒数转换为“h小时m分s秒”。
        /// </summary>
        public static string StoHMS(int seconds)
        {
            // E.g. 3725 seconds gives 1小时2分5秒: 3725 / 3600 = 1, 125 / 60 = 2, 3725 % 60 = 5.
            return (seconds / 3600) + "小时" + (seconds % 3600 / 60) + "分" + (seconds % 60) + "秒";
        }
    }
}
