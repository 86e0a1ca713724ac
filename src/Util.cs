/*
 * Static helpers for a multi-event sports game. They cover ranking and record checks after a
 * match, formatting of records for display, character slot and save-file handling, applying shop
 * purchases, and star and stamina accounting. Most methods read and write shared static state in
 * BaseGame and the single save object returned by GameSaveLoad.instance.Get_Data(), and many
 * persist a change at once with GameSaveLoad.instance.Save(). After a match, Check_RankRecord
 * fills BaseGame.ranking and BaseGame.record, and Check_NewGameRocord compares results against the
 * stored world, olympic and personal bests and marks reward entries. Check_RewardValue then
 * consumes one marked entry per call to set the star payout. Character data is kept in one folder
 * per slot under Application.persistentDataPath, named by the slot name and written through
 * Save_playerData.
 */
using UnityEngine;
using CommonVariables;

static class Util
{
    /// <summary>
    /// True only when running as the iOS player; writeablePath uses it to choose a branch.
    /// </summary>
    static public bool isiPhone {
        get {
            return Application.platform == RuntimePlatform.IPhonePlayer;
        }
    }
    
    static public bool isAndroid {
        get {
            return Application.platform == RuntimePlatform.Android;
        }
    }

    /// <summary>
    /// Root folder for per-slot character data. Every branch returns
    /// Application.persistentDataPath, so the result is the same on every platform. Save_playerData
    /// and Del_playerData append "/" and the slot name to it.
    /// </summary>
    static public string writeablePath {
        get {
            string path = null;
            
            if (isiPhone) {
                //iPhone, iPad
                path = Application.persistentDataPath;
            }
            else if(isAndroid) {
                //Android
                path = Application.persistentDataPath;
            }
            else {
                //Mac, PC
                path = Application.persistentDataPath;
            }
            
            return path;
        }
    }
 
  /*======== 파일 입출력 관련 함수 ========*/
  static public byte[] StrToByteArray(string str) {     
    // Encodes as UTF-8, while ByteArrayToStr decodes as ASCII, so a round trip through both keeps
    // the text unchanged only when every character is ASCII.
    System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();

    return encoding.GetBytes(str);
  }
  
  static public string ByteArrayToStr(byte[] bindata) {
    System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding(); 
    
    return encoding.GetString(bindata);
  }

  /// <summary>
  /// Sets every entry to -1, meaning no owner. Check_GameReward and Check_RewardValue then match
  /// nothing until Check_NewGameRocord writes a line number into an entry.
  /// </summary>
  static public void Init_GameReward(int[] _gamecomplete) {
    for(int i = 0;i < _gamecomplete.Length;i++) {
      _gamecomplete[i] = -1;
    }
  }

  // 게임보상체크
  static public bool Check_GameReward(int[] _gamecomplete) {
    // Linear scan that stops at the first entry equal to the local player's line number; for
    // example {-1, -1, 3} with BaseGame.myLineNumber 3 returns true.
    bool res = false;

    for(int i = 0;i < _gamecomplete.Length;i++) {
      if(_gamecomplete[i] == BaseGame.myLineNumber) {
        res = true;
        break;
      }
    }

    return res;
  }

  /// <summary>
  /// Cap for a stat computed from its starting level, with step = level + 2. Index 0 gives
  /// (int)(0.085·step² + 7); level 10 gives step 12 and 12.24 + 7 = 19. Any other index gives
  /// (int)(0.0022·step²) + 11; level 10 gives 0.3168, which truncates to 0, so the cap is 11.
  /// Slot_NewCharacter passes indices 1 to 6, so it only reaches the second formula.
  /// </summary>
  static public int Check_MaxStetLv(int _index, int _lv) {
    int res = 0;
    int step = 0;

    if (_index == 0) {
      step = _lv + 2;
      res = (int)(0.085f * (step * step) + 7);
    } else {
      step = _lv + 2;
      res = (int)(0.0022f * (step * step)) + 11;
    }

    return res;
  }

  // 신기록 체크
  static public void Check_NewGameRocord() {
    // 퀘스트 있으면 비교 안함
    if(BaseQuest.instance().Check_ExistenceMission())return;
    
    int mystet = 0;
    int myrecord = BaseGame.baseValues[BaseGame.myLineNumber].record;
    int gameindex = BaseGame.gameIndex;
    // A true rtype means a lower record is better (see Get_GameRocordType). This flips the
    // direction of every comparison below.
    bool rtype = Get_GameRocordType(BaseGame.gameIndex);
    // The world and olympic bests are read once, before any of the writes below.
    int world = GameSaveLoad.instance.Get_Data().world_record[gameindex];
    int olympic = GameSaveLoad.instance.Get_Data().olympic_record[gameindex];
    // The personal best is captured before any update, so the personal check compares against the
    // old value; -1 means no best is stored yet.
    int localstate = Get_MyRecord(BaseGame.myLineNumber,BaseGame.gameIndex);

    // Game-reward entries are not cleared for games 2 and 3, but set-reward entries are cleared
    // for every game.
    if(BaseGame.gameIndex != 2 && BaseGame.gameIndex != 3) {
      Init_GameReward(BaseGame.isGameReward);
    }
    Init_GameReward(BaseGame.isSetReward);

    // 노말모드 세계기록 비교
    if(BaseGame.gameMode == 1) {
      // In mode 1 the compared record belongs to the first entry of BaseGame.ranking, which
      // Check_RankRecord fills best first. This is the match winner, who may not be the local
      // player.
      mystet = BaseGame.ranking[0];
      myrecord = BaseGame.baseValues[mystet].record;

      // Example with rtype true: a world best of 1000 and a winner's record of 980 gives 1000 >
      // 980, so the world record branch runs.
      if((rtype && world > myrecord) || (!rtype && world < myrecord)) {
        GameSaveLoad.instance.Get_Data().world_record[gameindex] =  (short)myrecord;
        GameSaveLoad.instance.Get_Data().olympic_record[gameindex] = (short)myrecord;
        BaseGame.isGameReward[0] = mystet;
        BaseGame.isSetReward[0] = mystet;
        // Save_NewRecordData writes both arrays again and then saves the shared data, so the new
        // record reaches disk here.
        Save_NewRecordData(CM_REWARD.WORLD, myrecord);

        // The world-record achievement is only updated when the winner is the local player.
        if (mystet == BaseGame.myLineNumber) {
          BaseTrophy.instance().UpdateAchievement_WorldRecord();
        }
      } else if ((rtype && olympic > myrecord) || (!rtype && olympic < myrecord)) {
        // Reached only when the world best was not beaten; only the olympic best and reward entry
        // 1 change.
        GameSaveLoad.instance.Get_Data().olympic_record[gameindex] = (short)myrecord;
        BaseGame.isGameReward[1] = mystet;
        BaseGame.isSetReward[1] = mystet;
        Save_NewRecordData(CM_REWARD.OLYMPIC, myrecord);
      }
    }

    // 개인 기록 비교
    myrecord = BaseGame.baseValues[BaseGame.myLineNumber].record;
    // Sets the minimum valid record. For lower-is-better games the values 0 and 1 are excluded,
    // and Convert_RecordText shows them as Foul, Disqualified or Timeout. For the other games only
    // records above 0 count.
    if(myrecord > (rtype ? 1 : 0)) {
      // A missing personal best (-1) always counts as beaten, so the first valid result is stored
      // as the personal record.
      if((rtype && localstate > myrecord) || (!rtype && localstate < myrecord) || localstate == -1) {
        BaseGame.isGameReward[2] = BaseGame.myLineNumber;
        BaseGame.isSetReward[2] = BaseGame.myLineNumber;
        Save_NewRecordData(CM_REWARD.PERSON, myrecord);
      }
    }
  }

  /// <summary>
  /// Records are stored as short in the shared data, so they must stay within -32768 to 32767. The
  /// PERSON case also rewrites the character file, because the personal record is kept on the
  /// character, not in the shared data.
  /// </summary>
  static public void Save_NewRecordData(CM_REWARD _type, int _record) {
    switch(_type) {
    case CM_REWARD.WORLD:
      GameSaveLoad.instance.Get_Data().world_record[BaseGame.gameIndex] = (short)_record;
      GameSaveLoad.instance.Get_Data().olympic_record[BaseGame.gameIndex] = (short)_record;      
      break;
    case CM_REWARD.OLYMPIC:
      GameSaveLoad.instance.Get_Data().olympic_record[BaseGame.gameIndex] = (short)_record;      
      break;
    case CM_REWARD.PERSON:
      Set_MyRecord(BaseGame.myLineNumber,BaseGame.gameIndex,_record);
      Save_MyChrData(BaseGame.myLineNumber);
      break;
    }
    // Every case ends in this single save of the shared data.
    GameSaveLoad.instance.Save();
  }

