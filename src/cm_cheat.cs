/*
 * Debug editor for the current character's stat table and for star and stamina values cached in
 * private fields. Start precomputes a 17-row grid of button rectangles, each row holding a left
 * arrow, a text cell and a right arrow, plus two extra rectangles. Update re-fetches the character
 * whenever the active index changes. Update_Str rebuilds the row strings. Set_Value steps a single
 * row up or down and clamps it. OnGUI returns at once, so this class draws nothing itself.
 */
using UnityEngine;

public class cm_cheat : MonoBehaviour {
    
    /// <summary>
    /// Row indices shared by rectButton, _text and _viewtext. Row 0 is the character, 1–2 star and
    /// stamina, 3–8 current stats, 9 the step size, 10 stamina max, and 11–16 the stat maxima. MAX
    /// equals the row count, 17.
    /// </summary>
    private enum GUI_TYPE {
        
        CHRINFO = 0,
        
        STAR = 1,
        
        STAMINA = 2,
        
        STR = 3,
        
        BAL = 4,
        
        AGI = 5,
        
        ACC = 6,
        
        FLX = 7,
        
        MND = 8,
        
        INCREASE = 9,
        
        STAMINA_MAX = 10,
        
        STR_MAX = 11,
        
        BAL_MAX = 12,
        
        AGI_MAX = 13,
        
        ACC_MAX = 14,
        
        FLX_MAx = 15,
        
        MND_MAX = 16,
        
        MAX = 17,
    }
    
    /// <summary>
    /// Column indices within a rectButton row, matching the order of _str.
    /// </summary>
    private enum GUI_VALUE {
        
        LEFT = 0,
        
        TEXT = 1,
        
        RIGHT = 2,
    }
    
    private string[] _viewtext;
    
    /// <summary>
    /// Column labels indexed by GUI_VALUE. The text column's label is empty.
    /// </summary>
    private string[] _str = new string[] {
            " << ",
            "",
            " >> "};
    
    /// <summary>
    /// Row label prefixes. Row 0 is a format string filled with m_chrindex and _playerStats[0,0].
    /// Update_Str appends a value to each of the other rows.
    /// </summary>
    private string[] _text = new string[] {
            "Chr : {0} LV : {1}",
            "STAR: ",
            "STAMINA: ",
            "STR: ",
            "BAL: ",
            "AGI: ",
            "ACC: ",
            "FLX: ",
            "MND: ",
            "INCREASE: ",
            "MAX: ",
            "STR_MAX: ",
            "BAL_MAX: ",
            "AGI_MAX: ",
            "ACC_MAX: ",
            "FLX_MAX: ",
            "MND_MAX: "};
    
    /// <summary>
    /// Index into BaseGame.humanObj: myLineNumber while the menu is GAME, slotIndex otherwise.
    /// </summary>
    private int m_chrindex;
    
    private Rect rectstop;
    
    private Rect rectView;
    
    private Rect[,] rectButton;
    
    /// <summary>
    /// Amount added or subtracted by Set_Value for every row except 0 and 9. Row 9 edits this field
    /// itself, multiplying or dividing it by 10.
    /// </summary>
    public int m_increase = 1;
    
    /// <summary>
    /// Null until Get_Attrs finds a non-null humanObj entry. Update_Str and Set_Value dereference
    /// it directly, so they need it set first.
    /// </summary>
    private BaseChar myChar;
    
    public bool m_isView;
    
    /// <summary>
    /// Star, stamina and stamina max are read once in Start. Edits change only these fields.
    /// </summary>
    private int m_star;
    
    private int m_stamina;
    
    private int m_staminaMax;
    
