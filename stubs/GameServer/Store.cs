// Stand-in of the game's server: what the clients sent and the server keeps (members and their
// tokens, each character's best records, the play logs with their uploaded play data, claimed gifts,
// used coupons, bill logs). In memory, and in a JSON file when one is named on the command line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
    public class Member
    {
        public long member_id;
        public long pp_id;
        public string token;
        public string local_cd;
    }

    /// <summary>One character of one member, with its best record per game ("100M" ... "AR").</summary>
    public class Character
    {
        public long member_id;
        public string character_id;
        public string character_name;
        public string local_cd;
        public Dictionary<string, long> records = new Dictionary<string, long>();
    }

    /// <summary>One /log/add, and the play data /log/storage/write attached to it.</summary>
    public class PlayLog
    {
        public long member_id;
        public string character_id;
        public string modes;
        public string game_id;
        public long record;
        public long result;
        public string character_str;
        public long timestamp;
        public string character_name;
        public string local_cd;
        public bool new_record;
        public string data = "";
    }

    public class BillLog
    {
        public long member_id;
        public string path;
        public Dictionary<string, string> fields = new Dictionary<string, string>();
        public long time;
    }

    public class Store
    {
        public long next_member_id = 1;
        public List<Member> members = new List<Member>();
        public List<Character> characters = new List<Character>();
        public List<PlayLog> logs = new List<PlayLog>();
        /// <summary>"member_id:reward_id" of each gift claimed.</summary>
        public List<string> claimed_gifts = new List<string>();
        /// <summary>"member_id:serial_no" of each coupon used.</summary>
        public List<string> used_coupons = new List<string>();
        public List<BillLog> bills = new List<BillLog>();

        string path;
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true, WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public static Store Load(string path)
        {
            Store store = path != null && File.Exists(path)
                ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path), Options)
                : new Store();
            store.path = path;
            return store;
        }

        public void Save()
        {
            if (path == null) return;
            string tmp = path + ".tmp";
            File.WriteAllText(tmp, JsonSerializer.Serialize(this, Options));
            File.Move(tmp, path, true);
        }

        public Member MemberByToken(string token)
        {
            return string.IsNullOrEmpty(token) ? null : members.Find(m => m.token == token);
        }

        public Character Character(long member_id, string character_id, bool create)
        {
            Character c = characters.Find(x => x.member_id == member_id && x.character_id == character_id);
            if (c == null && create)
            {
                c = new Character { member_id = member_id, character_id = character_id };
                characters.Add(c);
            }
            return c;
        }
    }
}
