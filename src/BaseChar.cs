/*
 * Holds one player character's look (gender, ethnicity, hair, face, clothing index lists,
 * accessories) together with stats, records and medals, and turns it into a compact binary record
 * and back. char_write writes the fields in a fixed order and ends with state_write, while
 * chr_read consumes the same order and ends with state_read, so any layout change must be made in
 * both pairs at once. The chr_readfile overloads get the bytes either from a file, read plain or
 * decrypted depending on a save-data flag, or from a base64 string held in
 * Data_NetWork.instance.ChrData, which is tried plain first and then decrypted. BasicWear and
 * RandomWear call Clear and then refill the clothing and accessory lists, and the FindAccessory
 * methods look entries up by accessory type.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class BaseChar
{
    public enum EN_GENDER
    {
        DEF_MALE,
        DEF_FEMALE,

        DEF_GENDER_MAX
    }

    public enum EN_ETHNICITY
    {
        DEF_WHITE_1,
        DEF_WHITE_2,
        DEF_WHITE_3,

        DEF_YELLOW_1,
        DEF_YELLOW_2,
        DEF_YELLOW_3,

        DEF_BLACK_1,
        DEF_BLACK_2,
        DEF_BLACK_3,

        ETHNICITY_MAX
    }

    /// <summary>
    /// The lists are created before init_state runs. The array sizes (7 stat rows of 4 columns, 9
    /// records, 3 medals) must match the fixed loop bounds in init_state, state_write and
    /// state_read.
    /// </summary>
    public BaseChar()
    {
        _maskIndex = new List<short>();
        // A new character starts with one mask entry, 0, while the other clothing lists and the
        // accessory list start empty.
        _maskIndex.Add(0);
        _bustIndex = new List<short>();
        _pantsIndex = new List<short>();
        _accessoryList = new List<Accessory>();

        _playerStats = new int[7, 4];
        _my_record = new int[9];
        _playerMedal = new int[3];

        init_state();
    }

    ~BaseChar()
    {
        _accessoryList.Clear();
        _accessoryList = null;
        _maskIndex.Clear();
        _maskIndex = null;
        _bustIndex.Clear();
        _bustIndex = null;
        _pantsIndex.Clear();
        _pantsIndex = null;
        _makeupIndex = 0;

        _character_id = 0;
        _playerStats.Initialize();
        _playerStats = null;
        _my_record = null;
    }

    public EN_GENDER _gender = EN_GENDER.DEF_FEMALE;
    public EN_ETHNICITY _ethnicity;
    public byte _nationality;

    public short _hairIndex;
    public Vector4 _hair_color = Vector4.zero;
    public short _faceIndex;
    public short _makeupIndex;          //bodyIndex

    public short _shoesIndex;

    public List<short> _maskIndex;
    public List<short> _bustIndex;
    public List<short> _pantsIndex;

    public List<Accessory> _accessoryList;

    public string _playerName = string.Empty;
    public long _character_id;
    public byte _mainstet;             // 메인으로 사용 할 스테이터스
    public int[,] _playerStats;        // 스테이터스
    public int[] _my_record;           // 개인기록
    public int[] _playerMedal;

    //캐릭터 재생성을 위한 임시 데이터
    public byte[] readChrdata;

    /// <summary>
    /// Any value other than DEF_MALE maps to "female", including out-of-range enum values.
    /// </summary>
    public string gender
    {
        get
        {
            if (_gender == EN_GENDER.DEF_MALE)
            {
                return "male";
            }
            return "female";
        }
    }


    // 재활용 시 초기화--------------
    public void Clear()
    {
        // Only the four lists are emptied. Scalar fields such as hair, face, makeup and shoes
        // indices, along with stats and records, keep their values.
        _accessoryList.Clear();
        _maskIndex.Clear();
        _bustIndex.Clear();
        _pantsIndex.Clear();
    }


    /// <summary>
    /// Layout: gender, ethnicity and nationality as one byte each; a name length byte and that many
    /// name bytes; the Int64 id; hair, face and makeup as Int16; the mask, bust and pants lists,
    /// each an Int16 count followed by Int16 items; shoes as Int16; an Int16 accessory count
    /// followed by type/index Int16 pairs; then the state block. BinaryWriter writes little-endian.
    /// </summary>
    public byte[] char_write()
    {

        MemoryStream wrtiebuffer = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(wrtiebuffer);

        writer.Write((byte)_gender);
        writer.Write((byte)_ethnicity);
        writer.Write((byte)_nationality);

        int l = _playerName.Length;
        byte[] b = Util.StrToByteArray(_playerName);
        writer.Write((byte)l); //유저닉
        writer.Write(b, 0, l); //유저닉

        writer.Write(_character_id);

        writer.Write(_hairIndex);
        writer.Write(_faceIndex);
        writer.Write(_makeupIndex);
        Int16 size = (Int16)_maskIndex.Count;
        writer.Write(size);
        foreach (Int16 eraser in _maskIndex)
        {
            writer.Write(eraser);
        }

        size = (Int16)_bustIndex.Count;
        writer.Write(size);
        foreach (Int16 top in _bustIndex)
        {
            writer.Write(top);
        }

        size = (Int16)_pantsIndex.Count;
        writer.Write(size);
        foreach (Int16 pants in _pantsIndex)
        {
            writer.Write(pants);
        }

        writer.Write(_shoesIndex);

        size = (Int16)_accessoryList.Count;
        writer.Write(size);
        foreach (Accessory accessoryData in _accessoryList)
        {
            writer.Write(accessoryData.type);
            writer.Write(accessoryData.index);
        }

        //stat & record data
        state_write(writer);

        // ToArray copies the whole stream contents whatever the current position is, so no rewind
        // is needed.
        return wrtiebuffer.ToArray();
    }

    public void chr_writefile(string filename)
    {
        byte[] data = char_write();
        Olympic_ShopItem_DES.Instance.FileWriterEncrypt(filename, data);
    }

    /// <summary>
    /// Fields are read in char_write order and assigned as they are read. A false return from a
    /// range check, a name check or any exception, such as running out of data, therefore leaves
    /// the fields before that point already overwritten. Accepted ranges are gender 0–1, ethnicity
    /// 0–8, nationality up to 29, name length 1–12 and hair 0–28. Face, makeup, shoes and the list
    /// counts are not range-checked.
    /// </summary>
    public bool chr_read(MemoryStream readbuffer)
    {
        BinaryReader reader = new BinaryReader(readbuffer);
        try
        {

            _gender = (EN_GENDER)reader.ReadByte();
            if (_gender < EN_GENDER.DEF_MALE || _gender >= EN_GENDER.DEF_GENDER_MAX)
            {
                return false;
            }


            _ethnicity = (EN_ETHNICITY)reader.ReadByte();
            if (_ethnicity < EN_ETHNICITY.DEF_WHITE_1 || _ethnicity >= EN_ETHNICITY.ETHNICITY_MAX)
            {
                return false;
            }

            _nationality = reader.ReadByte();
            if (_nationality < 0 || _nationality > 29)
            {
                return false;
            }

            int strLength = (int)reader.ReadByte();
            if (strLength < 1 || strLength > 12)
            {
                return false;
            }

            _playerName = Util.ByteArrayToStr(reader.ReadBytes(strLength));
            if (!Util.Check_Name(_playerName))
            {
                return false;
            }

            _character_id = reader.ReadInt64();

            _hairIndex = reader.ReadInt16();
            if (_hairIndex < 0 || _hairIndex >= 29)
            {
                return false;
            }
            // The hair colour is not stored in the record; it is derived from gender and hair
            // index, so it must come after both reads.
            _hair_color = (Vector4)Avatar.instance().GetHairColor(_gender, _hairIndex);

            _faceIndex = reader.ReadInt16();
            _makeupIndex = reader.ReadInt16();

            // Each list is cleared before it is filled, so a read replaces the old contents
            // instead of appending to them. A negative count read from the stream skips the loop
            // and leaves the list empty.
            _maskIndex.Clear();
            Int16 MaskSize = reader.ReadInt16();
            for (Int32 i = 0; i < MaskSize; i++)
            {
                _maskIndex.Add(reader.ReadInt16());
            }
            _bustIndex.Clear();
            Int16 TopSize = reader.ReadInt16();
            for (Int32 i = 0; i < TopSize; i++)
            {
                _bustIndex.Add(reader.ReadInt16());
            }
            _pantsIndex.Clear();
            Int16 PantsSize = reader.ReadInt16();
            for (Int32 i = 0; i < PantsSize; i++)
            {
                _pantsIndex.Add(reader.ReadInt16());
            }

            _shoesIndex = reader.ReadInt16();

            _accessoryList.Clear();
            Int16 AccessorySize = reader.ReadInt16();
            for (Int32 i = 0; i < AccessorySize; i++)
            {
                Accessory data = new Accessory();
                data.type = reader.ReadInt16();
                data.index = reader.ReadInt16();

                _accessoryList.Add(data);
            }

            //stat & record data
            state_read(reader);
        }
        catch (System.Exception)
        {
            return false;
        }

        return true;
    }

    public void chr_readfile(string filename)
    {
        byte[] data = null;

        data = File.ReadAllBytes(filename);

        MemoryStream readbuffer;

        // A zero in temp[0] of the save data means the file holds plain bytes. Any other value
        // sends the bytes through Decrypt first.
        if (GameSaveLoad.instance.Get_Data().temp[0] == 0)
        {
            readbuffer = new MemoryStream(data);
        }else{
            readbuffer = Olympic_ShopItem_DES.Instance.Decrypt(data);
        }
        
        //truechar에서 서버로 보낼 캐릭터 재생성을 위한 임시 데이터
        readChrdata = readbuffer.ToArray();

        // This overload returns nothing, so the bool from chr_read does not reach the caller.
        this.chr_read(readbuffer);
    }
    //server save free data

    public bool chr_readfile(int _index)
    {
        byte[] data = null;

        // _index selects a base64 record from the network data, which is decoded to raw bytes
        // before parsing.
        string savedata = Data_NetWork.instance.ChrData[_index];

        data = Util_Network.DecodeFrom64(savedata);
        MemoryStream readbuffer = new MemoryStream(data);

        // The plain parse is tried first. If it fails, the same bytes are decrypted and parsed
        // into a fresh stream, and that second parse overwrites any fields the first attempt left
        // half-set.
        if (this.chr_read(readbuffer) == true)
        {
            return true;
        }
        else
        {
            MemoryStream temp = null;
            readbuffer = null;

            temp = Olympic_ShopItem_DES.Instance.Decrypt(data);
            if (this.chr_read(temp) == true)
            {
                return true;
            }
        }
        return false;
    }

    // 올림픽 기본의상 착용________________________________
    public void BasicWear()
    {
        // Rebuilds a fixed starter outfit: mask 0, the first index of each of 5 bust and 4 pants
        // blocks, shoes 0, then 11 accessories in enum order (4 hats, 2 goggles, and one each of
        // the remaining five types at index 0).
        Clear();

        _maskIndex.Add(0);

        // The values step by 9, so each entry is the first index of its own block of nine.
        // RandomWear uses the same blocks.
        Int16[] bust_item = { 0, 9, 18, 27, 36 };
        for (int i = 0; i < bust_item.Length; i++)
            _bustIndex.Add(bust_item[i]);

        Int16[] pant_item = { 0, 9, 18, 27 };
        for (int i = 0; i < pant_item.Length; i++)
            _pantsIndex.Add(pant_item[i]);

        _shoesIndex = 0;

        int[] hat_item = { 0, 9, 18, 27 };
        for (int i = 0; i < hat_item.Length; i++)
            AddAccessory(Accessory.Type.HAT, hat_item[i]);

        int[] goggle_item = { 0, 9 };
        for (int i = 0; i < goggle_item.Length; i++)
            AddAccessory(Accessory.Type.GOGGLE, goggle_item[i]);

        AddAccessory(Accessory.Type.POL, 0);
        AddAccessory(Accessory.Type.GUN, 0);
        AddAccessory(Accessory.Type.CANOE, 0);
        AddAccessory(Accessory.Type.ROW, 0);
        AddAccessory(Accessory.Type.BOW, 0);
    }

    // 랜덤 착용________________________________
    public void RandomWear()
    {
        // Unlike BasicWear, this leaves the mask list empty after Clear.
        Clear();

        for (int i = 0; i < 5; i++)
            _bustIndex.Add((Int16)(UnityEngine.Random.Range(0, 8) + i * 9));

        for (int i = 0; i < 4; i++)
            _pantsIndex.Add((Int16)(UnityEngine.Random.Range(0, 8) + i * 9));

        _shoesIndex = 0;//기본 신발 착용

        for (int i = 0; i < 4; i++)
            AddAccessory(Accessory.Type.HAT, UnityEngine.Random.Range(0, 8) + i * 9);

        for (int i = 0; i < 2; i++)
            AddAccessory(Accessory.Type.GOGGLE, UnityEngine.Random.Range(0, 8) + i * 9);


        AddAccessory(Accessory.Type.POL, UnityEngine.Random.Range(0, 8));
        AddAccessory(Accessory.Type.GUN, UnityEngine.Random.Range(0, 8));
        AddAccessory(Accessory.Type.CANOE, UnityEngine.Random.Range(0, 8));
        AddAccessory(Accessory.Type.ROW, UnityEngine.Random.Range(0, 8));
        AddAccessory(Accessory.Type.BOW, UnityEngine.Random.Range(0, 8));
    }

    // 악세사리 세팅________________________
    public void AddAccessory(Accessory.Type type_, int index_)
    {
        // The index is truncated to Int16. Duplicates are not checked, and each call appends a new
        // entry.
        Accessory data = new Accessory();
        data.Set(type_, (Int16)index_);
        _accessoryList.Add(data);
    }

    public int GetAccessoryStrToIdx(string name_)
    {
        // The order of the names matches Accessory.Type starting from HAT = 0, so the array
        // position is the enum value.
        string[] name_list = { "hat",
                               "goggle",
                               "pol",
                               "gun",
                               "canoe",
                               "row",
                               "bow"
        };
        for (int i = 0; i < name_list.Length; i++)
        {
            if (name_.Equals(name_list[i]))
            {
                return i;
            }
        }
        // The match is exact and case-sensitive. An unknown name returns 0, so FindAccessoryToStr
        // then searches for HAT entries.
        return 0;
    }

    public int FindAccessoryToStr(string name_)
    {
        int idx = GetAccessoryStrToIdx(name_);
        return FindAccessory((Accessory.Type)idx);
    }

    /// <summary>
    /// Returns the index of the first entry of the given type, or -1 if there is none. After
    /// BasicWear, GOGGLE gives 0.
    /// </summary>
    public int FindAccessory(Accessory.Type type_)
    {
        foreach (Accessory accessoryData in _accessoryList)
        {
            if (accessoryData.type != (short)type_)
                continue;
            return accessoryData.index;
        }
        return -1;
    }

    /// <summary>
    /// Returns the index of the zero-based index-th entry of the given type, or -1. After
    /// BasicWear, (HAT, 2) skips 0 and 9 and returns 18.
    /// </summary>
    public int FindAccessory(Accessory.Type type_, int index)
    {
        int count = 0;
        foreach (Accessory accessoryData in _accessoryList)
        {
            if (accessoryData.type != (short)type_)
                continue;

            if (index == count)
                return accessoryData.index;
            count++;
        }
        return -1;
    }



    /// <summary>
    /// Column 0 starts at 1 for row 0 and at 200 for the other rows, and column 2 is derived from
    /// the row number and column 0 through Util.Check_MaxStetLv. Column 3 comes from init_stats.
    /// Records start at -1 and medals at 0.
    /// </summary>
    void init_state()
    {
        int[] init_stats = new int[7] { 100, 400, 400, 400, 400, 400, 400 };

        _playerStats[0, 0] = 1;
        _playerStats[0, 1] = 0;
        _playerStats[0, 2] = Util.Check_MaxStetLv(0, 1);
        _playerStats[0, 3] = init_stats[0];
        for (int i = 1; i < 7; i++)
        {
            _playerStats[i, 3] = init_stats[i];
            _playerStats[i, 0] = 200;
            _playerStats[i, 1] = 0;
            _playerStats[i, 2] = Util.Check_MaxStetLv(i, _playerStats[i, 0]);
        }

        for (int i = 0; i < 9; i++)
        {
            _my_record[i] = -1;
        }

        for (int i = 0; i < 3; i++)
        {
            _playerMedal[i] = 0;
        }
    }
    /// <summary>
    /// Writes the main stat byte, then 3 medals, 9 records and 28 stats in row-major order, all as
    /// Int16: 81 bytes in total.
    /// </summary>
    void state_write(BinaryWriter writer)
    {
        //stat data
        writer.Write(_mainstet);

        for (int i = 0; i < 3; i++)
        {
            writer.Write((Int16)_playerMedal[i]);
        }
        for (int i = 0; i < 9; i++)
        {
            writer.Write((Int16)_my_record[i]);
        }
        //스테이터스 데이터 
        for (int i = 0; i < 7; i++)
        {
            for (int k = 0; k < 4; k++)
            {
                //최대 레벨값 저장 시 값이 매우 커짐. Mmax레벨의 변환이 일어나기 전 값을 읽을 경우 잘못된 값이 표시됨. 그래서 최대값을 설정.
                _playerStats[i, k] = Mathf.Min(Int16.MaxValue, _playerStats[i, k]);
                writer.Write((Int16)_playerStats[i, k]);
            }
        }
    }

    /// <summary>
    /// Mirrors state_write exactly. Every value comes back within the Int16 range, and a short
    /// stream throws, which chr_read catches.
    /// </summary>
    void state_read(BinaryReader reader)
    {
        //stat data
        _mainstet = (byte)reader.ReadByte();
        for (int i = 0; i < 3; i++)
        {
            _playerMedal[i] = (int)reader.ReadInt16();
        }
        for (int i = 0; i < 9; i++)
        {
            _my_record[i] = (int)reader.ReadInt16();
        }
        //스테이터스 데이터 
        for (int i = 0; i < 7; i++)
        {
            for (int k = 0; k < 4; k++)
            {
                _playerStats[i, k] = (int)reader.ReadInt16();
            }
        }
    }
}
