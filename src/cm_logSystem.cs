/*
 * Records and replays timed events for a game. Each event is a frame number, an event byte and a
 * float value, held at the same index in three parallel lists. Set_Start chooses save or load mode
 * and must run before Init_LoadSaveData, which builds the path from that mode and, when loading,
 * fills the lists from a Data_NetWork string or a file. FixedUpdate counts frames while updating
 * is started, and in load mode stops at the recorded end frame. Check_Event finds the events for
 * the current frame, and SaveData encodes the lists into BufChrString.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic; 

public class cm_logSystem : MonoBehaviour {

	/// <summary>
	/// Counts fixed steps since Start_Update; saved events are stamped with it and replayed events
	/// are matched against it.
	/// </summary>
	int frame_cnt; 
	/// <summary>
	/// Frame at which replay stops, read from the log header or set when saving.
	/// </summary>
	int end_frame_cnt; 

	/// <summary>
	/// Where Check_Event starts scanning; it moves forward to the first match, so later frames skip
	/// earlier entries.
	/// </summary>
	int event_Index; 
	int event_TotalCnt; 
	
	/// <summary>
	/// Entry i of each list belongs to the same event; event_TotalCnt counts the entries added.
	/// </summary>
	List<int>  frame_buf ;
	List<byte> event_buf ;
	List<float> value_buf ;
	
	Rect rectstop ;
	
	string fileName;
	string fileTotalPath;

	int game_record;
	float play_maxspeed;
		
	bool isSaveLog;
	bool isLoadLog;
	bool isLocalLog;
	
	bool isStart_update;
	
	byte gameIndex;
	
	public string BufChrString ;
	
	public void Init_LoadSaveData(string _filename,bool _local)
	{
		// Save mode writes a .bytes file under Application.dataPath; otherwise the path points
		// into game_data under the current game's name.
		if(isSaveLog){
		rectstop = new Rect(10,90,100,30);
		fileName =  _filename+".bytes";
		fileTotalPath = Application.dataPath+"/"+fileName;
		}else{
			
		fileName =  _filename;
		fileTotalPath = "game_data/" + Util_Network.Get_GameName((int)BaseGame.gameIndex)+"/"+fileName;	
			
		}
		BufChrString = null;
		
		isLocalLog = _local;
		if(frame_buf == null ) frame_buf = new List<int>();
		if(event_buf == null ) event_buf = new List<byte>();
		if(value_buf == null ) value_buf = new List<float>();
		
		// Clears the lists first, because both loaders append rather than replace.
		init_Event();
		if(isLoadLog){
			
			// In game mode 1 each call uses the next Data_NetWork string, picked by LogLoadCount.
			// An empty, "null" or unreadable string falls back to the file, as does any string
			// over 50 characters for game index 3.
			if((int)BaseGame.gameMode == 1){
			
				string _string =Data_NetWork.instance.LoadgameData[Data_NetWork.instance.LogLoadCount];
				if(_string == null || _string == "null" || _string == string.Empty)
				{
					Load_FileData(fileTotalPath);
				}else
				{		
					if((int)BaseGame.gameIndex == 3 && _string.Length >50 ){
						Load_FileData(fileTotalPath);
					}
					else if(LoadData(_string)== false)
					{	
						// LoadData may have appended some events before failing, so the lists are
						// cleared again before the file is read.
						init_Event();
						Load_FileData(fileTotalPath);	
					}
				}
				// Advanced whichever source was used, so the next call reads the next string.
				Data_NetWork.instance.LogLoadCount++;
			}else{
				Load_FileData(fileTotalPath);
			}
		}
		
	}
	
	
	public void Set_Start(bool _isSave,bool _isLoad)
	{
		isSaveLog = _isSave;
		isLoadLog = _isLoad;
		isStart_update=false;
	}
	
	public bool Get_SaveLog()
	{
		return isSaveLog;
	}
	public bool Get_LoadLog()
	{
		return isLoadLog;
	}
	
	public void Set_End()
	{
		Stop_Update();
	}
	public void Set_ReSet()
	{
		frame_cnt = 0;
		event_Index = 0;
		isStart_update=false;
	}
	
	
	public void Start_Update()
	{
			frame_cnt = 0;
			// Restarts the count so that recorded frames are numbered from this call.
			isStart_update = true;
	}
	public void Stop_Update()
	{
		isStart_update = false;
	}
	public bool Get_Update()
	{
		return isStart_update;
	}
	
	public int Log_Record
	{
		get{ return game_record;}
		set{ game_record = value;}	
	}
	public float Play_MaxSpeed
	{
		get{ return play_maxspeed;}
		set{ play_maxspeed = value;}	
	}
	
	void FixedUpdate () { 
		if(isSaveLog || isLoadLog){
			if(isStart_update)
			{
				frame_cnt++;
				// Uses an equality test, so replay stops exactly when the counter reaches the
				// stored end frame.
				if(isLoadLog && end_frame_cnt == frame_cnt)
				{
					Stop_Update();
				}
			}
		}
	}
	
	void OnGUI(){
	}
	
	public void init_Event()
	{
		frame_cnt = 0;
		event_Index = 0;
		event_TotalCnt=0;
		end_frame_cnt = 0 ;
		
		isStart_update = false;
		
		frame_buf.Clear();
		event_buf.Clear();	
		value_buf.Clear();	
	}
	
	/// <summary>
	/// Scans from CurrentIndex for entries stamped with the current frame and returns how many it
	/// finds, moving CurrentIndex to the first of them. Only the first contiguous run of matches is
	/// counted. Example: frames [3,5,5,7], CurrentIndex 0 and frame 5 give CurrentIndex 1 and a
	/// return of 2. With no match it returns 0 and leaves CurrentIndex unchanged.
	/// </summary>
	public int Check_Event()
	{
		int index = 0 ;
		bool first_yes = false ;
		int check= 0 ;
		long frame = Get_Frame();
		
		for(index = CurrentIndex; index < event_TotalCnt; index++)
		{
			if(frame_buf[index] == frame)
			{
				if(first_yes== false)
				{
					CurrentIndex = index ;
					first_yes = true;
				}
				check++;
			}
			else if(first_yes)
			{
				return check;
			}	
		}
		return check ;
	}

	public int CurrentIndex
	{
		get{ return event_Index;}
		set{ event_Index = value;}	
	}
		
	public int Get_Frame()
	{
		return frame_cnt ;
	}
	
	public byte Get_Event(int _index)
	{
		return event_buf[_index];
	}
	/// <summary>
	/// Returns 0 outside load mode; an index past the list is logged before the list access throws.
	/// </summary>
	public float Get_Value(int _index)
	{
		if(Get_LoadLog()==false)
		{
			return 0 ;	
		}
		if(value_buf.Count <= _index)
		{
			Debug.Log("value_buf <= _indexcount=" + value_buf.Count + "index=" + _index);
		}
		return value_buf[_index];
	}
	
	/// <summary>
	/// Records only in save mode, stamping the event with the current frame counter.
	/// </summary>
	public void Set_Event(byte _event,float _value)
	{
		if(Get_SaveLog() == false) return;
		
		frame_buf.Add(Get_Frame());
		event_buf.Add(_event);
		value_buf.Add(_value);
		
		event_TotalCnt++;
	}
	
	/// <summary>
	/// Appends with a frame given by the caller and ignores the mode.
	/// </summary>
	public void Set_Event(int _frame,byte _event,float _value)
	{
		frame_buf.Add(_frame);
		event_buf.Add(_event);
		value_buf.Add(_value);
		
		event_TotalCnt++;
	}
	
	public int Get_framebuf(int _index)
	{
		return frame_buf[_index];
	}
	
	public int Get_EventTotal()
	{
		return event_TotalCnt;
	}
	//------------------------------------------------------------------------------ save
	void Save_FileData(string _filepath)
	{
		Stop_Update();
		if(File.Exists(_filepath)){
			File.Delete(_filepath);
		}
		
		gameIndex = (byte)BaseGame.gameIndex;
		end_frame_cnt = Get_Frame() ;	
		if(end_frame_cnt == 0 ) end_frame_cnt = event_TotalCnt;
		
		
		using (BinaryWriter writer = new BinaryWriter(File.Open(_filepath, FileMode.Create))) {
			
			writer.Write(gameIndex);
			writer.Write(game_record);
			writer.Write(play_maxspeed);
			writer.Write(event_TotalCnt);
			writer.Write(end_frame_cnt);


			for(int i = 0 ; i < event_TotalCnt ; i++)
			{
				writer.Write(frame_buf[i]);
				writer.Write(event_buf[i]);
				writer.Write(value_buf[i]);
			}
			writer.Close();
		}
		
	}
	
	public void Load_FileData(string _filename)
	{
		FileStream fs ;
		BinaryReader reader ;
		TextAsset asset;
		MemoryStream stream;
		
		// Local logs come from a Resources TextAsset; others are opened from the file system.
		if(isLocalLog)
		{
			asset = Resources.Load(_filename,typeof(TextAsset)) as TextAsset;
			stream = new MemoryStream(asset.bytes);
			reader = new BinaryReader(stream);		
		}else{
			fs = File.Open(_filename, FileMode.Open);
			reader = new BinaryReader(fs);
		}
		
		gameIndex = reader.ReadByte();
		game_record = reader.ReadInt32();
		play_maxspeed = reader.ReadSingle();
		event_TotalCnt = reader.ReadInt32();
		end_frame_cnt = reader.ReadInt32();
		// Appends to the lists, so callers clear them first through init_Event.
		for(var i = 0 ; i < event_TotalCnt ; i++)
		{
			frame_buf.Add(reader.ReadInt32());
			event_buf.Add(reader.ReadByte());
			value_buf.Add(reader.ReadSingle());
		}
		reader.Close();
	}
	
	public void SaveData()
	{
		Stop_Update();
		
		gameIndex = (byte)BaseGame.gameIndex;
		end_frame_cnt = Get_Frame() ;
		
		// With no frames counted, the event count becomes the end frame; for example, 12 events
		// and a frame count of 0 store 12.
		if(end_frame_cnt == 0 ) end_frame_cnt = event_TotalCnt;
		
		MemoryStream stream = new MemoryStream();

		using (BinaryWriter writer = new BinaryWriter(stream)) {

			// Layout: a game index byte, then record int, max speed float, event count int and end
			// frame int, followed by an int frame, a byte event and a float value per event. Both
			// loaders read the same order.
			writer.Write(gameIndex);
			writer.Write(game_record);
			writer.Write(play_maxspeed);
			writer.Write(event_TotalCnt);
			writer.Write(end_frame_cnt);

			for(int i = 0 ; i < event_TotalCnt ; i++)
			{

				writer.Write(frame_buf[i]);
				writer.Write(event_buf[i]);
				writer.Write(value_buf[i]);
			}
			writer.Close();
		}

		BufChrString = null;
	// ToArray still returns the bytes after the writer has closed the stream.
	BufChrString = Util_Network.EncodeTo64(stream.ToArray());
		
	}
	
	/// <summary>
	/// Decodes the string and reads the same layout as Load_FileData. It returns false for a game
	/// index above 10, a read error, or an event count other than 15, 40 or 12 for games 6, 7 and
	/// 8. The lists may be partly filled when it returns false.
	/// </summary>
	public bool LoadData(string _logdata)
	{
		byte [] _decompress = Util_Network.DecodeFrom64(_logdata);
		
		MemoryStream stream = new MemoryStream(_decompress);
		
		BinaryReader reader = new BinaryReader(stream);
		
		try{
		
			gameIndex = reader.ReadByte();
			if(gameIndex < 0 || gameIndex > 10 ){
				return false ;
			}
			
			game_record = reader.ReadInt32();
			play_maxspeed = reader.ReadSingle();
			event_TotalCnt = reader.ReadInt32();
			end_frame_cnt = reader.ReadInt32();
			
			for(int i = 0 ; i < event_TotalCnt ; i++)
			{
				frame_buf.Add(reader.ReadInt32());
				event_buf.Add(reader.ReadByte());
				value_buf.Add(reader.ReadSingle());
			}
		}catch(System.Exception)
		{
			return false ;
		}

		reader.Close();
		
		if((int)BaseGame.gameIndex == 8)
		{
			if(event_TotalCnt != 12)
				return false ;
		}else if((int)BaseGame.gameIndex == 7)
		{
			if(event_TotalCnt != 40)
				return false ;
		}else if((int)BaseGame.gameIndex == 6)
		{	
			if(event_TotalCnt != 15)
				return false ;
		}
		
	return true;
	}	
}
