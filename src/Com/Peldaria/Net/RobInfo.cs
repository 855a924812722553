/*
 * Reads an ambush reply from SendMessage.Fields into the milliseconds left, the active choice and
 * the list of offered choices.
 */
using System;

namespace T3Kindoms.Com.Peldaria.Net
{
    /// <summary>
    /// 截粮(11206)的回复：feedback 之后是剩余毫秒数、当前选择、可选个数以及各个可选的编号。
    /// </summary>
    public class RobInfo
    {
        public int time;
        public int actID;
        public int[] actIDs;

        public RobInfo(byte[] reply)
        {
            int[] fields = SendMessage.Fields(reply);
            this.time = fields[1];
            this.actID = fields[2];
            // fields[3] sizes the list; e.g. fields {1000, t, 5, 3, 2, 7, 9} gives actIDs {2, 7,
            // 9}.
            this.actIDs = new int[fields[3]];
            Array.Copy(fields, 4, this.actIDs, 0, this.actIDs.Length);
        }
    }
}
