    /// <summary>
    /// Tracks 100 achievement trophies in the static trophy table and decides which ones a game
    /// result, medal count, level, star total or player stats have earned. Trophy indexes form
    /// fixed blocks: 0-53 are six nine-entry per-game blocks, 54-63 are character, level and star
    /// tiers, 64-87 are four six-entry stat blocks, and 88-99 are bronze, silver and gold medal
    /// tiers. The UpdateAchievement and CheckingAchievement methods compute an index and pass it to
    /// SendUpdateMyAchievement. That method marks the TelrevioManager trophy row FIRST, raises a
    /// push notice while the row was still NO, mirrors the row into trophy and saves PPData. The Is
    /// methods read trophy or the TelrevioManager table back to turn counts into labels or a
    /// platform grade.
    /// </summary>
    public class BaseTrophy
    {
        /// <summary>
        /// Set once by instance(), whose Init also allocates the static trophy table.
        /// </summary>
        private static BaseTrophy _instance;

        /// <summary>
        /// Static and shared by all instances. The row index is the trophy index, column 0 holds
        /// the platform achievement id, and column 1 is non-zero once achieved. It stays null until
        /// Init runs.
        /// </summary>
        public static int[,] trophy;

        /// <summary>
        /// Maps a game index to its position inside each nine-entry per-game block. Games 0-5 map
        /// to themselves, but game 6 uses position 8, 7 uses 6 and 8 uses 7, so training game 6
        /// reaches trophy 0 + 8.
        /// </summary>
        private int[] achive_gameindex = new int[] {
        0,
        1,
        2,
        3,
        4,
        5,
        8,
        6,
        7
    };

        public BaseTrophy()
        { }


        /// <summary>
        /// Row count used when Init allocates trophy.
        /// </summary>
        public static int _max = 100;

        public static BaseTrophy instance()
        {
            if (_instance == null)
            {
                _instance = new BaseTrophy();
                _instance.Init();
            }
            return _instance;
        }

        public void Init()
        {
            // Replaces the static table, dropping every stored row.
            trophy = new int[_max, 2];
        }

        /// <summary>
        /// Returns false before Init allocates the table; otherwise reports column 1 of row idx_,
        /// which must lie in 0 to _max - 1.
        /// </summary>
        public bool GetTrophy(int idx_)
        {
            if (trophy == null)
            {
                return false;
            }
            if (trophy[idx_, 1] == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Overwrites both columns of row idx_; the table must already exist.
        /// </summary>
        public void SetTrophy(int idx_, int isGoal_, int pp_id_)
        {
            trophy[idx_, 0] = pp_id_;
            trophy[idx_, 1] = isGoal_;
        }
        
        /// <summary>
        /// Counts achieved rows in [start_, start_ + size_), skipping indexes of 100 or more. The
        /// result lies between 0 and size_.
        /// </summary>
        public int IsRangeToTrophy(int start_, int size_)
        {
            int score = 0;
            for (int i = start_; i < (start_ + size_); ++i)
            {
                if (i >= 100)
                {
                    continue;
                }
                if (trophy[i, 1] > 0)
                {
                    score++;
                }
            }
            return score;
        }

        public int GetTrophyCount(TP_TAP tap_)
        {
            // One row per tab in TP_TAP order, each holding a start index and a length. The rows
            // cover 0-99 without gaps, and tab 6 counts rows 54 to 56.
            int[,] info = new int[,]{
                { 0, 9 },
                { 9, 9 },
                { 18, 9 },
                { 27, 9 },
                { 36, 9 },
                { 45, 9 },
                { 54, 3 },
                { 57, 4 },
                { 61, 3 },
                { 64, 6 },
                { 70, 6 },
                { 76, 6 },
                { 82, 6 },
                { 88, 4 },
                { 92, 4 },
                { 96, 4 }
            };
            return IsRangeToTrophy(info[(int)tap_, 0], info[(int)tap_, 1]);
        }

        public string IsNovice()
        {
            string[] txt = new string[] {
            "empty",
            "novice"
        };
            // Reports the label only when all nine rows 0-8 are achieved; the block checks below
            // follow the same pattern for their own ranges.
            if (IsRangeToTrophy(0, 9) >= 9)
            {
                return txt[1];
            }
            return txt[0];
        }

        public string IsChampion()
        {
            string[] txt = new string[] {
            "empty",
            "Champion"
        };
            if (IsRangeToTrophy(9, 9) >= 9)
            {
                return txt[1];
            }
            return txt[0];
        }

        public string IsRegional()
        {
            string[] txt = new string[] {
            "empty",
            "Regional"
        };
            if (IsRangeToTrophy(18, 9) >= 9)
            {
                return txt[1];
            }
            return txt[0];
        }

        public string IsNational()
        {
            string[] txt = new string[] {
            "empty",
            "National"
        };
            if (IsRangeToTrophy(27, 9) >= 9)
            {
                return txt[1];
            }
            return txt[0];
        }

        public string IsOlympic()
        {
            string[] txt = new string[] {
            "empty",
            "Olympic"
        };
            if (IsRangeToTrophy(36, 9) >= 9)
            {
                return txt[1];
            }
            return txt[0];
        }

        public string IsGrandslam()
        {
            string[] txt = new string[] {
            "empty",
            "Grandslam"
        };
            if (IsRangeToTrophy(45, 9) >= 9)
            {
                return txt[1];
            }
            return txt[0];
        }

        public string IsCharacters()
        {
            string[] txt = new string[] {
            "empty",
            "bronze",
            "silver",
            "gold"
        };
            // The achieved count 0-3 indexes the labels directly, so two of rows 54-56 achieved
            // gives "silver".
            return txt[IsRangeToTrophy(54, 3)];
        }

        public string IsLevel()
        {
            string[] txt = new string[]{
           "empty",
           "iron",
           "bronze",
           "silver",
           "gold"
        };
            // Four rows give counts 0-4, matching the five labels; three achieved gives "silver".
            return txt[IsRangeToTrophy(57, 4)];
        }

        public string IsStar()
        {
            string[] txt = new string[] {
            "empty",
            "bronze",
            "silver",
            "gold"
        };
            return txt[IsRangeToTrophy(61, 3)];
        }

        public string Is400()
        {
            string[] txt = new string[] {
            "empty",
            "400"
        };
            // All six rows of the block 64-69 must be achieved.
            if (IsRangeToTrophy(64, 6) >= 6)
            {
                return txt[1];
            }
            return txt[0];
        }

        public string Is500()
        {
            string[] txt = new string[] {
            "empty",
            "500"
        };
            if (IsRangeToTrophy(70, 6) >= 6)
            {
                return txt[1];
            }
            return txt[0];
        }

        public string Is650()
        {
            string[] txt = new string[] {
            "empty",
            "650"
        };
            if (IsRangeToTrophy(76, 6) >= 6)
            {
                return txt[1];
            }
            return txt[0];
        }

        public string Is1000()
        {
            string[] txt = new string[] {
            "empty",
            "1000"
        };
            if (IsRangeToTrophy(82, 6) >= 6)
            {
                return txt[1];
            }
            return txt[0];
        }

        public string IsBronze()
        {
            string[] txt = new string[] {
            "empty",
            "0",
            "1",
            "2",
            "3"
        };
            // The label is one behind the count: one achieved row of 88-91 yields "0", and four
            // yield "3".
            return txt[IsRangeToTrophy(88, 4)];
        }

        public string IsSilver()
        {
            string[] txt = new string[] {
            "empty",
            "0",
            "1",
            "2",
            "3"
        };
            return txt[IsRangeToTrophy(92, 4)];
        }

        public string IsGold()
        {
            string[] txt = new string[] {
            "empty",
            "0",
            "1",
            "2",
            "3"
        };
            return txt[IsRangeToTrophy(96, 4)];
        }

        public void UpdateFromPP()
        {
            // Copies platform achievements in list order, so the list position becomes the trophy
            // index. More than 100 entries would overrun the table, and rows past the list end
            // keep their old values.
            int index = 0;

            foreach (PP_Achievementinfo achieveInfo in AchievementMgmt._achieves.achieveInfos)
            {
                trophy[index, 0] = achieveInfo.achievementId;
                trophy[index, 1] = achieveInfo.achieved ? 1 : 0;
                ++index;
            }
        }
        
        // 선수 스텟이 입력된 값 이상인지 판단 
        private bool IsCheckMaxStat(int state_, int max_)
        {
            // Looks at three player slots and returns true as soon as one player has stat state_
            // at or above max_. Slots Util.Check_SlotEmpty reports empty, or a missing humanObj
            // array, are skipped.
            for (int i = 0; i < 3; ++i)
            {
                if (Util.Check_SlotEmpty(i) || BaseGame.humanObj == null)
                {
                    continue;
                }
                BaseChar base_char = BaseGame.humanObj[i]._playerAttrs;
                if (base_char._playerStats[state_, (int)BASE_VALUE.NUM] < max_)
                {
                    continue;
                }
                return true;
            }
            return false;
        }

        // 입력된 값 이상인 선수 스텟의 개수
        private int IsCheckMaxAllStat(int max_)
        {
            int result = 0;
            // Counts how many stats from GENERAL up to MAX reach max_ on at least one player.
            for (int i = (int)BASE_STATE.GENERAL; i < (int)BASE_STATE.MAX; ++i)
            {
                if (!IsCheckMaxStat(i, max_))
                {
                    continue;
                }
                ++result;
            }
            return result;
        }

        //-------------------------
        // 게임후에 각각의 업적 달성 여부를 확인해서 서버에 알린다
        //-------------------------

        // 게임 1차 플레이 후 단계 마다 업적 알림 
        public void UpdateAchievement_Result_First()
        {
            // 트레이닝에서만 알림 
            if (BaseGame.gameMode != (int)GAME_MODE.TRAIN)
            {
                return;
            }

            // Reads the platform entry at block 9 plus the mapped game position and stops if it is
            // already achieved. A non-zero saved gameslot value then sends that entry's
            // achievementId straight to AchievementMgmt, not through the local
            // SendUpdateMyAchievement.
            PP_Achievementinfo achieveInfo = AchievementMgmt._achieves.achieveInfos[(9+achive_gameindex[(int)BaseGame.gameIndex])];
            if (achieveInfo.achieved)
            {
                return;
            }

            if (GameSaveLoad.instance.Get_Data().gameslot[(int)BaseGame.gameIndex] != 0)
            {
                AchievementMgmt.SendUpdateMyAchievement(achieveInfo.achievementId);
            }
        }

        // 게임 1차 플레이 후
        public void UpdateAchievement_First_Play()
        {
            // The saved slot value picks the block. In multi mode, National goes to 18, Olympic to
            // 27 and Grand Slam to 36, and other slot values send nothing. Training mode always
            // uses block 0.
            int gameslot_val = GameSaveLoad.instance.Get_Data().gameslot[(int)BaseGame.gameIndex];

            // 0번째 슬롯 업적은 보내지 않음 
            if (gameslot_val == (int)GAMESLOT_TYPE.TRAINING)
            {
                return;
            }

            if (BaseGame.gameMode == (int)GAME_MODE.MULTI)
            {
                if (gameslot_val == (int)GAMESLOT_TYPE.NATIONAL)
                {
                    SendUpdateMyAchievement(18 + achive_gameindex[(int)BaseGame.gameIndex]);
                }
                else if (gameslot_val == (int)GAMESLOT_TYPE.OLYMPIC)
                {
                    SendUpdateMyAchievement(27 + achive_gameindex[(int)BaseGame.gameIndex]);
                }
                else if (gameslot_val == (int)GAMESLOT_TYPE.GRAND_SLAM)
                {
                    SendUpdateMyAchievement(36 + achive_gameindex[(int)BaseGame.gameIndex]);
                }
            }
            else if (BaseGame.gameMode == (int)GAME_MODE.TRAIN)
            {
                SendUpdateMyAchievement(0 + achive_gameindex[(int)BaseGame.gameIndex]);
            }
            
        }

        public void UpdateAchievement_Medal()
        {
            // Each medal colour has thresholds of 1, 10, 50 and 100 mapped to consecutive
            // trophies, and every passed threshold is sent, so 60 bronze sends 88, 89 and 90.
            int gold = GameSaveLoad.instance.Get_Data().totalmedal[(int)TYPE_MEDAL.GOLD];
            int silver = GameSaveLoad.instance.Get_Data().totalmedal[(int)TYPE_MEDAL.SILVER];
            int bronze = GameSaveLoad.instance.Get_Data().totalmedal[(int)TYPE_MEDAL.BRONZE];

            if (bronze >= 1)
            {
                SendUpdateMyAchievement(88);
            }
            if (bronze >= 10)
            {
                SendUpdateMyAchievement(89);
            }
            if (bronze >= 50)
            {
                SendUpdateMyAchievement(90);
            }

            if (bronze >= 100)
            {
                SendUpdateMyAchievement(91);
            }

            if (silver >= 1)
            {
                SendUpdateMyAchievement(92);
            }

            if (silver >= 10)
            {
                SendUpdateMyAchievement(93);
            }

            if (silver >= 50)
            {
                SendUpdateMyAchievement(94);
            }

            if (silver >= 100)
            {
                SendUpdateMyAchievement(95);
            }

            if (gold >= 1)
            {
                SendUpdateMyAchievement(96);
            }

            if (gold >= 10)
            {
                SendUpdateMyAchievement(97);
            }

            if (gold >= 50)
            {
                SendUpdateMyAchievement(98);
            }

            if (gold >= 100)
            {
                SendUpdateMyAchievement(99);
            }
        }

        // 총 별 업적 알림
        public void UpdateAchievement_Star()
        {
            int totalstar = 0;

            if (totalstar >= 10000)
            {
                SendUpdateMyAchievement(61);
            }
            else if (totalstar >= 100000)
            {
                SendUpdateMyAchievement(62);
            }
            else if (totalstar >= 1000000)
            {
                SendUpdateMyAchievement(63);
            }
        }

        // 트레이닝 첫 기록 갱신시 업적 알림
        public void UpdateAchievement_Training_FirstRecord()
        {
            // 트레이닝에서만 알림 
            if (BaseGame.gameMode != (int)GAME_MODE.TRAIN)
            {
                return;
            }
            // A training first record uses block 9, so game 2 sends trophy 11.
            SendUpdateMyAchievement((9 + achive_gameindex[(int)BaseGame.gameIndex]));
        }
        // 멀티에서 세계 기록
        public void UpdateAchievement_WorldRecord()
        {
            // 멀티에서만 알림 
	        if (BaseGame.gameMode != (int)GAME_MODE.MULTI)
	        {
		        return;
	        }

            // 첫 기록 갱신(WR)
            SendUpdateMyAchievement((45 + achive_gameindex[(int)BaseGame.gameIndex]));
        }

        public void UpdateAchievement_Unlock_NationalPack()
        {
            for (int i = 0; i < achive_gameindex.Length; i++)
            {
                // Sends every trophy in block 18-26, one per mapped game position.
                SendUpdateMyAchievement(18 + achive_gameindex[i]);
            }
        }

        public void UpdateAchievement_Unlock_OlympicPack()
        {
            for (int i = 0; i < achive_gameindex.Length; i++)
            {
                // The Olympic pack also sends the national block, so both 18-26 and 27-35 are
                // marked.
                SendUpdateMyAchievement(18 + achive_gameindex[i]);
                SendUpdateMyAchievement(27 + achive_gameindex[i]);
            }
        }

        // Updata selected player's stat and praise achievement
        public void UpdateAchievement_Unlock_Stat(int slot)
        {

            // 선수 선택 여부 판단
            if (Util.Check_SlotEmpty(slot))
	        {
		        return;
	        }

            float _stat;
            // Each stat at or above a threshold sends the trophy at that threshold's block start
            // plus the stat's offset from GRIPTOKEEN. A stat two past GRIPTOKEEN at 700 sends 66,
            // 72 and 78, because higher values also pass the lower thresholds.
            for (int i = (int)BASE_STATE.GENERAL; i < (int)BASE_STATE.MAX; ++i)
	        {
                _stat = Util.Get_MyAbility(slot, (BASE_STATE)i, BASE_VALUE.NUM);
		        if ( _stat >= 400f )
		        {
                    SendUpdateMyAchievement(64 + i - (int)BASE_STATE.GRIPTOKEEN);
		        }
		        if ( _stat >= 500f )
		        {
                    SendUpdateMyAchievement(70 + i - (int)BASE_STATE.GRIPTOKEEN);
		        }
		        if ( _stat >= 650f )
		        {
                    SendUpdateMyAchievement(76 + i - (int)BASE_STATE.GRIPTOKEEN);
		        }
		        if ( _stat >= 1000f )
		        {
			        SendUpdateMyAchievement(82 + i - (int)BASE_STATE.GRIPTOKEEN);
		        }
	        }
        }
        // 내가 선수 슬롯에 얼마나 많이 등록했나 확인
        public void CheckingAchievement_Characters()
        {
            int totalchar = 0;
            // Counts filled slots out of three and sends one trophy from 54 onward per filled
            // slot, so two filled slots send 54 and 55.
            for (int i = 0; i < 3; ++i)
            {
                if (!Util.Check_SlotEmpty(i))
                {
                    totalchar++;
                }
            }

            for (int i = 0; i < totalchar; ++i)
            {
                SendUpdateMyAchievement(54 + i);
            }
        }

        //선수 레벨
        public void CheckingAchievement_Level(BaseChar char_)
        {
            int mymaxlevel = 0;
            if (char_ == null)
            {
                return;
            }
            // Column 0 of the GENERAL row is read as the level, and each reached threshold of 10,
            // 20, 50 and 100 sends 57 to 60 in turn.
            mymaxlevel = char_._playerStats[(int)BASE_STATE.GENERAL, 0];

            if (mymaxlevel >= 10) { SendUpdateMyAchievement(57); }
            if (mymaxlevel >= 20) { SendUpdateMyAchievement(58); }
            if (mymaxlevel >= 50) { SendUpdateMyAchievement(59); }
            if (mymaxlevel >= 100) { SendUpdateMyAchievement(60); }
        }

        // 총 별 업적 유효성 체크 
        public void CheckingAchievement_Star()
        {
            // The saved star total is cast to int, and each threshold reached sends its trophy, so
            // 150000 stars sends 61 and 62.
            int mytotalstar = (int)GameSaveLoad.instance.Get_Data().star;

            if (mytotalstar >= 10000)
            {
                SendUpdateMyAchievement(61);
            }
            if (mytotalstar >= 100000)
            {
                SendUpdateMyAchievement(62);
            }
            if (mytotalstar >= 1000000)
            {
                SendUpdateMyAchievement(63);
            }
        }
        // 스텟 400
        public void CheckingAchievement_400()
        {
            // Uses the same trophy formula as UpdateAchievement_Unlock_Stat, but the test runs
            // across all three slots through IsCheckMaxStat instead of one chosen slot.
            for (int i = (int)BASE_STATE.GENERAL; i < (int)BASE_STATE.MAX; ++i)
	        {
		        if (!IsCheckMaxStat(i, 400))
		        {
		        	continue;
		        }
                SendUpdateMyAchievement(64 + i-(int)BASE_STATE.GRIPTOKEEN);
	        }
        }

        // 스텟 500, 650, 1000
        public void CheckingAchievement_Stat()
        {
            // The three checks are independent, and each sends trophies only for stats reaching
            // its own threshold.
            CheckingAchievement_500();
            CheckingAchievement_650();
            CheckingAchievement_1000();
        }

        // 스텟 500 이상을 체크
        private void CheckingAchievement_500()
        {
            for (int i = (int)BASE_STATE.GENERAL; i < (int)BASE_STATE.MAX; ++i)
            {
                if (!IsCheckMaxStat(i, 500))
                {
                    continue;
                }
                SendUpdateMyAchievement(70 + i - (int)BASE_STATE.GRIPTOKEEN);
            }
        }

        private void CheckingAchievement_650()
        {
            for (int i = (int)BASE_STATE.GENERAL; i < (int)BASE_STATE.MAX; ++i)
            {
                if (!IsCheckMaxStat(i, 650))
                {
                    continue;
                }
                SendUpdateMyAchievement(76 + i - (int)BASE_STATE.GRIPTOKEEN);
            }
        }

        private void CheckingAchievement_1000()
        {
            for (int i = (int)BASE_STATE.GENERAL; i < (int)BASE_STATE.MAX; ++i)
            {
                if (!IsCheckMaxStat(i, 1000))
                {
                    continue;
                }
                SendUpdateMyAchievement(82 + i - (int)BASE_STATE.GRIPTOKEEN);
            }
        }

        private void SendUpdateMyAchievement(int idx_)
        {
            // When the trophy table is missing, nothing happens, not even the local table update.
            // idx_ indexes the table directly as the 0-99 trophy index.
            PelveTor.CNMB_TROPHY telrevio = TelrevioManager.GetTrophy();
            if (telrevio == null)
            {
                return;
            }

            CommonVariables.CTROPHY data = (telrevio.m_Container[idx_] as CommonVariables.CTROPHY);
            // The push notice with the trophy's title and after-description is raised only while
            // the goal is still NO. Repeated sends therefore notify once but still mark the row,
            // rewrite trophy and save each time.
            if (data.Goal == (int)QUEST_GOAL.NO)
            {
                int t_version = data.Title;
                string desc = string.Empty+data.After_desc;
                PushNotiManager.instance().AddPushNoti(t_version, desc);
            }

             (telrevio.m_Container[idx_] as CommonVariables.CTROPHY).Goal = (int)QUEST_GOAL.FIRST;
             int pp_id = (telrevio.m_Container[idx_] as CommonVariables.CTROPHY).Pp_id_qa;
             int isGoal = 1;

             SetTrophy(idx_, isGoal, pp_id);
             PPData.instance().SaveData();
        }


        //===============================
        // 업적 달성 정보 확인 
        //===============================
        // 플랫폼 단계 (Level)
        public int IsGradePlatform()
       {
           // Grades from 0 to 4, adding one for each complete group (trophy1, trophy2, award and
           // medal). The groups are counted independently, so any mix can add up.
           int level = 0;
           if (IsTrophy1())
           {
               level++;
           }
           if (IsTrophy2())
           {
               level++;
           }
           if (IsAward())
           {
               level++;
           }
           if (IsMedal())
           {
               level++;
           }
           return level;
       }

        //------------------------------------
        // 트로피1 (0 ~ 53)
        //------------------------------------
        public bool IsTrophy1()
        {
            // Makes sure TelrevioManager exists before the trophy table is read.
            if(!TelrevioManager.m_awake)
            {
                TelrevioManager.instance(); 
            }
            PelveTor.CNMB_TROPHY telrevio = TelrevioManager.GetTrophy();
            if (telrevio == null)
            {
                return false;
            }

            // Every one of rows 0-53 must be at FIRST; the first row that is not returns false.
            for (int i = 0; i < 54; i++)
            {
                CommonVariables.CTROPHY temp = (telrevio.m_Container[i] as CommonVariables.CTROPHY);
                if (temp.Goal != (int)QUEST_GOAL.FIRST)
                {
                    return false;
                }
            }

            return true;
        }
        //------------------------------------
        // 트로피2 (54 ~ 62)
        //------------------------------------
        public bool IsTrophy2()
        {
            PelveTor.CNMB_TROPHY telrevio = TelrevioManager.GetTrophy();
            if (telrevio == null)
            {
                return false;
            }

            for (int i = 54; i < 54+9; i++)
            {
                CommonVariables.CTROPHY temp = (telrevio.m_Container[i] as CommonVariables.CTROPHY);
                if (temp.Goal != (int)QUEST_GOAL.FIRST)
                {
                    return false;
                }
            }

            return true;
        }

        //------------------------------------
        // AWARD (64 ~ 86)
        //------------------------------------
        public bool IsAward()
        {
            PelveTor.CNMB_TROPHY telrevio = TelrevioManager.GetTrophy();
            if (telrevio == null)
            {
                return false;
            }

            for (int i = 64; i < (64 + 23); ++i)
            {
                CommonVariables.CTROPHY temp = (telrevio.m_Container[i] as CommonVariables.CTROPHY);
                if (temp.Goal != (int)QUEST_GOAL.FIRST)
                {
                    return false;
                }
            }

            return true;
        }

        //------------------------------------
        // Medal: 메달 목록 
        //------------------------------------
        public bool IsMedal()
        {
            PelveTor.CNMB_TROPHY telrevio = TelrevioManager.GetTrophy();
            if (telrevio == null)
            {
                return false;
            }

            // Requires the eleven rows 88 through 98 to be at FIRST.
            for (int i = 88; i < (88 + 11); ++i)
            {
                CommonVariables.CTROPHY temp = (telrevio.m_Container[i] as CommonVariables.CTROPHY);
                if (temp.Goal != (int)QUEST_GOAL.FIRST)
                {
                    return false;
                }
            }

            return true;
        }
    };