  /// <summary>
  /// Both arrays must hold at least BaseGame.playerMaxCout entries. The method fills them from
  /// BaseGame.baseValues, sorts them in place by swapping pairs, and writes each player's 0-based
  /// rank back into baseValues.
  /// </summary>
  static public void SortRanks(bool bToggle, ref int[] records, ref int[] index) {
    int i,j,k = 0;

    for(i = 0;i < BaseGame.playerMaxCout;i++) {
      index[i] = i;
      records[i] = BaseGame.baseValues[i].record;
    }
    
    if(bToggle) {
      // 레코드가 작을수록 좋은 랭킹으로 정렬.. (easyrules)
      for(i = 0;i < BaseGame.playerMaxCout - 1;i++) {
        for(j = i + 1;j < BaseGame.playerMaxCout;j++) {
          // Sorts ascending but pushes invalid records (1 or less) to the end. Trace [0, 950,
          // 900]: at i=0 the 0 swaps with 950, then 950 swaps with 900, giving [900, 0, 950]. At
          // i=1 the 0 swaps with 950, giving [900, 950, 0].
          if(records[i] <= 1 || (records[i] > records[j] && records[j] > 1)) {
            k = records[i];
            records[i] = records[j];
            records[j] = k;

            k = index[i];
            index[i] = index[j];
            index[j] = k;
          }
        }
      }
    }
    else {
      // 레코드가 높을수록 좋은 랭킹으로 정렬..
      for(i = 0;i < BaseGame.playerMaxCout - 1;i++) {
        for(j = i + 1;j < BaseGame.playerMaxCout;j++) {
          // Sorts descending with a strict comparison, so two equal records are never swapped with
          // each other.
          if(records[i] < records[j]) {
            k = records[i];
            records[i] = records[j];
            records[j] = k;
            
            k = index[i];
            index[i] = index[j];
            index[j] = k;
          }
        }
      }
    }

    // After sorting, index[i] is the line number that finished in place i, so rank 0 is the best.
    for(i = 0;i < BaseGame.playerMaxCout;i++) {
      BaseGame.baseValues[index[i]].rank = i;
    }
  }

  /// <summary>
  /// A record of 0 means no result and is shown as "---"; any other value is shown as a plain
  /// integer.
  /// </summary>
  static public string Get_RankRecordStr(int _record) {
    if(_record == 0) {
      return "---";
    }
    return  _record + string.Empty;
  }

  static public void Check_RankRecord() {
    int[] record = new int[BaseGame.playerMaxCout];
    int[] sortindex = new int[BaseGame.playerMaxCout]; 
    
    // The sort direction comes from the current game: true means lower records rank higher.
    SortRanks(Get_GameRocordType(BaseGame.gameIndex), ref record, ref sortindex);

    // BaseGame.ranking becomes the line numbers ordered best first, and BaseGame.record holds
    // their records in the same order. Check_NewGameRocord and Check_RewardValue both read
    // ranking.
    BaseGame.ranking = sortindex;
    BaseGame.record = record;
  }

  static public void Set_LoadLevel(string _str) {
    // Stops the running coroutines and records the target scene in BaseGame.loadState. It then
    // always loads the "Loading_Scenes" scene, never the target scene directly. Returning to
    // "menu_main" also resets the quest mission.
    MainCommon.Instance.Fire_StopCoroutine();
    BaseGame.isLoadActive = true;
    BaseGame.loadState = _str;   
    if(_str.Equals("menu_main") == true){
      BaseQuest.instance().Init_Mission();      
    }
    Application.LoadLevel("Loading_Scenes");
  }

  // 라이벌 선수리스트
  static public int[] Select_Player(int _start, int _count, int _max) {
    // Draws _count distinct values from _start to _start + _max - 1 without replacement. The
    // caller must keep _count at or below _max. For example, (30, 5, 10) returns five different
    // numbers from 30 to 39.
    int[] selectArr = new int[_count];
    int[] temparr = new int[_max];
    int cnt;

    int outc = _max;
    
    for (int c = 0;c < _max; c++) {
      temparr[c] = _start + c;
    }

    for (int i = 0; i < _count; i++) {
      // Unity's integer Random.Range excludes its upper bound, so cnt is always a valid index
      // among the outc entries still in the pool.
      cnt = Random.Range(0,outc);

      selectArr[i] = temparr[cnt];
      
      // Shifts the rest of the pool left over the chosen slot and shrinks the pool by one, so the
      // same value cannot be drawn twice.
      for (int j = cnt; j < outc - 1; j++) {
        temparr[j] = temparr[j+1];
      }
      outc--;
    }

    return selectArr;
  }

  // 경기 데이터
  static public int[] Select_LogData() {
    // One row per BaseGame.gameIndex with 18 columns. The local player's personal record is placed
    // against the row of the current game.
    int[,] chrrecord = new int[,] {
      { 840, 860, 880, 900, 920, 940, 960, 1000, 1050, 1100, 1150, 1200, 1250, 1300, 1350, 1400, 1450, 1500 },
      { 920, 940, 960, 1000, 1050, 1100, 1150, 1200, 1250, 1300, 1350, 1400, 1450, 1500, 1550, 1600, 1650, 1700 },
      { 2200, 2150, 2100, 2050, 2000, 1950, 1900, 1850, 1800, 1750, 1700, 1650, 1600, 1550, 1500, 1450, 1400, 1350 },
      { 690, 680, 670, 660, 650, 640, 630, 620, 610, 600, 590, 580, 570, 560, 540, 520, 500, 480 },
      { 4200, 4300, 4400, 4500, 4600, 4700, 4800, 4900, 5000, 5100, 5200, 5300, 5400, 5500, 5600, 5700, 5800, 5900 },
      { 4500, 4600, 4700, 4800, 4900, 5000, 5100, 5200, 5300, 5400, 5500, 5600, 5700, 5800, 5900, 6000, 6100, 6200 },
      { 5100, 5300,5495,5850,6100,6250,6650,7000,7240,7700,8100,8300,9000,9600,10100,10500,10800,12000},
      { 165, 160, 155, 150, 145, 140, 135, 130, 120, 110, 100, 90, 80, 70, 60, 50, 40, 30 },
      { 115, 115, 110, 105, 100, 95, 90, 85, 80, 75, 70, 65, 60, 55, 50, 45, 40, 35 }
    };

    // The pool holds 10 candidate numbers, each column step moves the pool start by 5, and 5
    // rivals are picked from the pool.
    int maxCount = 10;
    int startno = 0;
    int cnt = chrrecord.GetLength(1);
    int currpos = 0;
    int perpos = 5;
    int pos = 0;
    bool rtype = Get_GameRocordType(BaseGame.gameIndex);
    int myrecord = Get_MyRecord(BaseGame.myLineNumber,BaseGame.gameIndex);
    int idx = 5;

    pos = BaseGame.gameIndex;

    // 타입에 따라서 경기시 패배 시뮬레이션 변환율..
    if(rtype) {
      // Lower-is-better case. A missing record or one past the last column sets position 16;
      // otherwise the position is the first column holding a larger value. Example for game 0: a
      // record of 955 first falls below 960 at column 6, so currpos is 6.
      if(myrecord < 1 || myrecord > chrrecord[pos,cnt - 1]) {
        currpos = 16;
      }
      else if(myrecord < chrrecord[pos,0]) {
        currpos = 0;
      } else {
        for(int i = 0;i < cnt;i++) {
          if(myrecord < chrrecord[pos,i]) {
            currpos = i;
            break;
          }
        }
      }
    } else {
      // Higher-is-better case, with the comparisons mirrored. Example for game 2: a record of 1725
      // first exceeds 1700 at column 10, so currpos is 10.
      if(myrecord < 1 || myrecord < chrrecord[pos,cnt - 1]) {
        currpos = 16;
      }
      else if(myrecord > chrrecord[pos,0]) {
        currpos = 0;
      } else {
        for(int i = 0;i < cnt;i++) {
          if(myrecord > chrrecord[pos,i]) {
            currpos = i;
            break;
          }
        }
      }
    }
    
    // The pool start is five times the column position, capped at 80. Column 17 would give 85, so
    // it becomes 80.
    startno = currpos * perpos;
    
    if(startno > 80) {
      startno = 80;
    }
    else if(startno < 0) {
      startno = 0;
    }

    // Returns five distinct numbers from startno to startno + 9. For currpos 6 that is five
    // numbers from 30 to 39.
    return Select_Player(startno, idx, maxCount);
  }

  // 타임표시 텍스트 변환
  static public string Convert_TimeText(float _time) {
    // The input is in hundredths of a second, with any fraction cut off. 12345 splits into 45
    // hundredths, 123 % 60 = 3 seconds and 123 / 60 = 2 minutes, giving "2:03:45". 987 has no
    // minutes and gives "09:87".
    int res00 = (int)(_time) % 100;
    int res01 = (int)(_time) / 100 % 60;
    int res02 = (int)(_time) / 100 / 60;
    
    string res;

    if (res02 > 0) {
      res = string.Format("{0:0}:{1:00}:{2:00}",res02,res01,res00);
    } else {
     res = string.Format("{0:00}:{1:00}",res01,res00);
    }

    return res;
  }

