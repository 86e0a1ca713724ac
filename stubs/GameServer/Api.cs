// Stand-in of the game's server: the answer to each path the client posts to. Every answer is a JSON
// object whose first property is "value" (the client's streaming parser needs it first), with
// "result_msg" ("API_OK" or one of the client's known error names) where the client checks it.
// Everything answered comes from what clients sent and the Store keeps; ranks and weekly tables are
// computed from the stored records and play logs.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class Api
    {
        static readonly string[] Games = { "100M", "110MH", "TJ", "PV", "100MF", "100MB", "CS", "DT", "AR" };
        /// <summary>The client's "Java timestamp" counts ms from this wall-clock time.</summary>
        static readonly DateTime JavaStart = new DateTime(1970, 1, 1, 9, 0, 0);
        static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        const int Competitors = 4, HistoryWeeks = 5, BoardSize = 100;

        readonly Store store;
        readonly Rewards rewards;
        NameValueCollection form;
        Member member;

        public Api(Store store, Rewards rewards)
        {
            this.store = store;
            this.rewards = rewards;
        }

        /// <summary>The body for a path, or null where the server has no such path (404).</summary>
        public string Answer(string path, NameValueCollection form)
        {
            this.form = form;
            if (path == "/user/login") return Login();
            member = store.MemberByToken(form["auth_token"]);
            switch (path)
            {
                case "/log/leaderboard/character/init": return Bool(RankInit);
                case "/log/add": return member == null ? Str(null, "INVALID_AUTH_TOKEN") : LogAdd();
                case "/rewards/rewards": return Rm(GiftList);
                case "/rewards/reward": return Bool(GiftClaim);
                case "/rewards/coupon": return Rm(CouponUse);
                case "/log/leaderboard/week/nation": return Rm(WeekNations);
                case "/log/leaderboard/week/historys": return Rm(WeekHistory);
                case "/bill/log/add":
                case "/payment/chinamobile/log/add": return Bool(() => AddBill(path));
                case "/app/what/time/is/it/now":
                    return member == null ? Long(-1, "INVALID_AUTH_TOKEN") : Long(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), "API_OK");
            }
            string game = Tail(path, "/log/leaderboard/character/rank/get/");
            if (game != null) return RankGet(game);
            if ((game = Tail(path, "/log/leaderboard/character/rank/set/")) != null) return Rm(() => RankSet(game));
            if ((game = Tail(path, "/log/storage/write/")) != null) return Bool(() => StorageWrite(game));
            if ((game = Tail(path, "/log/competitors/")) != null) return Rm(() => CompetitorList(game));
            if ((game = Tail(path, "/log/leaderboard/character/")) != null) return Rm(() => CharacterBoard(game));
            string nation = Tail(path, "/log/leaderboard/week/");
            if (nation != null) return Rm(() => WeekNation(nation));
            return null;
        }

        static string Tail(string path, string prefix)
        {
            return path.StartsWith(prefix, StringComparison.Ordinal) && path.Length > prefix.Length && path.IndexOf('/', prefix.Length) < 0
                ? path.Substring(prefix.Length) : null;
        }

        // ---- envelopes -------------------------------------------------------------------------

        static string Write(JsonNode value, string msg)
        {
            JsonObject o = new JsonObject { ["value"] = value };
            if (msg != null) o["result_msg"] = msg;
            return o.ToJsonString(Json);
        }

        /// <summary>[RM] answers: the value and "API_OK", or null and the error name.</summary>
        string Rm(Func<(JsonNode value, string error)> answer)
        {
            if (member == null) return Write(null, "INVALID_AUTH_TOKEN");
            (JsonNode value, string error) = answer();
            return Write(error == null ? value : null, error ?? "API_OK");
        }

        /// <summary>Answers read as a bool: true, or false and the error name.</summary>
        string Bool(Func<string> answer)
        {
            string error = member == null ? "INVALID_AUTH_TOKEN" : answer();
            return Write(error == null, error ?? "API_OK");
        }

        static string Long(long value, string msg) => Write(value, msg);

        /// <summary>Answers read as a string: a failure has no "value" first, which the client counts as a bad reply.</summary>
        static string Str(string value, string error)
        {
            return error == null ? Write(value, "API_OK") : new JsonObject { ["result_msg"] = error, ["value"] = null }.ToJsonString(Json);
        }

        // ---- log-in ----------------------------------------------------------------------------

        string Login()
        {
            if (!long.TryParse(form["pp_id"], out long ppId) || ppId <= 0 || string.IsNullOrEmpty(form["secret"]))
                return Write(null, "INVALID_LOGIN_INFO");
            Member m = store.members.Find(x => x.pp_id == ppId);
            if (m == null)
            {
                m = new Member { member_id = store.next_member_id++, pp_id = ppId };
                store.members.Add(m);
            }
            m.token = Guid.NewGuid().ToString("N");
            m.local_cd = form["local_cd"];
            store.Save();
            long.TryParse(form["package_id"], out long package);
            return Write(new JsonObject
            {
                ["member_id"] = m.member_id,
                ["pp_id"] = m.pp_id,
                ["token"] = m.token,
                ["check_yn"] = "N",
                ["pack"] = new JsonObject { ["package_id"] = package, ["version"] = form["version"] ?? "", ["force_update_yn"] = "N" },
                ["check"] = new JsonArray()
            }, "API_OK");
        }

        // ---- character records and ranks -------------------------------------------------------

        /// <summary>Triple jump, pole vault, double trap and archery rank the higher record first; the rest the lower.</summary>
        static bool Better(string game, long a, long b)
        {
            return game == "TJ" || game == "PV" || game == "DT" || game == "AR" ? a > b : a < b;
        }

        static bool Keep(Character c, string game, long record)
        {
            if (c.records.TryGetValue(game, out long old) && !Better(game, record, old)) return false;
            c.records[game] = record;
            return true;
        }

        /// <summary>1 + the characters whose best record in the game beats this one.</summary>
        long Rank(string game, long record)
        {
            return 1 + store.characters.Count(c => c.records.TryGetValue(game, out long r) && Better(game, r, record));
        }

        Character Named(bool create)
        {
            string id = form["character_id"];
            if (string.IsNullOrEmpty(id)) return null;
            Character c = store.Character(member.member_id, id, create);
            if (c != null && create)
            {
                c.character_name = form["character_name"] ?? c.character_name;
                c.local_cd = form["local_cd"] ?? c.local_cd;
            }
            return c;
        }

        string RankInit()
        {
            Character c = Named(true);
            if (c == null) return "API_ERR_REQ_WRONG";
            foreach (string game in Games)
                if (long.TryParse(form["R_" + game], out long r) && r > 0) Keep(c, game, r);
            store.Save();
            return null;
        }

        string RankGet(string game)
        {
            if (member == null) return Long(-1, "INVALID_AUTH_TOKEN");
            if (!Games.Contains(game)) return Long(-1, "API_ERR_REQ_WRONG");
            Character c = Named(false);
            // 0: the character has no record in this game yet.
            return Long(c != null && c.records.TryGetValue(game, out long r) ? Rank(game, r) : 0, "API_OK");
        }

        /// <summary>current_rank: where the character's best now stands; record_rank: where this record stands.</summary>
        (JsonNode, string) RankSet(string game)
        {
            if (!Games.Contains(game) || !long.TryParse(form["record"], out long record) || record <= 0) return (null, "API_ERR_REQ_WRONG");
            Character c = Named(true);
            if (c == null) return (null, "API_ERR_REQ_WRONG");
            bool improved = Keep(c, game, record);
            store.Save();
            return (new JsonObject
            {
                ["result"] = improved ? "NEW_RECORD" : "OK",
                ["current_rank"] = Rank(game, c.records[game]),
                ["record_rank"] = Rank(game, record)
            }, null);
        }

        (JsonNode, string) CharacterBoard(string game)
        {
            if (!Games.Contains(game)) return (null, "API_ERR_REQ_WRONG");
            List<Character> ranked = store.characters.Where(c => c.records.ContainsKey(game))
                .OrderBy(c => c.records[game] * (Better(game, 2, 1) ? -1 : 1)).ToList();
            JsonObject Entry(Character c) => new JsonObject
            {
                ["character_id"] = Id(c.character_id),
                ["game_id"] = game,
                ["pp_id"] = PpId(c.member_id),
                ["record"] = c.records[game],
                ["character_name"] = c.character_name ?? "",
                ["member_id"] = c.member_id,
                ["rank"] = Rank(game, c.records[game])
            };
            JsonObject value = new JsonObject();
            Character own = ranked.Find(c => c.member_id == member.member_id && c.character_id == form["character_id"]);
            if (own != null) value["rank"] = Entry(own);
            value["ranks"] = new JsonArray(ranked.Take(BoardSize).Select(c => (JsonNode)Entry(c)).ToArray());
            return (value, null);
        }

        static long Id(string characterId) => long.TryParse(characterId, out long id) ? id : 0;

        long PpId(long memberId) => store.members.Find(m => m.member_id == memberId)?.pp_id ?? 0;

        // ---- play logs -------------------------------------------------------------------------

        /// <summary>"NEW_RECORD" when the character beats its earlier logs of the game and mode (the client then uploads the play).</summary>
        string LogAdd()
        {
            string game = form["game_id"];
            if (!Games.Contains(game) || string.IsNullOrEmpty(form["character_id"])) return Str(null, "API_ERR_REQ_WRONG");
            long.TryParse(form["record"], out long record);
            long.TryParse(form["result"], out long result);
            PlayLog log = new PlayLog
            {
                member_id = member.member_id, character_id = form["character_id"], modes = form["modes"] ?? "", game_id = game,
                record = record, result = result, character_str = form["character_str"] ?? "",
                timestamp = long.TryParse(form["timestamp"], out long ts) ? ts : NowJava(),
                character_name = form["character_name"] ?? "", local_cd = form["local_cd"] ?? ""
            };
            log.new_record = record > 0 && !store.logs.Any(l => l.member_id == log.member_id && l.character_id == log.character_id
                && l.game_id == game && l.modes == log.modes && l.record > 0 && !Better(game, record, l.record));
            store.logs.Add(log);
            store.Save();
            return Str(log.new_record ? "NEW_RECORD" : "OK", null);
        }

        /// <summary>The play data goes with the character's latest new-record log of the game.</summary>
        string StorageWrite(string game)
        {
            PlayLog log = store.logs.LastOrDefault(l => l.member_id == member.member_id && l.character_id == form["character_id"]
                && l.game_id == game && l.new_record);
            if (log == null || string.IsNullOrEmpty(form["data"])) return "API_ERR_REQ_WRONG";
            log.data = form["data"];
            store.Save();
            return null;
        }

        /// <summary>Other members' best uploaded plays of the game and mode, those nearest the caller's own best first.</summary>
        (JsonNode, string) CompetitorList(string game)
        {
            if (!Games.Contains(game)) return (null, "API_ERR_REQ_WRONG");
            string modes = form["modes"] ?? "";
            List<PlayLog> best = store.logs
                .Where(l => l.game_id == game && l.modes == modes && l.data != "" && l.member_id != member.member_id)
                .GroupBy(l => (l.member_id, l.character_id))
                .Select(g => g.Aggregate((a, b) => Better(game, b.record, a.record) ? b : a)).ToList();
            PlayLog mine = store.logs.Where(l => l.member_id == member.member_id && l.character_id == form["character_id"]
                && l.game_id == game && l.modes == modes && l.record > 0)
                .Aggregate((PlayLog)null, (a, b) => a == null || Better(game, b.record, a.record) ? b : a);
            IEnumerable<PlayLog> chosen = mine != null
                ? best.OrderBy(l => Math.Abs(l.record - mine.record))
                : best.OrderBy(l => l.record * (Better(game, 2, 1) ? -1 : 1));
            return (new JsonArray(chosen.Take(Competitors).Select(l => (JsonNode)new JsonObject
            {
                ["character_id"] = Id(l.character_id),
                ["game_id"] = l.game_id,
                ["pp_id"] = PpId(l.member_id),
                ["record"] = l.record,
                ["character_str"] = l.character_str,
                ["result"] = l.result.ToString(),
                ["key"] = "",
                ["data"] = l.data,
                ["member_id"] = l.member_id
            }).ToArray()), null);
        }

        // ---- weekly rankings (medals of the play logs: result 1, 2, 3) -------------------------

        static long NowJava() => (long)(DateTime.Now - JavaStart).TotalMilliseconds;

        /// <summary>yyyyMM and the week of the month (01-05) of the week's Monday, from a client timestamp.</summary>
        static string WeekId(long javaTimestamp)
        {
            DateTime day = JavaStart.AddMilliseconds(javaTimestamp).Date;
            DateTime monday = day.AddDays(-(((int)day.DayOfWeek + 6) % 7));
            return monday.ToString("yyyyMM") + ((monday.Day - 1) / 7 + 1).ToString("D2");
        }

        string RequestWeek() => WeekId(long.TryParse(form["timestamp"], out long ts) ? ts : NowJava());

        class Medals
        {
            public string key;
            public PlayLog last;
            public long first, second, third;
            public long total => first + second + third;
        }

        /// <summary>Medal counts of the week's logs grouped by key, best first (gold, then silver, then bronze).</summary>
        List<Medals> Table(string week, Func<PlayLog, bool> which, Func<PlayLog, string> keyOf)
        {
            return store.logs.Where(l => WeekId(l.timestamp) == week && which(l)).GroupBy(keyOf)
                .Select(g => new Medals
                {
                    key = g.Key, last = g.Last(),
                    first = g.Count(l => l.result == 1), second = g.Count(l => l.result == 2), third = g.Count(l => l.result == 3)
                })
                .OrderByDescending(m => m.first).ThenByDescending(m => m.second).ThenByDescending(m => m.third)
                .ThenBy(m => m.key, StringComparer.Ordinal).ToList();
        }

        List<Medals> Nations(string week) => Table(week, l => l.local_cd != "", l => l.local_cd);

        static JsonObject Entry(Medals m, int index, string week, bool character)
        {
            JsonObject o = new JsonObject();
            if (character)
            {
                o["character_id"] = Id(m.last.character_id);
                o["character_name"] = m.last.character_name;
                o["member_id"] = m.last.member_id;
            }
            o["rank"] = index + 1;
            o["local_cd"] = m.last.local_cd;
            o["total_cnt"] = m.total;
            o["first_cnt"] = m.first;
            o["second_cnt"] = m.second;
            o["third_cnt"] = m.third;
            o["weekly_lb_id"] = week;
            return o;
        }

        (JsonNode, string) WeekNations()
        {
            string week = RequestWeek();
            return (new JsonArray(Nations(week).Select((m, i) => (JsonNode)Entry(m, i, week, false)).ToArray()), null);
        }

        (JsonNode, string) WeekNation(string nation)
        {
            string week = RequestWeek();
            List<Medals> table = Table(week, l => l.local_cd == nation, l => l.member_id + ":" + l.character_id);
            JsonObject value = new JsonObject();
            int own = table.FindIndex(m => m.key == member.member_id + ":" + form["character_id"]);
            if (own >= 0) value["rank"] = Entry(table[own], own, week, true);
            value["ranks"] = new JsonArray(table.Take(BoardSize).Select((m, i) => (JsonNode)Entry(m, i, week, true)).ToArray());
            return (value, null);
        }

        /// <summary>Both nations' places over the same last weeks that have logs; a nation without medals that week comes after those listed.</summary>
        (JsonNode, string) WeekHistory()
        {
            string now = RequestWeek();
            List<string> weeks = store.logs.Select(l => WeekId(l.timestamp)).Distinct()
                .Where(w => string.CompareOrdinal(w, now) <= 0).OrderBy(w => w, StringComparer.Ordinal).ToList();
            weeks = weeks.Skip(Math.Max(0, weeks.Count - HistoryWeeks)).ToList();
            Dictionary<string, List<Medals>> tables = weeks.ToDictionary(w => w, Nations);
            JsonNode History(string nation) => new JsonObject
            {
                ["local_cd"] = nation,
                ["data"] = new JsonArray(weeks.Select(w =>
                {
                    int i = tables[w].FindIndex(m => m.key == nation);
                    return (JsonNode)new JsonObject { ["weekly_lb_id"] = w, ["rank"] = (i >= 0 ? i : tables[w].Count) + 1 };
                }).ToArray())
            };
            return (new JsonArray(History(form["local_cd1"] ?? ""), History(form["local_cd2"] ?? "")), null);
        }

        // ---- gifts and coupons ------------------------------------------------------------------

        bool ForMember(Gift g) => (g.member_id == 0 || g.member_id == member.member_id)
            && !store.claimed_gifts.Contains(member.member_id + ":" + g.reward_id);

        (JsonNode, string) GiftList()
        {
            string lang = form["lang"] ?? "";
            return (new JsonArray(rewards.gifts.Where(ForMember).Select(g => (JsonNode)new JsonObject
            {
                ["reward_id"] = g.reward_id,
                ["local_cd"] = g.local_cd,
                ["member_id"] = member.member_id,
                ["type"] = g.type,
                ["give_dt"] = g.give_dt,
                ["gold"] = g.gold,
                ["item_id"] = g.item_id,
                ["local"] = new JsonObject { ["reward_id"] = g.reward_id, ["lang"] = lang, ["name"] = g.name }
            }).ToArray()), null);
        }

        string GiftClaim()
        {
            long.TryParse(form["reward_id"], out long id);
            Gift gift = rewards.gifts.Find(g => g.reward_id == id);
            if (gift == null || (gift.member_id != 0 && gift.member_id != member.member_id)) return "NOT_REWARD_TARGET";
            if (!ForMember(gift)) return "ALEADY_GET_REWARD";
            store.claimed_gifts.Add(member.member_id + ":" + id);
            store.Save();
            return null;
        }

        (JsonNode, string) CouponUse()
        {
            string serial = (form["serial_no"] ?? "").Trim();
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            Coupon c = rewards.coupons.Find(x => string.Equals(x.serial_no, serial, StringComparison.OrdinalIgnoreCase));
            if (c == null || (c.start_dt != 0 && now < c.start_dt) || (c.end_dt != 0 && now > c.end_dt)) return (null, "NOT_EXISTS_COUPON");
            string used = member.member_id + ":" + c.serial_no.ToUpperInvariant();
            if (store.used_coupons.Contains(used)) return (null, "ALEADY_USED_COUPON");
            store.used_coupons.Add(used);
            store.Save();
            JsonObject value = new JsonObject { ["coupon_id"] = c.coupon_id, ["partner_id"] = c.partner_id, ["cnt"] = 1 };
            if (c.start_dt != 0) value["start_dt"] = c.start_dt;
            if (c.end_dt != 0) value["end_dt"] = c.end_dt;
            value["type"] = c.type;
            value["gold"] = c.gold;
            value["item_id"] = c.item_id;
            value["local"] = new JsonObject { ["coupon_id"] = c.coupon_id, ["lang"] = form["lang"] ?? "", ["name"] = c.name };
            return (value, null);
        }

        // ---- bill logs ---------------------------------------------------------------------------

        string AddBill(string path)
        {
            BillLog bill = new BillLog { member_id = member.member_id, path = path, time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
            foreach (string key in form.AllKeys)
                if (key != null && key != "auth_token") bill.fields[key] = form[key];
            store.bills.Add(bill);
            store.Save();
            return null;
        }
    }
}