    public void Start() {
        int X;
        int Size_X = 100;
        int Size_Y = 28;
        // Sized from _text, so it holds 17 entries, one per row.
        this._viewtext = new string[this._text.Length];
        this.myChar = null;
        this.m_star = GameSaveLoad.instance.Get_Data().star;
        this.m_stamina = Util.Get_Stamina(BaseGame.slotIndex);
        this.m_staminaMax = Util.Get_StaminaMax(BaseGame.slotIndex);
        this.rectButton = new Rect[17, 3];
        int Y = 35;
        int i = 0;
        // Rows 0–8 form a column at X=250 starting at Y=35. Rows 9–16 form a second column at
        // X=460, with Y reset to 70 at row 9. Rows step 35 in Y. In a left-column row the arrows
        // sit at X=250 and X=405 (width 40), with the text cell at X=295 (width 100).
        for (; (i < 17); i = (i + 1)) {
            X = 250;
            if ((9 <= i)) {
                X = 460;
                if ((i == 9)) {
                    Y = 70;
                }
            }
            int j = 0;
            for (; (j < 3); j = (j + 1)) {
                if ((j != 1)) {
                    this.rectButton[i, j] = new Rect(((float)(X)), ((float)(Y)), 40f, ((float)(Size_Y)));
                    X = (X + 45);
                }
                else {
                    this.rectButton[i, j] = new Rect(((float)(X)), ((float)(Y)), ((float)(Size_X)), ((float)(Size_Y)));
                    X = (X + (Size_X + 10));
                }
            }
            Y = (Y + (Size_Y + 7));
        }
        // After the loop Y is 350 (row 16 at 315 plus one 35 step), and the extra 5 makes 355. The
        // two 85-wide rects therefore land at (350,355) and (450,355).
        Y = (Y + 5);
        X = 350;
        this.rectstop = new Rect(((float)(X)), ((float)(Y)), ((float)((Size_X - 15))), ((float)(Size_Y)));
        X = (X + ((Size_X - 10) + 10));
        this.rectView = new Rect(((float)(X)), ((float)(Y)), ((float)((Size_X - 15))), ((float)(Size_Y)));
    }
    
    public void Update() {
        // While myChar is null and humanObj exists, this branch calls Get_Attrs every frame until
        // an entry is found. Otherwise a fetch happens only when the menu's index source differs
        // from m_chrindex.
        if (((this.myChar == null) 
                    && (BaseGame.humanObj != null))) {
            this.Get_Attrs();
        }
        else if ((BaseMenu.menuIndex == CM_MENU.GAME)) {
            if ((this.m_chrindex != BaseGame.myLineNumber)) {
                this.Get_Attrs();
            }
        }
        else {
            if ((this.m_chrindex != BaseGame.slotIndex)) {
                this.Get_Attrs();
            }
        }
    }
    
    /// <summary>
    /// m_chrindex is updated even when the entry is null, and myChar is cleared first, so an empty
    /// slot leaves myChar null instead of keeping the previous character.
    /// </summary>
    public void Get_Attrs() {
        if ((BaseMenu.menuIndex == CM_MENU.GAME)) {
            this.m_chrindex = BaseGame.myLineNumber;
        }
        else {
            this.m_chrindex = BaseGame.slotIndex;
        }
        this.myChar = null;
        if ((BaseGame.humanObj[this.m_chrindex] != null)) {
            this.myChar = BaseGame.humanObj[this.m_chrindex]._playerAttrs;
        }
    }
    