  // 랜덤 타임표시 텍스트로 변환
  static public string Convert_RandomRecord(int _record) {
    // Random.Range excludes the upper bound, so the jitter is -60 to 39, -50 to 39, or -10 to 9
    // depending on the game. Games 7 and 8 are also capped at 200 and 120. Any other game index
    // leaves resnum at 0.
    int resnum = 0;

    switch (BaseGame.gameIndex) {
    case 0:
    case 1:
    case 4:
    case 5:
    case 6:
      resnum = _record + Random.Range(-60,40);
      break;
    case 2:
    case 3:
      resnum = _record + Random.Range(-50,40);
      break;

    case 7:
      resnum = _record + Random.Range(-10,10);
      if( resnum > 200 ){
        resnum = 200;
      }
      break;
    case 8:
      resnum = _record + Random.Range(-10, 10);
      if (resnum > 120) {
        resnum = 120;
      }
      break;
    }

    // In mode 1 the jittered value is discarded and only the game's placeholder text is returned.
    if(BaseGame.gameMode == 1) {
      return Get_RecordNullText(BaseGame.gameIndex);
    }
    return Convert_RecordText(BaseGame.gameIndex,resnum,false);
  }

  /// <summary>
  /// Placeholder text for a missing record, shaped like that game's normal format.
  /// </summary>
  static public string Get_RecordNullText(int _gameindex) {
    string text;

    switch (_gameindex) {
    case 7:
    case 8:
      text = "--";
      break;
    case 6:
      text = "---.--";
      break;
    case 2:
    case 3:
      text = "--.--";
      break;
    default:
      text = "--:--";
      break;
    }

    return text;
  }

  // 타임표시 텍스트로 변환
  static public string Convert_RecordText(int _gameindex,int _record, bool _isdisqualify) {
    string text;
    
    // Decodes the record: -1 means no record, and 0 and 1 are special codes. Anything else is
    // treated as hundredths unless the game is 7 or 8.
    if (_record == -1) {
      text = Get_RecordNullText(_gameindex);
    }
    else if ((_record == 0) || (_record == 1)) {
      // Games 7 and 8 show 0 and 1 as plain numbers, because for them these are ordinary counts.
      if ((_gameindex == 7) || (_gameindex == 8) ) {
        text = _record.ToString();
      }
      else if (_record == 0) {
        if (_gameindex == 6) {
          text = "---.--";
        }
        else {
          // Record 0 shows as "Disqualified" when _isdisqualify is set and as "Foul" otherwise.
          // Game 6 shows its placeholder instead.
          text = _isdisqualify ? "Disqualified" : "Foul";
        }
      }
      else {
        text = _isdisqualify ? "Timeout" : "Foul";
      }
    }
    else {
      // Example: a record of 1534 splits into whole 15 and fraction 34.
      int whole = _record / 100;
      int fraction = _record % 100;
      
      if (_gameindex == 2) {
          // Game 2 pads to two whole digits, so 534 shows as "05.34". Game 3 drops the leading
          // zero below 10, so 512 shows as "5.12". Game 6 uses one or more whole digits, so 10550
          // shows as "105.50".
          text = string.Format("{0:00}.{1:00}",whole,fraction);
      }
      else if (_gameindex == 3) {
        if(whole < 10) {
          text = string.Format("{0:0}.{1:00}",whole,fraction);
        }
        else {
          text = string.Format("{0:00}.{1:00}",whole,fraction);
        }
      }
      else if ( _gameindex == 7 || _gameindex == 8) {
        text = string.Empty + _record;
      }
      else if (_gameindex == 6) {
        text = string.Format("{0:0}.{1:00}",whole,fraction);
      }
      else {
        // The remaining games show the record as a running time through Convert_TimeText.
        text = Convert_TimeText(_record);
      }
    }
    
    return text;
  }

  static public string Get_TrainingName(int _index) {
    int tidx = 0;
    string str = "Player"; 

    // Numbers the other players from 1 and skips the local player's own line. With myLineNumber 2,
    // indices 0, 1 and 3 become Player1, Player2 and Player3.
    if (BaseGame.myLineNumber > _index) {
      tidx = _index + 1;
    }
    else {
      tidx = _index;
    }

    return str+tidx;
  }

  // 하위스탯 첫번째 템 인덱스 가져오기...
  static public int Get_FirstItemIndex(byte _statindex) {
    int res = 0;

    // Stat indices 1 to 6 map to 401 + 2·(index − 1). Any other index returns 0.
    switch(_statindex) {
    case 1:
      res = 401;
      break;
    case 2:
      res = 403;
      break;
    case 3:
      res = 405;
      break;
    case 4:
      res = 407;
      break;
    case 5:
      res = 409;
      break;
    case 6:
      res = 411;
      break;
    }

    return res;
  }

  // 캐릭터 이름 가져오기...
  static public string Get_NPCName(int _index) {
    // Slot_NewCharacter takes the nationality from this same index divided by 8, so this list's
    // order is tied to the nation list in blocks of eight. Inserting or removing a name shifts the
    // nation of every later character. For example, index 17 gives "Dmitry" and nation 2, "BLR".
    string[] listallname = new string[] {"Jack","Joshua","Lachlan","William",
      "Ella","Emily","Isabella","Olivia",
      "Andreas","Gerald","Stefan","Tobi",
      "Kerstin","Marlene","Michi","Verena",
      "Artem","Dmitry","Kirill","Yegor",
      "Darja","Natallia","Polina","Yekaterina",
      "Davi","Gustavo","Luiz","Miguel",
      "Ana","Beatriz","Maria","Yasmin",
      "Gary","Jake","Logan","Nathan",
      "Denice","kate","Laura","Susan",
      "Tao","Jilin","Zhiming","Wei",
      "Fang","Xiuying","Lanlan","Liu",
      "Antonio","Fernando","Jose","Roberto",
      "Carmen","Irma","Ivette","Olga",
      "Ben","Felix","Luca","Maximilian",
      "Emma","Lea","Lina","Mia",
      "Arnau","Eric","Hugo","Marc",
      "Alba","Carla","Claudia","Irene",
      "Alemu","Bekana","Kassa","Nesibu",
      "Eticha","Eyerus","Melka","Tarike",
      "Arthur","Ethan","Jeremy","Philipe",
      "Jade","Lilou","Louise","Manon",
      "Charlie","George","Harry","James",
      "Lily","Chloe","Evie","Grace",
      "Dimitrios","Evangelos","Nikolaos","Vasileios",
      "Angeliki","Basiliki","Eleni","Konstantina",
      "Bence","Daniel","Levente","Milan",
      "Hanna","Lili","Petra","Reka",
      "Ali","Bardia","Hami","Omid",
      "Anahita","Laleh","Lida","Shabnam",
      "Andrea","Davide","Lorenzo","Riccardo",
      "Aurora","Chiara","Giulia","Martina",
      "Hibari","Miura","Sawada","Yamamoto",
      "Hina","Misaki","Riko","Yuna",
      "Jihun","Minjae","Minho","Ujin",
      "Jieun","Jiu","Minseo","Subin",
      "Jayden","Levi","Milan","Tim",
      "Eva","Lisa","Lotte","Noa","Emil",
      "Magnus","Matias","Oliver",
      "Ida","Ingri","Maia","Nora",
      "Hemi","Joel","Liam","Rua",
      "Keira","Marama","Molly","Whina",
      "Adam","Filip","Kacper","Wiktor",
      "Lena","Wiktoria","Zofia","Zuzanna",
      "Alin","Bogdan",
      "Cornel","Doru","Alina",
      "Crina","Miruna","Stela",
      "Anton","Grigorij","Leon","Rotislav",
      "Amelija","Ivanna","Katerina","Svetlana",
      "Dalibor","Jaromir","Juraj","Stanislav",
      "Alica","Jaroslava","Linda","Marketa",
      "Elias","Leo","Oscar","Theo",
      "Alva","Elsa","Marika","Wilma",
      "Kachayuth","Nattapong","Niphat","Piyawat",
      "Nuchjira","Suwadi","Tanya","Thippawan",
      "Arda","Can","Emre","Umut",
      "Canan","Derya","Dilan","Eda",
      "Danylo","Kyrylo","Mykyta","Vladyslav",
      "Anastasia","Dariya","Kateryna","Olena",
      "Andrew","Chris","David","Matthew", "Jennifer", "Jessica", "Rachel", "Katy"
    };

    return listallname[_index];
  }

