/*
 * Posts a command encoded by Game.int2bytes to the server and splits the reply into the int32
 * fields after its 6-byte length and command header.
 */
using System;

namespace T3Kindoms.Com.Peldaria.Net
{
    /// <summary>
    /// 向游戏服务器发送一条指令并读取回复。回复为大端序：整条回复的长度(int32)、指令号(int16)、
    /// feedback(int32)，其后是若干 int32 字段。
    /// </summary>
    public class SendMessage
    {
        public static byte[] Write(string url, short head, int[] args)
        {
            return Game.SendPostData(url, "POST", Game.int2bytes(head, args));
        }

        /// <summary>
        /// 返回 feedback 及其后的各个字段。
        /// </summary>
        public static int[] Fields(byte[] reply)
        {
            // Bytes short of a whole int32 at the end are dropped; a 14-byte reply gives (14 - 6)
            // / 4 = 2 fields.
            int[] fields = new int[(reply.Length - 6) / 4];
            for (int i = 0; i < fields.Length; i++)
            {
                byte[] field = new byte[4];
                Array.Copy(reply, 6 + i * 4, field, 0, 4);
                // BitConverter reads in host order, so on a little-endian host the reversed bytes
                // 00 00 03 E8 read as 1000.
                Array.Reverse(field);
                fields[i] = BitConverter.ToInt32(field, 0);
            }
            return fields;
        }
    }
}
