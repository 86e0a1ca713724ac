/*
 * Holds the character-creation choices (gender, face, hair, country, stat, stat points and name)
 * in one lazily created shared object, together with two 27-entry hair colour palettes. The
 * constructor fills the palettes and then calls Clear, which sets the defaults only on its first
 * call. Setters store a choice and return its index. The hair methods turn between style names,
 * column indices in the two-row style table, and palette slots. Palette slots are computed as
 * three colours per style.
 */
using UnityEngine;
using System;

public class Avatar{

	private static Avatar s_Instance = null;
	
	/// <summary>
	/// Returns the same object on every call, creating it on the first; the constructor is public,
	/// so a direct new gives a separate object with its own state.
	/// </summary>
	static public Avatar instance(){
		if(s_Instance == null)
		{
			s_Instance = new Avatar();
        }
        
		
		
		return s_Instance;

	}	
	
	/// <summary>
	/// Clear returns at once after its first run, so this leaves the fields as they are.
	/// </summary>
	~Avatar() {Clear();}

	//
	//Constructor
	//

	public Avatar(){ ResetHairColor(); Clear();}
    public Color _hair_color = new Color(255,0,0,1);

	 /// <summary>
	 /// Male hair palette: nine styles times three colours gives 27 slots, filled by ResetHairColor
	 /// and read by GetHairColor.
	 /// </summary>
	 private Color[] color_m_ = new Color[27]; 
	
	 /// <summary>
	 /// Female palette, laid out the same way as the male one.
	 /// </summary>
	 private Color[] color_f_ = new Color[27]; 


    //
    //Informations
    //

    public string[] _country = { "GBR", "USA", "AUS", "KOR", "CHN", "JPN", "FRA", "DEU", "RUS", "AUT", "BLR", "BRA", "CAN", "CUB", "ESP", "ETH", "GRE", "HUN", "IRI", "ITA", "NED", "NOR", "NZL", "POL", "ROU", "SVK", "SWE", "THA", "TUR", "UKR" };
	/// <summary>
	/// Row 0 holds the male style names and row 1 the female ones, matching the 0/1 that IsMan
	/// returns; a name's column is the hair index used for palette lookups.
	/// </summary>
	public string[,] _hair_prefab_list = { { "basicm", "afro", "long", "softmo", "28", "mohican", "windy", "bald", "regent" },
			{ "basicf", "danbal", "allback", "bang", "conrow", "curly", "ponytail", "twin", "wave" } };

    //
    //Options
    //

    public bool _isMan;

	public string _face_name;
	public string _hair_name;
	
	public string _country_name;
	
	public int _faceindex;
	public short _hair_index;
	public AvatarStat _stat;
	
	public int _strenght;
	public int _balance;
	public int _agility;
	public int _accuraty;
	public int _flexiblity;
	public int _mantality;
 
	public string _name;

	
	/// <summary>
	/// Set by the first Clear and not reset anywhere in this class, so it limits the default reset
	/// to one run per object.
	/// </summary>
	private bool _isCreate;	