  // 좋은 이름 길 변환 처리
  static public string Get_Namelong(string _name,int _index) {
    // Names longer than _index keep their first _index − 1 characters and get ".." added, so
    // ("Alexander", 6) becomes "Alexa..", which is seven characters. _index must be at least 1
    // when truncation happens, or Substring throws.
    int len = _name.Length;
    string name = _name;

    if( len > _index ) {
      name = name.Substring(0,_index - 1);
      name += "..";
    }

    return name;
  }

  // 국가명 가져오기...
  static public string Get_NationName(int _index) {
    // Must stay in the same order as the lists in Get_NationIndex and Get_FlagName, because all
    // three are addressed by the same nation index.
    string[] list = new string[] {
      "AUS","AUT","BLR","BRA","CAN","CHN",
      "CUB","DEU","ESP","ETH","FRA","GBR",
      "GRE","HUN","IRI","ITA","JPN","KOR",
      "NED","NOR","NZL","POL","ROU", "RUS",
      "SVK","SWE","THA","TUR","UKR","USA"
    };

    return list[_index];
  }

  // 국가명으로 인덱스 구하기...
  static public int Get_NationIndex(string _country) {

    string[] list = new string[] {
      "AUS","AUT","BLR","BRA","CAN","CHN",
      "CUB","DEU","ESP","ETH","FRA","GBR",
      "GRE","HUN","IRI","ITA","JPN","KOR",
      "NED","NOR","NZL","POL","ROU", "RUS",
      "SVK","SWE","THA","TUR","UKR","USA"
    };

    // Linear, case-sensitive search. An unknown code logs an error and returns -1, and a null code
    // throws.
    for(int i = 0;i < list.Length;i++) {
      if(_country.Equals(list[i])) {
        return i;
      }
    }
    Debug.LogError("search is not found !, "+_country);
    return -1;
  }

  static public bool Check_Name(string text)
  {
    // Removes every character that is not an ASCII letter, digit or space. The name passes only if
    // nothing was removed, so "Kim 7" passes, "Kim_7" fails, and an empty string passes.
    string ResultString = System.Text.RegularExpressions.Regex.Replace(text, "[^a-zA-Z0-9 ]", string.Empty);

    if (text.Length == ResultString.Length) // 특수문자 없으면
      return true;
    else // 특수문자 있으면
      return false;
  }
  
  // 플래그 이름 얻기..
  static public string Get_FlagName(byte _index) {
    // The first 30 entries match the nation list in lower case. Indices 30 to 32 are extra entries
    // past the nations.
    string[] flagname = new string[] {
      "aus","aut","blr","bra","can","chn",
      "cub","deu","esp","eth","fra","gbr",
      "gre","hun","iri","ita","jpn","kor",
      "ned","nor","nzl","pol","rou", "rus",
      "svk","swe","tha","tur","ukr","usa",
      "1st","2nd","3rd"
    };
    
    return "ui_intro_flag_" + flagname[_index];
  }

  // 게임 씬 이름 얻기..
  static public string Get_GameSceneName(int _index) {
    // Game indices 4 and 5 load the same scene, so any difference between those two games is not
    // made by the scene.
    string[] gScene = new string[9] {
      "Athletics_100","Athletics_110","Athletics_triple","Polejump",
      "Swimming","Swimming",
      "Kayak","DoubleTrap", "Archery"
    };
    
    return gScene[_index];
  }

  static public string Get_GameViewName(int _index) {
    // Display names in the same game-index order as Get_GameSceneName.
    string[] gView = new string[9] {
      "100m","110m Hurdles","Triple Jump","Pole Vault",
      "100m Freestyle","100m Butterfly",
      "Kayak (K1)","Double Trap","Archery"
    };
    
    return gView[_index];
  }

  static public string Get_LogGameName(int _index){
    // Wraps the network game name in the prefix "Log_" and a trailing underscore.
    return "Log_" + Util_Network.Get_GameName(_index)+"_";
  }

  // 랭킹을 정렬할때
  // false = 처음 int값이 큰 순서대로 정렬
  // true = 처음 int값이 작은 순서대로 정렬
  static public bool Get_GameRocordType(int _gameIndex) {
    // Games 2, 3, 7 and 8 return false, so higher records win. Every other index returns true, so
    // lower records win. SortRanks, Check_NewGameRocord and Select_LogData all branch on this
    // value.
    bool res = true;
    switch(_gameIndex) {
    case 2:
    case 3:
    case 7:
    case 8:
      res = false;  
      break;
    }
    return res;
  }

  // 게임별 마스코트 얻어오기
  static public CM_GAMEMASCOT Get_GameMascotType(int _gameIndex) {
    // Athletics is the default, so games 0 to 3 and any index not listed below get it.
    CM_GAMEMASCOT state = CM_GAMEMASCOT.ATHLETICS;
    switch(_gameIndex) {
    // 수영마스코트...
    case 4:
    case 5:
      state = CM_GAMEMASCOT.SWIM;
      break;
    // 카누마스코트...
    case 6:
      state = CM_GAMEMASCOT.CANOE;
      break;
    // 트랩사격 마스코트...
    case 7:
      state = CM_GAMEMASCOT.TRAP;
      break;
    // 양궁 마스코트
    case 8:
      state = CM_GAMEMASCOT.ARCHERY;
      break;
    }

    return state;
  }

  // 스테미나 얻기
  static public int Get_Stamina(int _index) {
    // Usable stamina is the free amount plus the paid amount.
    return GameSaveLoad.instance.Get_Data().stamina[_index] + GameSaveLoad.instance.Get_Data().staminaPay[_index];
  }

  // 스테미나 최대치 얻기
  static public int Get_StaminaMax(int _index) {
    // Staminamax
    int res = 0;

    // The cap is the stored base maximum, plus the Stamina_max of the wear item equipped in this
    // slot when there is one.
    CommonVariables.ShopItemRow_Wear wear = ShopItemMgmt.Instance.GetEquipWearItem_Stat(_index);
    if(wear != null) {
      // The stamina cap includes the worn item bonus of the slot _index.
      res = GameSaveLoad.instance.Get_Data().staminaMax[_index] + wear.Stamina_max;
    }
    else {
      res = GameSaveLoad.instance.Get_Data().staminaMax[_index];
    }
    return res;
  }

  // 스텟 얻기
  static public int Get_MyAbility(int _index, BASE_STATE _state, BASE_VALUE _value) {
    // The wear bonus comes from the item equipped in the current BaseGame.slotIndex.
    CommonVariables.ShopItemRow_Wear equipWearItem = ShopItemMgmt.Instance.GetEquipWearItem_Stat(BaseGame.slotIndex);

    return Get_MyAbility(_index, _state, _value, equipWearItem);
  }


  // 스텟특정 슬롯 얻기
  static public int Get_MyAbility(int _index, BASE_STATE _state, BASE_VALUE _value, CommonVariables.ShopItemRow_Wear _Wear) {
    int res = 0;

    // Only the NUM value gets the matching stat bonus from the wear item; NUMMAX, TRY and MAX are
    // returned unchanged. For example, STR 20 with a wear Str of 3 returns 23.
    if (_value == BASE_VALUE.NUM)
    {
      int gStat = 0;
      if (_Wear != null) {
        switch (_state) {
        case BASE_STATE.STR:
          gStat = _Wear.Str;
          break;
        case BASE_STATE.BAL:
          gStat = _Wear.Bal;
          break;
        case BASE_STATE.AGI:
          gStat = _Wear.Agi;
          break;
        case BASE_STATE.ACC:
          gStat = _Wear.Acc;
          break;
        case BASE_STATE.FLX:
          gStat = _Wear.Flx;
          break;
        case BASE_STATE.MND:
          gStat = _Wear.Mnd;
          break;
        }

        res = BaseGame.humanObj[_index]._playerAttrs._playerStats[(int)_state, (int)_value] + gStat;
      }
      else {
        res = BaseGame.humanObj[_index]._playerAttrs._playerStats[(int)_state, (int)_value];
      }			
    }
    else {
      res =  BaseGame.humanObj[_index]._playerAttrs._playerStats[(int)_state, (int)_value];
    }

    return res;
  }

  // 스텟 설정하기
  static public void Set_MyAbilityPlus(int _index, BASE_STATE _state, BASE_VALUE _value, int _plus) {
    // Changes the stat on the live character object and then writes the whole character to the
    // file of the current slot name, so the change is saved at once.
    BaseChar _bc = BaseGame.humanObj[_index]._playerAttrs;
    _bc._playerStats[(int)_state, (int)_value] += _plus;
    Save_playerData(Get_SlotName(BaseGame.slotIndex), _bc);
  }

  // 점수 얻기
  static public int Get_MyRecord(int _chrindex, int _gameindex) {
    // Reads the in-memory best only. Set_MyRecord changes memory only, and Save_MyChrData is the
    // call that persists it.
    return BaseGame.humanObj[_chrindex]._playerAttrs._my_record[_gameindex];
  }

