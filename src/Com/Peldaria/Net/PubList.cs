/*
 * Parses a recruit reply through SendMessage.Fields, whose index 0 is the feedback, into the
 * feedback and, when present, two hero codes.
 */
namespace T3Kindoms.Com.Peldaria.Net
{
    /// <summary>
    /// 招贤令(10615)的回复：feedback 之后是两名武将的代码，招募失败时没有这两个字段。
    /// </summary>
    public class PubList
    {
        public int feedback;
        public int heroCode1;
        public int heroCode2;

        public PubList(byte[] reply)
        {
            int[] fields = SendMessage.Fields(reply);
            this.feedback = fields[0];
            // A reply holding only the feedback leaves both hero codes at 0.
            if (fields.Length > 2)
            {
                this.heroCode1 = fields[1];
                this.heroCode2 = fields[2];
            }
        }
    }
}