    public void Update_Str() {
        // Labels 1–16 are recopied on every call so that values are appended to a fresh label
        // rather than accumulating.
        int i = 1;
        for (; (i < 17); i = (i + 1)) {
            this._viewtext[i] = this._text[i];
        }
        for (i = 0; (i < 17); i = (i + 1)) {
            if ((i == 0)) {
                this._viewtext[i] = string.Format(this._text[i], this.m_chrindex, this.myChar._playerStats[0, 0]);
            }
            else {
                if ((i == 1)) {
                    this._viewtext[i] = (this._viewtext[i] + this.m_star);
                }
                else {
                    if ((i == 2)) {
                        this._viewtext[i] = (this._viewtext[i] + this.m_stamina);
                    }
                    else {
                        if ((i == 10)) {
                            this._viewtext[i] = (this._viewtext[i] + this.m_staminaMax);
                        }
                        else {
                            if ((i == 9)) {
                                this._viewtext[i] = (this._viewtext[i] + this.m_increase);
                            }
                            else {
                                if (((3 <= i) 
                                            && (i <= 8))) {
                                    // Rows 3–8 read column 0 of stat rows 1–6, so row 3 reads
                                    // _playerStats[1,0].
                                    this._viewtext[i] = (this._viewtext[i] + this.myChar._playerStats[(i - 3 + 1), 0]);
                                }
                                else {
                                    if (((11 <= i) 
                                                && (i <= 16))) {
                                        // Rows 11–16 read column 3 of the same stat rows, so row
                                        // 16 reads _playerStats[6,3]. Set_Value uses the same
                                        // mapping.
                                        this._viewtext[i] = (this._viewtext[i] + this.myChar._playerStats[(i - 11 + 1), 3]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Each branch reads the current value, steps it, clamps it to min..max and writes it back. Any
    /// index outside the handled rows changes nothing.
    /// </summary>
    private void Set_Value(int _index, bool _isplus) {
        int min = 0;
        int max = 0;
        int result;
        if ((_index == 0)) {
            // Row 0 always steps by 1 within 0..100 and ignores m_increase.
            result = this.myChar._playerStats[0, 0];
            min = 0;
            max = 100;
            if (_isplus) {
                result = (result + 1);
            }
            else {
                result = (result - 1);
            }
            if ((result < min)) {
                result = min;
            }
            else {
                if ((result > max)) {
                    result = max;
                }
            }
            this.myChar._playerStats[0, 0] = result;
        }
        else {
            if ((_index == 1)) {
                result = this.m_star;
                min = 0;
                // The star ceiling comes from Util.Get_MaxStar.
                max = Util.Get_MaxStar();
                if (_isplus) {
                    result = (result + this.m_increase);
                }
                else {
                    result = (result - this.m_increase);
                }
                if ((result < min)) {
                    result = min;
                }
                else {
                    if ((result > max)) {
                        result = max;
                    }
                }
                this.m_star = result;
            }
            else {
                if ((_index == 2)) {
                    result = this.m_stamina;
                    min = 0;
                    // Stamina is capped by the cached m_staminaMax as it stands at the time of the
                    // call.
                    max = this.m_staminaMax;
                    if (_isplus) {
                        result = (result + this.m_increase);
                    }
                    else {
                        result = (result - this.m_increase);
                    }
                    if ((result < min)) {
                        result = min;
                    }
                    else {
                        if ((result > max)) {
                            result = max;
                        }
                    }
                    this.m_stamina = result;
                }
                else {
                    if ((_index == 10)) {
                        result = this.m_staminaMax;
                        // Stamina max stays within 10..200.
                        min = 10;
                        max = 200;
                        if (_isplus) {
                            result = (result + this.m_increase);
                        }
                        else {
                            result = (result - this.m_increase);
                        }
                        if ((result < min)) {
                            result = min;
                        }
                        else {
                            if ((result > max)) {
                                result = max;
                            }
                        }
                        this.m_staminaMax = result;
                    }
                    else {
                        if ((_index == 9)) {
                            result = this.m_increase;
                            min = 1;
                            // Starting at 1, the step goes 10, 100 and so on up to 100000000.
                            // Multiplying that by 10 gives 1000000000, which still fits in an int
                            // and clamps back. Dividing 1 by 10 gives 0, which clamps up to 1.
                            max = 100000000;
                            if (_isplus) {
                                result = (result * 10);
                            }
                            else {
                                result = (result / 10);
                            }
                            if ((result < min)) {
                                result = min;
                            }
                            else {
                                if ((result > max)) {
                                    result = max;
                                }
                            }
                            this.m_increase = result;
                        }
                        else {
                            if (((3 <= _index) 
                                        && (_index <= 8))) {
                                result = this.myChar._playerStats[(_index - 3 + 1), 0];
                                // A current stat's ceiling is its own column-3 maximum. For
                                // example, value 950, maximum 1000 and step 100 give 1050, clamped
                                // to 1000. The min test runs first, so a result below 200 becomes
                                // 200 even when the maximum is lower.
                                min = 200;
                                max = this.myChar._playerStats[(_index - 3 + 1), 3];
                                if (_isplus) {
                                    result = (result + this.m_increase);
                                }
                                else {
                                    result = (result - this.m_increase);
                                }
                                if ((result < min)) {
                                    result = min;
                                }
                                else {
                                    if ((result > max)) {
                                        result = max;
                                    }
                                }
                                this.myChar._playerStats[(_index - 3 + 1), 0] = result;
                            }
                            else {
                                if (((11 <= _index) 
                                            && (_index <= 16))) {
                                    result = this.myChar._playerStats[(_index - 11 + 1), 3];
                                    // Maxima stay within 200..30000. Lowering a maximum leaves the
                                    // current value in column 0 unchanged.
                                    min = 200;
                                    max = 30000;
                                    if (_isplus) {
                                        result = (result + this.m_increase);
                                    }
                                    else {
                                        result = (result - this.m_increase);
                                    }
                                    if ((result < min)) {
                                        result = min;
                                    }
                                    else {
                                        if ((result > max)) {
                                            result = max;
                                        }
                                    }
                                    this.myChar._playerStats[(_index - 11 + 1), 3] = result;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    
    private void OnGUI() {
        return;
    }
}