  // 점수 설정
  static public void Set_MyRecord(int _chrindex, int _gameindex, int _record) {
    BaseGame.humanObj[_chrindex]._playerAttrs._my_record[_gameindex] = _record;
  }

  // 슬롯데이행
  static public BaseChar Get_MyChrData(int _index) {
    BaseChar res = BaseGame.humanObj[_index]._playerAttrs;
    return res;
  }

  // 슬롯데이터 저장
  static public void Save_MyChrData(int _index) {
    BaseChar baseChar = Get_MyChrData(_index);
    Save_playerData(Get_SlotName(BaseGame.slotIndex),baseChar);
  }

  // 플레이어 데이터 배열 인덱스 얻기
  static public int Get_ArraySlotIndex(int _slot, int _game) {
    // Flat index with nine games per slot; for example, slot 2, game 4 gives 22.
    return _slot * 9 + _game;
  }

  // 비어있는 슬롯 찾기..
  static public int Get_EmptySlotIndex() {
    // Returns the first of the three slots in the EMPTY state, or -1 when none is.
    for(int i = 0;i < 3;i++) {
      if(GameSaveLoad.instance.Get_Data().chrslot[i] == (int)CHRSLOT_TYPE.EMPTY) {
        return i;
      }
    }
    return -1;
  }

  // 슬롯 상태 세팅하기
  static public void Set_ChrSlotState(int _slotIndex, CHRSLOT_TYPE _state) {
    GameSaveLoad.instance.Get_Data().chrslot[_slotIndex] = (byte)_state;
    // Emptying a slot also clears its stored name, so Get_SlotIndex can no longer find it by that
    // name.
    if(_state == CHRSLOT_TYPE.EMPTY) {
      GameSaveLoad.instance.Get_Data().slotname[_slotIndex] = string.Empty;
    }
  }

  // 슬롯이름(snq) 얻어오기..
  static public string Get_SlotName(int _slotIndex) {
    return GameSaveLoad.instance.Get_Data().slotname[_slotIndex];
  }
  
  // 슬롯이름으로 인덱스 얻어오기..
  static public int Get_SlotIndex(string _slotname) {
    int _index = -1;
    
    // Exact string match over the three slots; returns -1 when no name matches.
    for(int i = 0;i < 3;i++) {
      if(GameSaveLoad.instance.Get_Data().slotname[i] == _slotname) {
        _index = i;
        break;
      }
    }

    return _index;
  }
  
  // 비어있는 슬롯인지 체크하기...
  static public bool Check_SlotEmpty(int _slotIndex) {
    // An index outside 0 to 2 returns false, meaning not empty. Any in-range state other than USE
    // counts as empty.
    if(_slotIndex > 2 || _slotIndex < 0)return false;
    
    if(GameSaveLoad.instance.Get_Data().chrslot[_slotIndex] != (int)CHRSLOT_TYPE.USE) {
      return true;
    }
    return false;
  }

  // 구매한 슬롯임을 체크하기...
  static public bool Check_ChrSlotBuy(int _slotIndex) {
    // Any nonzero state counts as bought, which includes the EMPTY and USE states whenever those
    // values are nonzero.
    if(GameSaveLoad.instance.Get_Data().chrslot[_slotIndex] != 0) {
      return true;
    }
    return false;
  }

  // 가까운 슬롯을 활성화 하기..
  static public void Select_NearSlot(int _slotIndex,bool back) {
    // Does nothing unless the "Menu_Control" object exists.
    GameObject obj = GameObject.Find("Menu_Control");
    
    if(obj != null) {
      // Steps backward or forward with wraparound for up to three steps and selects the first
      // occupied slot. Starting from 2 going forward, it checks 0, 1 and then 2. If every slot is
      // empty, BaseGame.slotIndex stays unchanged.
      int t = back == true ? -1 : +1;

      for(int i = 0;i < 3;i++) {
        _slotIndex += t;

        if(_slotIndex > 2) {
          _slotIndex = 0;
        }

        if(_slotIndex < 0) {
          _slotIndex = 2;
        }

        if(Check_SlotEmpty(_slotIndex) == false) {
          BaseGame.slotIndex = _slotIndex;
          menu_main _sc = obj.GetComponent<menu_main>();
          _sc.Change_Slot();
          break;
        }
      }
    }
  }

  static public bool Check_GameOpen(GAMESLOT_TYPE _type) {
    // True only if all nine games are open at level _type or higher. A single lower entry makes it
    // false.
    bool res = true;
    byte[] opengame = GameSaveLoad.instance.Get_Data().gameslot;
    
    for(int i = 0;i < 9;i++) {
      if(opengame[i] < (byte)_type) {
        res = false;
        break;
      }
    }
    return res;
  }

  // 개별경기 가격 가져오기
  static public int Get_GameOpenPrice() {
    // The price is 300 plus 100 for each opened game, clamped to 600–1000. Zero open games gives
    // 300, raised to 600. Five gives 800. Nine gives 1200, lowered to 1000.
    int basePrice = 300;
    int openCount = 0;
    int perPrice = 100;
    byte[] opengame = GameSaveLoad.instance.Get_Data().gameslot;

    for (int i = 0; i < 9; i++) {
      if (opengame[i] != 0) {
        openCount++;
      }
    }

    basePrice += (openCount * perPrice);

    if (basePrice < 600) {
      basePrice = 600;
    } else if (basePrice > 1000) {
      basePrice = 1000;
    }

    return basePrice;
  }

  // 개별경기 임시/전체구매
  static public void Set_GameOpen(int _index, GAMESLOT_TYPE _type) {
    // Overwrites the level outright, so it can also lower a game's open level, and saves at once.
    GameSaveLoad.instance.Get_Data().gameslot[_index] = (byte)_type;
    GameSaveLoad.instance.Save();
  }

  static public void Del_playerData(string _slotname) {
    // A name not found in the slot list skips all save-data cleanup, but the folder with that name
    // is still deleted below.
    int idx = Get_SlotIndex(_slotname);
    if(idx != -1) {

      //reset stamina
      GameSaveLoad.instance.Init_Stamina(idx);

      // 슬롯 데이터 빈모드로 세팅
      Set_ChrSlotState(idx,CHRSLOT_TYPE.EMPTY);
      if(BaseGame.humanObj[idx] != null) {
        GameObject.Destroy(BaseGame.humanObj[idx]._body.gameObject);
        BaseGame.humanObj[idx] = null;
      }

      // The created-slot count is decremented and never goes below 0. Create_PlayerData raises it
      // and caps it at 3.
      GameSaveLoad.instance.Get_Data().slotCreateCount = Mathf.Max(GameSaveLoad.instance.Get_Data().slotCreateCount - 1, 0);
      GameSaveLoad.instance.Get_Data().slotname[idx] = string.Empty;
      GameSaveLoad.instance.Save();

      // 베스트 기록 저장...
      NewSaveLoad.instance.Init_bestRank(idx);
      // The best-rank data lives in a separate save object, so it needs its own Save call.
      NewSaveLoad.instance.Save();
    }
    
    string path = writeablePath + "/" + _slotname;
    
    if(System.IO.Directory.Exists(path)) {
      // Deletes recursively, removing player.dat together with anything else in the slot folder.
      System.IO.Directory.Delete(path,true);
    }
  }

  // 플레이어 데이터 저장..
  static public void Save_playerData(string _slotname, BaseChar _playerAttrs) {
    // Creates the slot folder on first save. The character then writes itself to player.dat inside
    // that folder.
    string path = writeablePath + "/" + _slotname;
    
    if(System.IO.Directory.Exists(path) == false) {
      System.IO.Directory.CreateDirectory(path);
    }
    // 실지 파일 기록..
    _playerAttrs.chr_writefile(path + "/player.dat");
  }

  // 새로 캐릭터 생성했을때 데이터 설정...
  static public void Create_PlayerData(string _slotname, int _slotindex, BaseChar _playerAttrs) {
    // Writes the character file before marking the slot as used and storing its name. The shared
    // data is saved once at the end.
    UserData userData = GameSaveLoad.instance.Get_Data();
    userData.slotCreateCount = Mathf.Min(userData.slotCreateCount + 1, 3);

    Save_playerData(_slotname, _playerAttrs);

    // 슬롯을 사용하는 슬롯으로 표시..
    Set_ChrSlotState(_slotindex,CHRSLOT_TYPE.USE);

    // 슬롯의 이름을 세이브..    
    GameSaveLoad.instance.Get_Data().slotname[_slotindex] = _slotname;
    // 게임 저장 상태로 세팅~
    GameSaveLoad.instance.Save();
  }

