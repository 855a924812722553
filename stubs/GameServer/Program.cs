/*
 * Stand-in for the game's server, for trying and testing the program here; not the real server.
 * Usage: GameServer.exe PORT ORDERS HERO...
 * Listens on http://127.0.0.1:PORT/ and answers the binary requests that Game.int2bytes and
 * Game.long2bytes write (big-endian: int32 length, int16 head, then the arguments in reverse
 * order) from its own state. Replies are big-endian: int32 length, int16 head, int32 feedback,
 * then int32 fields. Each request is printed as one line: its head and its arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace GameServer
{
    class Program
    {
        static int orders, nextHero, pveTokens = 20, pvpTokens = 10, merchants = 5, arenaTokens = 3;
        static int wins, losses, actID;
        static int[] heroes;
        static int[] robIDs = Enumerable.Range(1, 9).OrderBy(i => Guid.NewGuid()).Take(3).ToArray();
        static DateTime robEnd = DateTime.Now.AddHours(8);

        static void Main(string[] args)
        {
            orders = int.Parse(args[1]);
            heroes = args.Skip(2).Select(int.Parse).ToArray();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("listening on " + args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                MemoryStream body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                byte[] reply = Answer(body.ToArray());
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        }

        static byte[] Answer(byte[] request)
        {
            short head = (short)(request[4] << 8 | request[5]);
            // Reversed, the arguments stand first in their own order, little-endian.
            byte[] reversed = request.Reverse().ToArray();
            int[] a = new int[(request.Length - 6) / 4];
            for (int i = 0; i < a.Length; i++)
            {
                a[i] = BitConverter.ToInt32(reversed, i * 4);
            }
            Console.WriteLine(head + (a.Length > 0 ? " " + string.Join(" ", a) : ""));
            switch (head)
            {
                case 10615:
                    if (orders == 0)
                    {
                        return Reply(head, 1);
                    }
                    orders--;
                    nextHero += 2;
                    return Reply(head, 1000, heroes[(nextHero - 2) % heroes.Length], heroes[(nextHero - 1) % heroes.Length]);
                case 11206:
                    if (a[0] == 2)
                    {
                        actID = a[1];
                        robEnd = DateTime.Now.AddHours(8);
                    }
                    int left = (int)Math.Max(0, (robEnd - DateTime.Now).TotalMilliseconds);
                    return Reply(head, new[] { 1000, left, actID, robIDs.Length }.Concat(robIDs).ToArray());
                case 10801:
                    return Reply(head, 1000, pveTokens, pvpTokens, merchants, arenaTokens);
                case 10805:
                    if (merchants == 0)
                    {
                        return Reply(head, 1);
                    }
                    merchants--;
                    return Reply(head, 1000);
                case 27003:
                    pvpTokens--;
                    // The target id is a long, so its low half stands first.
                    bool won = a[0] % 2 == 0;
                    if (won)
                    {
                        wins++;
                    }
                    else
                    {
                        losses++;
                    }
                    return Reply(head, 1000, won ? 1 : 0, wins, losses, won ? 20 : 5, won ? 80 : 0, 30);
                default:
                    return Reply(head, 1000);
            }
        }

        static byte[] Reply(short head, params int[] fields)
        {
            List<byte> reply = new List<byte>();
            reply.AddRange(BigEndian(BitConverter.GetBytes(6 + fields.Length * 4)));
            reply.AddRange(BigEndian(BitConverter.GetBytes(head)));
            foreach (int field in fields)
            {
                reply.AddRange(BigEndian(BitConverter.GetBytes(field)));
            }
            return reply.ToArray();
        }

        static byte[] BigEndian(byte[] bytes)
        {
            Array.Reverse(bytes);
            return bytes;
        }
    }
}
