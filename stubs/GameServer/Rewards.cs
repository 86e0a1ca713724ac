// Stand-in of the game's server: the gifts (reward inbox) and coupons it hands out, read from the
// JSON file named on the command line. None where there is no file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
    /// <summary>A gift: "GOLD" (stars) or a shop item key; member_id 0 = for every member.</summary>
    public class Gift
    {
        public long reward_id;
        public string type = "GOLD";
        public long gold;
        public long item_id;
        public string name = "";
        public string local_cd = "ALL";
        public long member_id;
        /// <summary>ms since 1970-01-01 UTC; 0 = the file's time.</summary>
        public long give_dt;
    }

    /// <summary>A coupon by its serial number (10 or more characters, matched without case); one use a member.</summary>
    public class Coupon
    {
        public string serial_no;
        public long coupon_id;
        public long partner_id;
        public string type = "GOLD";
        public long gold;
        public long item_id;
        public string name = "";
        /// <summary>ms since 1970-01-01 UTC; 0 = no bound.</summary>
        public long start_dt;
        public long end_dt;
    }

    public class Rewards
    {
        public List<Gift> gifts = new List<Gift>();
        public List<Coupon> coupons = new List<Coupon>();

        public static Rewards Load(string path)
        {
            if (path == null) return new Rewards();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                IncludeFields = true, PropertyNameCaseInsensitive = true,
                ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true
            };
            Rewards rewards = JsonSerializer.Deserialize<Rewards>(File.ReadAllText(path), options);
            long fileTime = new DateTimeOffset(File.GetLastWriteTimeUtc(path)).ToUnixTimeMilliseconds();
            foreach (Gift g in rewards.gifts)
                if (g.give_dt == 0) g.give_dt = fileTime;
            return rewards;
        }
    }
}