  ///////////////////////////////////////////////////////////////////////////////
  // 캐릭터 아이템으로 캐릭터 만들기
  static public bool Slot_NewCharacter(int slotIndex, CommonVariables.ShopItemRow_Character characterItem) {
    // 비어있는 슬롯 유효성 체크
    if (GameSaveLoad.instance.Get_Data().chrslot[slotIndex] != (int)CHRSLOT_TYPE.EMPTY) {
      // Refuses any slot that is not EMPTY, so an existing character is never overwritten.
      Debug.LogError("Util - Slot_NewCharacter() - Empty Slot ERROR");
      return false;
    }

    if (characterItem == null) {
      Debug.LogError("Util - Slot_NewCharacter() - characterItem ERROR - NULL");
      return false;
    }

    // 캐릭터 설정
    BaseChar _chr = new BaseChar();

    // The nation index is the choice index divided by 8, and the name comes from the same index in
    // Get_NPCName. For example, choice 17 gives nation 2 and the name "Dmitry".
    _chr._nationality = (byte)(characterItem.ChrChoiceIndex / 8);
    _chr._playerName = Get_NPCName(characterItem.ChrChoiceIndex);
    _chr._mainstet = 8;

    if (characterItem.Gender.Equals("MAN")) {
      _chr._gender = BaseChar.EN_GENDER.DEF_MALE;
    }
    else {
      _chr._gender = BaseChar.EN_GENDER.DEF_FEMALE;
    }

    // 스텟 설정
    _chr._playerStats[(int)BASE_STATE.STR, (int)BASE_VALUE.NUM] = characterItem.Str;
    _chr._playerStats[(int)BASE_STATE.STR, (int)BASE_VALUE.NUMMAX] = characterItem.Str_max;
    _chr._playerStats[(int)BASE_STATE.STR, (int)BASE_VALUE.TRY] = 0;
    // Current and current-max values come straight from the shop row, TRY starts at 0, and MAX
    // comes from Check_MaxStetLv. For example, Str 20 gives step 22, 0.0022·484 = 1.06, which
    // truncates to 1, so MAX is 12.
    _chr._playerStats[(int)BASE_STATE.STR, (int)BASE_VALUE.MAX] = Check_MaxStetLv(1, characterItem.Str);

    _chr._playerStats[(int)BASE_STATE.BAL, (int)BASE_VALUE.NUM] = characterItem.Bal;
    _chr._playerStats[(int)BASE_STATE.BAL, (int)BASE_VALUE.NUMMAX] = characterItem.Bal_max;
    _chr._playerStats[(int)BASE_STATE.BAL, (int)BASE_VALUE.TRY] = 0;
    _chr._playerStats[(int)BASE_STATE.BAL, (int)BASE_VALUE.MAX] = Check_MaxStetLv(2, characterItem.Bal);

    _chr._playerStats[(int)BASE_STATE.AGI, (int)BASE_VALUE.NUM] = characterItem.Agi;
    _chr._playerStats[(int)BASE_STATE.AGI, (int)BASE_VALUE.NUMMAX] = characterItem.Agi_max;
    _chr._playerStats[(int)BASE_STATE.AGI, (int)BASE_VALUE.TRY] = 0;
    _chr._playerStats[(int)BASE_STATE.AGI, (int)BASE_VALUE.MAX] = Check_MaxStetLv(3, characterItem.Agi);

    _chr._playerStats[(int)BASE_STATE.ACC, (int)BASE_VALUE.NUM] = characterItem.Acc;
    _chr._playerStats[(int)BASE_STATE.ACC, (int)BASE_VALUE.NUMMAX] = characterItem.Acc_max;
    _chr._playerStats[(int)BASE_STATE.ACC, (int)BASE_VALUE.TRY] = 0;
    _chr._playerStats[(int)BASE_STATE.ACC, (int)BASE_VALUE.MAX] = Check_MaxStetLv(4, characterItem.Acc);

    _chr._playerStats[(int)BASE_STATE.FLX, (int)BASE_VALUE.NUM] = characterItem.Flx;
    _chr._playerStats[(int)BASE_STATE.FLX, (int)BASE_VALUE.NUMMAX] = characterItem.Flx_max;
    _chr._playerStats[(int)BASE_STATE.FLX, (int)BASE_VALUE.TRY] = 0;
    _chr._playerStats[(int)BASE_STATE.FLX, (int)BASE_VALUE.MAX] = Check_MaxStetLv(5, characterItem.Flx);

    _chr._playerStats[(int)BASE_STATE.MND, (int)BASE_VALUE.NUM] = characterItem.Mnd;
    _chr._playerStats[(int)BASE_STATE.MND, (int)BASE_VALUE.NUMMAX] = characterItem.Mnd_max;
    _chr._playerStats[(int)BASE_STATE.MND, (int)BASE_VALUE.TRY] = 0;
    _chr._playerStats[(int)BASE_STATE.MND, (int)BASE_VALUE.MAX] = Check_MaxStetLv(6, characterItem.Mnd);

    // chr_writefile
    // 직업으로 캐릭터의 슬롯을 만들고, 버킷에을 담습니다. 캐릭터명이랑 버킷에 저장, snq 를 slotIndex 에 저장합니다.
    TimeStampConvert toTimeStamp = new TimeStampConvert();
    // The new slot's folder and stored name is a timestamp of the current time converted to a
    // string.
    string newSlotName = toTimeStamp.ConvertJavaTimeStamp(System.DateTime.Now).ToString();

    // Stamina is set up with the item's own maximum, and the look items go into the member
    // inventory, before the character file and slot state are written.
    GameSaveLoad.instance.Init_Stamina(slotIndex, characterItem.Stamina_max);
    ShopItemMgmt.Instance.PushMemberItem_AddCharacter(slotIndex, characterItem.Hair_id, characterItem.Face_id, characterItem.Make_up_id, _chr);

    Create_PlayerData(newSlotName, slotIndex, _chr);

    // 4종 이루기 업적 체크
    BaseTrophy.instance().CheckingAchievement_Characters();

    return true;
  }



  // 기록보상 체크
  static public int Check_RewardValue() {
    // ridx stays -1 unless one of the reward entries belongs to the local player. The payout
    // defaults to 20 for any mode other than 0 or 1.
    int ridx = -1;
    int rvalue = 20;
    int i, j = 0, k = 0;
    
    // 리스트에서 맞는 인덱스 찾기..
    for(i = 0;i < BaseGame.isSetReward.Length;i++) {

      // Consumes the first matching entry. Entry 0 also clears entry 1, so after a world record
      // the next call skips the olympic entry and goes on to the personal entry.
      if(BaseGame.isSetReward[i] == BaseGame.myLineNumber) {
        ridx = i;

        if(ridx == 0) {
          BaseGame.isSetReward[i] = -1;
          BaseGame.isSetReward[i+1] = -1;
        }
        else {
          BaseGame.isSetReward[i] = -1;
        }

        break;
      }
    }
    
    switch(ridx) {
    case 0:
      // World, olympic and personal record payouts, in that order.
      rvalue = 200;
      break;
    case 1:
      rvalue = 100;
      break;
    case 2:
      rvalue = 30;
      break;

    default:
      int[,] paylist = new int[,] {
        { 10, 7, 5 }, { 15, 10, 7 }, { 20, 15, 10 }, {50, 30, 20 }  
      };

      // 슬롯경기 체크...
      k = GameSaveLoad.instance.Get_Data().gameslot[BaseGame.gameIndex];
			
      // j becomes the local player's finishing place, counted from 0.
      for(i = 0;i < BaseGame.playerMaxCout;i++) {
        if(BaseGame.ranking[i] == BaseGame.myLineNumber) {
          j = i; break;
        }
      }
      
      // Only the top three places are paid. For example, mode 1 with open level 2 and second place
      // pays paylist[2,1] = 15. Fourth place or lower pays 0.
      if(j < 3) {
        if(BaseGame.gameMode == 0) {
          rvalue = paylist[0,j];
        } else if(BaseGame.gameMode == 1) {
          rvalue = paylist[k,j];
        }
      } else {
        rvalue = 0;
      }

      break;
    }

    // Stores the payout in BaseGame.rewardStar and refreshes the top-point UI.
    BaseGame.rewardStar = rvalue;
    ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab", "toppoint_setData");

    return ridx;
  }

  // 착용 아이템 성별 체크 팝업
  static public bool Item_GenderMissPopup(int slotIndex, ShopItem shopItem) {
    // Only wear items are checked; every other item type returns false without a popup.
    if (shopItem.NWItemType != ENWItemType.WearItem) {
      return false;
    }

    BaseChar chr = BaseGame.humanObj[slotIndex]._playerAttrs;
    if (chr == null) {
      Debug.LogError("Util - Item_GenderMissPopup() - slotIndex - ERROR - [ slot Index : " + slotIndex);
      return false;
    }

    CommonVariables.ShopItemRow_Wear wear = (CommonVariables.ShopItemRow_Wear)shopItem.ShopItemDB;
    // Returns true after opening a notice when the item's gender differs from the character's.
    // Items marked with any other gender value pass.
    switch (wear.Gender) {
    case "MAN":
      if (chr._gender != BaseChar.EN_GENDER.DEF_MALE) {
        PopupMgmt.Instance.OpenNoticePopup("4036");
        return true;
      }
      break;
    case "WOMAN":
      if (chr._gender != BaseChar.EN_GENDER.DEF_FEMALE) {
        PopupMgmt.Instance.OpenNoticePopup("4037");
        return true;
      }
      break;
    }

    return false;
  }