	public void ResetHairColor(){
		
			// The counter steps through 0..26 exactly once per palette; a 28th write would throw
			// IndexOutOfRangeException. Channels are written as 0–255 values divided by 255 to fit
			// Unity's 0–1 colour range.
			int i = 0;
				
			    color_f_[i++] = new Color(196.0f / 255.0f, 86.0f / 255.0f, 0.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(164.0f / 255.0f, 51.0f / 255.0f, 75.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(49.0f / 255.0f, 49.0f / 255.0f, 97.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(129.0f / 255.0f, 68.0f / 255.0f, 27.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(129.0f / 255.0f, 38.0f / 255.0f, 37.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(67.0f / 255.0f, 67.0f / 255.0f, 67.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(255.0f / 255.0f, 125.0f / 255.0f, 23.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(126.0f / 255.0f, 51.0f / 255.0f, 81.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(49.0f / 255.0f, 49.0f / 255.0f, 49.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(179.0f / 255.0f, 96.0f / 255.0f, 67.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(45.0f / 255.0f, 82.0f / 255.0f , 188.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(64.0f / 255.0f, 200.0f / 255.0f, 34.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(76.0f / 255.0f, 76.0f / 255.0f, 76.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(58.0f / 255.0f, 215.0f / 255.0f , 77.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(234.0f / 255.0f, 10.0f / 255.0f, 109.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(255.0f / 255.0f, 119.0f / 255.0f, 0.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(37.0f / 255.0f, 105.0f / 255.0f, 175.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(213.0f / 255.0f, 45.0f / 255.0f, 45.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(255.0f / 255.0f, 123.0f / 255.0f, 0.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(125.0f / 255.0f, 123.0f / 255.0f, 0.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(255.0f / 255.0f, 0.0f / 255.0f, 71.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(57.0f / 255.0f, 42.0f / 255.0f, 49.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(240.0f / 255.0f, 140.0f / 255.0f, 7.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(14.0f / 255.0f , 142.0f / 255.0f, 234.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(255.0f / 255.0f, 187.0f / 255.0f, 34.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(240.0f / 255.0f, 30.0f / 255.0f, 14.0f / 255.0f, 1.0f); 
				color_f_[i++] = new Color(166.0f / 255.0f, 234.0f / 255.0f, 23.0f / 255.0f, 1.0f); 
				
				
				
				// The counter must restart here so the male palette is also written from slot 0.
				i = 0;
				
			 color_m_[i++] = new Color(202.0f / 255.0f, 127.0f / 255.0f, 30.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(118.0f / 255.0f, 69.0f / 255.0f, 36.0f / 255.0f , 1.0f); 
				color_m_[i++] = new Color(171.0f / 255.0f, 43.0f / 255.0f, 43.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(255.0f / 255.0f, 140.0f / 255.0f, 30.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(69.0f / 255.0f, 69.0f / 255.0f, 69.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(171.0f / 255.0f, 67.0f / 255.0f, 155.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(255.0f / 255.0f, 155.0f / 255.0f, 0.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(44.0f / 255.0f, 53.0f / 255.0f, 47.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(89.0f / 255.0f, 72.0f / 255.0f, 108.0f / 255.0f , 1.0f); 
				color_m_[i++] = new Color(255.0f / 255.0f, 198.0f / 255.0f, 0.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(255.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(15.0f / 255.0f, 196.0f / 255.0f , 44.0f / 255.0f , 1.0f); 
				color_m_[i++] = new Color(108.0f / 255.0f, 108.0f / 255.0f, 108.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(249.0f / 255.0f, 142.0f / 255.0f, 68.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(68.0f / 255.0f, 196.0f / 255.0f, 249.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(154.0f / 255.0f, 28.0f / 255.0f, 28.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(248.0f / 255.0f, 255.0f / 255.0f, 0.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(0.0f / 255.0f, 255.0f / 255.0f, 202.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(95.0f / 255.0f, 95.0f / 255.0f , 95.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(255.0f / 255.0f, 189.0f / 255.0f, 40.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(40.0f / 255.0f, 183.0f / 255.0f, 255.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(116.0f / 255.0f, 46.0f / 255.0f , 25.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(31.0f / 255.0f, 94.0f / 255.0f , 186.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(110.0f / 255.0f, 110.0f / 255.0f, 110.0f / 255.0f, 1.0f); 
				color_m_[i++] = new Color(205.0f / 255.0f, 0.0f / 255.0f, 1.0f, 1.0f); 
				color_m_[i++] = new Color(255.0f / 255.0f, 166.0f / 255.0f, 0.0f / 255.0f, 1.0f);
				
				
	}
	public void Clear(){

        // Only the first call sets the defaults; every later call, including those from
        // GetIdxToCountry, GetIdxToStat and the finalizer, returns without touching the current
        // choices.
        if (_isCreate){
			return;
		}	
		_isCreate = true;

        _isMan = true;

		_face_name = "0";
		_hair_name = _hair_prefab_list[1, 0];  
		_hair_index = 0;
		// The first code in the table, so GetCountryInt gives 0 until SetCountry is called.
		_country_name = _country[0];
		_faceindex = 0;
		_stat = AvatarStat.STRENGHT;
		
		_strenght = 0;
		_balance = 0;
		_agility = 0;
		_accuraty = 0;
		_flexiblity = 0;
		_mantality = 0;
		_name = string.Empty;
	}

	/// <summary>
	/// Man gives 0 and woman gives 1; SetHair and GetHairPrefabListIdxToIdx use this as the row of
	/// the style table.
	/// </summary>
	public int IsMan(){

        if (_isMan == true)
        {
            return 0;
        }else{
			return 1;
		}
	}

	public int SetFace(string face_){
		_face_name = face_;
		// The name is stored before parsing, so a non-numeric value such as "a" is kept even
		// though int.Parse throws FormatException.
		return int.Parse(_face_name);
	}

	public int GetCountryInt(){
		return CountryStrToInt(_country_name);		
	}

	/// <summary>
	/// Linear search that returns the first matching position. An unknown code logs an error and
	/// gives -1, and a null argument throws NullReferenceException.
	/// </summary>
	public int CountryStrToInt(string country_){

		for ( int i = 0 ; i < _country.Length ; i++){

			if (country_.Equals(_country[i])){
				return i;
			}
		}
		Debug.LogError("search is not found !, " + country_);
		return -1;
	}

	public int SetCountry(string country_){
		// The code is stored even when it is not in the table, in which case the caller gets -1.
		_country_name = country_;
		return CountryStrToInt(country_);
    }
    public int SetStat(AvatarStat stat_){ 
		_stat = stat_; 
		return (int)stat_;
	}

	public int GetIdxToFace(){
        return int.Parse(_face_name);
	}

	public int GetIdxToCountry(){
        // Clear has no effect after the first reset, so this does not discard the stored country.
        Clear();
		return CountryStrToInt(_country_name);
	}

	public int GetIdxToStat(){
        Clear();

        return (int)_stat;
	}

	public int SetHair(int idx_hair_){
        int gender = IsMan();

	 	_hair_index = (short)idx_hair_;
		// The modulo picks one of the first three names in the row; for example, 7 gives column 1.
		// A negative index gives a negative remainder and throws IndexOutOfRangeException.
		// _hair_index keeps the unreduced value.
		_hair_name = _hair_prefab_list[gender, idx_hair_ % 3];

        // The names within a row are distinct, so this lookup returns the same column chosen
        // above.
        return GetHairStrToIdx((BaseChar.EN_GENDER)gender, _hair_name);
	}

	/// <summary>
	/// The gender is used directly as the row number, so only values 0 and 1 stay inside the table.
	/// </summary>
	public int GetHairStrToIdx(BaseChar.EN_GENDER gender_, string name_){
		int str = (int)gender_;
		
		// The search covers every name in the row, and an unknown name gives 0, the same as the
		// first style.
		for ( int i = 0 ;i < _hair_prefab_list.GetLength(1) ; i++){

			if (!_hair_prefab_list[str, i].Equals(name_))continue;
			
			return i;
		}

		return 0;
	}

	/// <summary>
	/// Identity mapping: list positions and style columns are the same number.
	/// </summary>
	public int GetHairListIdxToIdx(int idx_){
        return idx_;
	}

	public string GetHairPrefabListIdxToIdx(int idx_){
		int idx = GetHairListIdxToIdx(idx_);

		// Valid columns are 0..8; anything outside logs a message and returns null.
		if ( idx >= _hair_prefab_list.GetLength(1) || idx < 0) {
			Debug.Log("is not filnd !" + idx_ + idx );
			return null;
		}

		// The row comes from the stored gender, not from any argument.
		int str = IsMan();
        
        return _hair_prefab_list[str, idx];
	}

	public Color GetHairColor(BaseChar.EN_GENDER gender_, string name_, int col_num){

		int hair_idx = GetHairStrToIdx(gender_, name_);

		if (gender_ == BaseChar.EN_GENDER.DEF_FEMALE){
			// Each style owns three consecutive slots. For example, style column 2 with col_num 1
			// reads slot 3*2+1 = 7. col_num outside 0..2 reads a neighbouring style's colour, or
			// throws past slot 26.
			return color_f_[3 * hair_idx + col_num];
		}else{
			return color_m_[3 * hair_idx + col_num];	
		}
	}

    /// <summary>
    /// Reads a palette slot directly by index; valid values are 0..26.
    /// </summary>
    public Color GetHairColor(BaseChar.EN_GENDER gender, int _index)
    {
        if (gender == BaseChar.EN_GENDER.DEF_FEMALE)
        {
            return color_f_[_index];
        }
        else
        {
            return color_m_[_index];
        }
    }
}