  // 결제 팝업 열기
  static public bool Item_PaymentPopup(int keyID, string popupText, MonoBehaviour monoBehaviour, string okDelegate, string noDelegate) {
    ShopItem shopItem = ShopItemMgmt.Instance.GetShopItem(keyID);
    if (shopItem == null) {
      return false;
    }

    // Fills PopupMgmt's static fields and the ok/no delegate names before the popup starts.
    PopupMgmt._slectpopup = POPUP_ID.P_ID_PP_501;
    PopupMgmt.setListData(PopupMgmt._slectpopup);
    PopupMgmt._text = popupText;
    PopupMgmt.AddButtonInputDelegate("ok", monoBehaviour, okDelegate);
    PopupMgmt.AddButtonInputDelegate("no", monoBehaviour, noDelegate);

    // Only these four currencies open the popup; any other currency returns false. USD uses the
    // format "0.##", so 4.99 shows as "4.99" and 5.0 as "5". The other currencies show the price
    // as a whole number.
    switch (shopItem.CurrencyType) {
    case ECurrencyType.WWW:
      PopupMgmt.popup_paytype = PAY_TYPE.STAR;
      PopupMgmt.popup_paystr = string.Format("{0}", (int)shopItem.PriceOrg);
      break;
    case ECurrencyType.USD:
      PopupMgmt.popup_paytype = PAY_TYPE.ITEM;
      PopupMgmt.popup_paystr = string.Format("{0:0.##}", shopItem.PriceOrg);
      break;
    case ECurrencyType.CHY:
      PopupMgmt.popup_paytype = PAY_TYPE.MONEY_CHY;
      PopupMgmt.popup_paystr = string.Format("{0}", (int)shopItem.PriceOrg);
      break;
    case ECurrencyType.KRW:
      PopupMgmt.popup_paytype = PAY_TYPE.MONEY_KRW;
      PopupMgmt.popup_paystr = string.Format("{0}", (int)shopItem.PriceOrg);
      break;
    default:
      return false;
    }

    PopupMgmt.startMoveList(PopupMgmt._slectpopup, false);
    return true;
  }

  // 결제 아이템 적용
  static public bool Item_PaymentApply(int keyID) {
    ShopItem shopItem = ShopItemMgmt.Instance.GetShopItem(keyID);
    if (shopItem == null) {
      Debug.LogError("Util - Item_PaymentApply() - ERROR - [ keyID : " + keyID);
      return false;
    }

    // Applies a bought item by type. It returns false for a missing item, an unhandled type, or a
    // character item that cannot be placed.
    switch (shopItem.NWItemType) {
    case ENWItemType.VCashItem:
      CommonVariables.ShopItemRow_VCash vcashItem = (CommonVariables.ShopItemRow_VCash)shopItem.ShopItemDB;
      // Star packs add to the star balance, capped by Use_Star, and refresh the top menu and the
      // top-point UI.
      Use_Star(vcashItem.VCash_recharge, false);
      ObjectTools.Use_GameObj_Method("menu_cmd", "Set_TopMenu");
      ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab", "toppoint_setData");
      break;
    case ENWItemType.StaminaItem:
      CommonVariables.ShopItemRow_Stamina staminaItem = (CommonVariables.ShopItemRow_Stamina)shopItem.ShopItemDB;
      // Stamina packs go into the paid stamina of the current slot, which has no cap.
      Use_StaminaPay(BaseGame.slotIndex, staminaItem.Add_stamina_cnt, false);
      ObjectTools.Use_GameObj_Method("menu_cmd", "Set_TopMenu");
      ObjectTools.Use_GameObj_Method("UI_Toppoint_Prefab", "toppoint_setData");
      break;
    case ENWItemType.CharacterItem:
      // A character item goes into the first EMPTY slot and fails when all three are in use. On
      // success the slot index is stored in ShopItemMgmt for the caller.
      int emptySlot = Get_EmptySlotIndex();
      if (emptySlot < 0) {
        Debug.LogError("Util - Item_PaymentApply() - CharacterItem - Empty Slot ERROR");
        return false;
      }

      CommonVariables.ShopItemRow_Character characterItem = (CommonVariables.ShopItemRow_Character)ShopItemMgmt.Instance.GetShopItem(keyID).ShopItemDB;
      if (Slot_NewCharacter(emptySlot, characterItem) == false) {
        return false;
      }
      ShopItemMgmt.Instance.NewCharacterSlotIndex = emptySlot;
      break;
    case ENWItemType.StatItem:
      CommonVariables.ShopItemRow_Stat statItem = (CommonVariables.ShopItemRow_Stat)shopItem.ShopItemDB;
      BASE_STATE statType = BASE_STATE.STATE_MAX;
      BASE_VALUE valueType = BASE_VALUE.VALUE_MAX;
      int statCount = statItem.Add_stat_cnt;

      // "MAX" raises NUMMAX and "CUR" raises NUM. Any other target leaves valueType at VALUE_MAX,
      // which skips the change and logs a message.
      switch (statItem.Add_target_type) {
      case "MAX":
        valueType = BASE_VALUE.NUMMAX;
        break;
      case "CUR":
        valueType = BASE_VALUE.NUM;
        break;
      }

      statType = (BASE_STATE)Util_Network.Get_MainStatIndex(statItem.Add_stat_type);
      if (statType != BASE_STATE.STATE_MAX && valueType != BASE_VALUE.VALUE_MAX) {
        // The stat passed on is one past the index returned by Util_Network.Get_MainStatIndex.
        Set_MyAbilityPlus(BaseGame.slotIndex, statType + 1, valueType, statCount);
      }
      else {
        Debug.Log(" StatItem  is DATA ERROR ");
      }
      ObjectTools.Use_GameObj_Method("Menu_Control", "Set_SlotData", BaseGame.slotIndex);
      break;
    case ENWItemType.GameOpenItem:
      CommonVariables.ShopItemRow_GameOpen gameOpenItem = (CommonVariables.ShopItemRow_GameOpen)shopItem.ShopItemDB;
      byte[] gameslot = GameSaveLoad.instance.Get_Data().gameslot;
      byte openType = 0;

      // Each pack raises every game to at least its level (1, 2 or 3) and never lowers a game that
      // is already higher.
      if (gameOpenItem.Game_open_type == "TRAINING_PACK" || gameOpenItem.Game_open_type == "NATIONAL_PACK" || gameOpenItem.Game_open_type == "OLYMPIC_PACK") {
        switch (gameOpenItem.Game_open_type) {
        case "TRAINING_PACK":
          openType = 1;
          break;
        case "NATIONAL_PACK":
          openType = 2;
          BaseTrophy.instance().UpdateAchievement_Unlock_NationalPack();
          break;
        case "OLYMPIC_PACK":
          openType = 3;
          BaseTrophy.instance().UpdateAchievement_Unlock_OlympicPack();
          break;
        }

        for (int i = 0; i < 9; i++) {
          if (gameslot[i] < openType) {
            gameslot[i] = openType;
          }
        }
        GameSaveLoad.instance.Get_Data().gameslot = gameslot;
      }
      else if (gameOpenItem.Game_open_type == "SLOT") {
        // Buying the third slot moves slot 2 to the EMPTY state and clears its name, so
        // Get_EmptySlotIndex can hand it out.
        Set_ChrSlotState(2, CHRSLOT_TYPE.EMPTY);
        ObjectTools.Use_GameObj_Method("Menu_Control", "Change_Slot");
      }
      GameSaveLoad.instance.Save();
      break;
    case ENWItemType.WearItem:
      // Wear items go into the inventory and are also equipped on the current slot right away.
      ShopItemMgmt.Instance.PushMemberItem(keyID);
      ShopItemMgmt.Instance.SetSlotWearMemberItem(BaseGame.slotIndex, shopItem);
      break;
    case ENWItemType.ConsumeItem:
      ShopItemMgmt.Instance.PushMemberItem(keyID);
      break;
    default:
      Debug.LogError("Util - Item_PaymentApply() - ItemType - ERROR - [ keyID : " + keyID + " / ItemType : " + shopItem.NWItemType);
      return false;
    }

    return true;
  }

  // 스타 최대치
  static public int Get_MaxStar() {
    // Upper limit that Use_Star clamps the star balance to.
    return 200000000;
  }

  // 스타 사용/추가
  static public bool Use_Star(int _star, bool _isMinus) {
    bool res = false;

    if (_isMinus) {
      // Spending is all or nothing: it fails without change when the balance is below the amount.
      if (GameSaveLoad.instance.Get_Data().star >= _star) {
        GameSaveLoad.instance.Get_Data().star -= _star;
        res = true;
      }
    }
    else {
      // Adding never fails; any amount past the cap is dropped.
      GameSaveLoad.instance.Get_Data().star += _star;
      if (GameSaveLoad.instance.Get_Data().star > Get_MaxStar()) {
        GameSaveLoad.instance.Get_Data().star = Get_MaxStar();
      }
      res = true;
    }

    if (res) {
      BaseTrophy.instance().CheckingAchievement_Star();
      GameSaveLoad.instance.Save();
    }
    return res;
  }

  // 스테미나 사용/추가
  static public bool Use_Stamina(int index, int _stamina, bool _isMinus) {
    int slot = index;
    bool res = false;

    if (_isMinus) {
      // Paid stamina is tried first, and free stamina is used only when the paid call fails, which
      // happens when the paid amount is not above 0.
      if (Use_StaminaPay(slot, _stamina, true)) {
        res = true;
      }
      else if (GameSaveLoad.instance.Get_Data().stamina[slot] >= _stamina) {
        GameSaveLoad.instance.Get_Data().stamina[slot] -= _stamina;
        // When free stamina reaches 0, the regeneration clock restarts from now.
        if (GameSaveLoad.instance.Get_Data().stamina[slot] == 0) {
          GameSaveLoad.instance.Get_Data().last_stamina_upd_dt[slot] = System.DateTime.Now;
        }
        res = true;
      }
    }
    else {
      // Adding only happens while the total is below the cap. The free part is then cut so the
      // total equals the cap. For example, with cap 30, paid 5, free 20 and 10 added, free becomes
      // 30 and the total 35, so free is set to 25.
      int total = GameSaveLoad.instance.Get_Data().staminaPay[slot] + GameSaveLoad.instance.Get_Data().stamina[slot];
      if (total < Get_StaminaMax(slot)) {
        GameSaveLoad.instance.Get_Data().stamina[slot] += _stamina;
        total = GameSaveLoad.instance.Get_Data().staminaPay[slot] + GameSaveLoad.instance.Get_Data().stamina[slot];
        if (total > Get_StaminaMax(slot)) {
          GameSaveLoad.instance.Get_Data().stamina[slot] = Get_StaminaMax(slot) - GameSaveLoad.instance.Get_Data().staminaPay[slot];
        }
        res = true;
      }
    }

    if (res) {
      GameSaveLoad.instance.Save();
    }
    return res;
  }

  // 유료 스테미나 사용/추가
  static public bool Use_StaminaPay(int index, int _stamina, bool _isMinus) {
    int slot = index;
    bool res = false;

    if (_isMinus) {
      // Spending succeeds whenever the paid balance is above 0.
      if (GameSaveLoad.instance.Get_Data().staminaPay[slot] > 0) {
        GameSaveLoad.instance.Get_Data().staminaPay[slot] -= _stamina;
        res = true;
      }
    }
    else {
      // Adding paid stamina is never capped, so it can push the total past Get_StaminaMax.
      GameSaveLoad.instance.Get_Data().staminaPay[slot] += _stamina;
      res = true;
    }

    if (res) {
      GameSaveLoad.instance.Save();
    }
    return res;
  }

  // 스테미나 충전 시간(초)
  static public int Update_StaminaTime() {
    // Each free stamina point takes 600 seconds to regenerate.
    return 600;
  }

  // 스테미나 시간 충전
  static public void Update_Stamina() {
    bool isChanged = false;

    for (int i = 0; i < 3; i++) {
      if (Check_SlotEmpty(i) == false) {
        float stepTime = Update_StaminaTime();
        // Elapsed seconds since the slot's last regeneration stamp.
        float elapsed = (float)(System.DateTime.Now - GameSaveLoad.instance.Get_Data().last_stamina_upd_dt[i]).TotalSeconds;

        if (elapsed > stepTime) {
          // Whole 600-second periods become stamina points, and the remainder is kept by moving
          // the stamp back by it. For example, 1500 seconds gives 2 points and a stamp set 300
          // seconds before now. The stamp moves even if Use_Stamina adds nothing because the slot
          // is at the cap.
          int count = (int)(elapsed / stepTime);
          float remain = elapsed % stepTime;
          Use_Stamina(i, count, false);
          GameSaveLoad.instance.Get_Data().last_stamina_upd_dt[i] = System.DateTime.Now.AddSeconds(-remain);
          isChanged = true;
        }
      }
    }

    if (isChanged) {
      GameSaveLoad.instance.Save();
    }
  }

  //
  static public string GetIconResFilePath(EItemPanelType uiPanelType) {
    string itemIconResFilePath;
    // Maps a panel type to a resource path. An unknown type logs an error and returns "Error".
    switch (uiPanelType) {
    case EItemPanelType.VCash :
      itemIconResFilePath = "texture/shop_locker/PaneStar";  
      break;
    case EItemPanelType.Stamina :
      itemIconResFilePath = "texture/shop_locker/PaneStamina";
      break;
    case EItemPanelType.Character :
      itemIconResFilePath = "texture/shop_locker/PaneCharacter";
      break;
    case EItemPanelType.Begin_Game_group :
      itemIconResFilePath = "texture/shop_locker/PanelItem/Athletic";
      break;
    case EItemPanelType.Swimming :
      itemIconResFilePath = "texture/shop_locker/PanelItem/Swimming";
      break;
    case EItemPanelType.Shooting :
      itemIconResFilePath = "texture/shop_locker/PanelItem/Shooting";
      break;
    case EItemPanelType.Canoe :
      itemIconResFilePath = "texture/shop_locker/PanelItem/Kayak";
      break;
    case EItemPanelType.Archery :
      itemIconResFilePath = "texture/shop_locker/PanelItem/Archery";
      break;
    case EItemPanelType.Max_Game_group :
      itemIconResFilePath = "texture/shop_locker/PanelItem/Hairstyle";
      break;
    case EItemPanelType.Makeup :
      itemIconResFilePath = "texture/shop_locker/PanelItem/Makeup";
      break;
    case EItemPanelType.Special :
      itemIconResFilePath = "texture/shop_locker/PanelItem/Special";
      break;
    default :
      Debug.LogError("GetIconResFilePath - ERROR - EItemPanelType : " + uiPanelType);
      itemIconResFilePath = "Error";
      break;
    }

    return itemIconResFilePath;
  }



  // 3D 오디오 소스 플레이...
  static public void Set_3dSoundPlay(bool _isplay) {
    // playstate is the mute value. Sound is unmuted only when _isplay is true and the issoundfx
    // setting is on; otherwise every tagged source is muted.
    bool playstate = true;

    if(_isplay) {
      if(GameSaveLoad.instance.Get_Data().issoundfx) {
        playstate = false;
      }
      else {
        playstate = true;
      }
    }

    // 모든곳의 3d사운드 플레이상태 해제...
    GameObject[]  list = GameObject.FindGameObjectsWithTag("tag_sound");
    if(list != null) {
      foreach(GameObject obj in list) {
        obj.audio.mute = playstate;
      }
    }
  }

  // 바이브레이터 유틸
  static public void Play_Vibrate() {
    // Vibrates only when the vibration setting is on.
    if(GameSaveLoad.instance.Get_Data().isvibration) {
      Handheld.Vibrate();
    }
  }

  static public void Set_MenuState(CM_MENU _state) {
    // Keeps the previous menu in menuReIndex before switching.
    BaseMenu.menuReIndex = BaseMenu.menuIndex;
    BaseMenu.menuIndex = _state;
  }

  static public void Reset_HelpAnimation(string path, float delay) {
    // Does nothing when no object matches the path.
    GameObject obj = GameObject.Find(path);
    if(obj != null) {
      HelpAnimator hScript = obj.GetComponent<HelpAnimator>() as HelpAnimator;
      hScript.Reset(delay);
    }
  }

  static public bool IsLandscapeRight() {
    if(Screen.orientation == UnityEngine.ScreenOrientation.LandscapeRight) {
      return true;
    }
    return false;
  }

  // 가속도 넘기기
  static public Vector3 InputAcceleration() {
    // Flips the x and y acceleration to match the screen orientation, leaving z unchanged. Game 6
    // flips in LandscapeRight, and every other game flips in any other orientation.
    Vector3 vec = Input.acceleration;

    if(BaseGame.gameIndex == 6) {
      if(IsLandscapeRight()) {
        vec.x *= -1.0f;
        vec.y *= -1.0f;
      }
    }
    else {
      if(IsLandscapeRight() == false) {
        vec.x *= -1.0f;
        vec.y *= -1.0f;
      }
    }

    return vec;
  }
}
