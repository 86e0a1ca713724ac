using UnityEngine;


/// <summary>
/// Lazily created singleton that holds the active language, the loaded language packs and the font
/// used by SpriteText.
/// </summary>
class Util_Language
{
    private static Util_Language _instance = null;
    public static Util_Language instance
    {
        get
        {
            // Init runs inside the getter. It reads GameSaveLoad, so the save data must be
            // available before the first access.
            if (_instance == null)
            {
                // 1.
                _instance = new Util_Language();

                // 2. Init
                _instance.Init();


            }
            return _instance;
        }


    }

    // Setting.xml에서 저장된 언어
    public CM_LANGUAGE m_defaultLanguage = CM_LANGUAGE.ENG;

    // 초기 언어셋팅 할 때 필요한 정보
    public CM_TEXT m_defaultText;

    // 초기 폰트 정보
    TextAsset m_aTextAsset = null;
    Material m_aFontMaterial = null;


    /// <summary>
    /// Clears only the material's texture reference and the field. Set_spriteText after this passes
    /// a null material until a font is loaded again.
    /// </summary>
    public void DestroyFont() // MainTitle에서 폰트 언로드
    {
        if (m_aFontMaterial != null)
        {
            m_aFontMaterial.mainTexture = null;
            m_aFontMaterial = null;
        }
    }


    // 전체 로컬라이즈 표시 파일을 읽는다. 현재는 Option 값에서 읽어오도록 되어있다.
    // Option에 저장된 언어로 파일을 읽을 수 있게, 폰트도 이 곳에서 읽게끔
    public void Init()
    {

        // The saved language value is cast directly. It must fall inside the range of the
        // file-suffix table in Init_Localization_Text.
        m_defaultLanguage = (CM_LANGUAGE)GameSaveLoad.instance.Get_Data().language;

        /////////////////
        // 언어팩 읽기 준비
        LanguageManager.init_LanguageFile(7);

        // Packs are cleared first so the null check in Init_Localization_Text reloads every one of
        // the 7 categories in the new language.
        LanguageManager.Clear_AllLanguageFile();
        // 7 matches the count given to init_LanguageFile and the length of the prefix table.
        for (int i = 0; i < 7; i++)
        {
            Init_Localization_Text((CM_TEXT)i, m_defaultLanguage);      // save값 또는 설정된 기본 언어 읽기
        }
    }





    public CM_LANGUAGE DefaultLanguage
    {
        get
        {
            return m_defaultLanguage;
        }
        set
        {
            m_defaultLanguage = value;
        }
    }


    public CM_TEXT DefaultText
    {
        get
        {
            return m_defaultText;
        }

        set
        {
            m_defaultText = value;
        }
    }


    ///////////////////////////
    // SpriteText 사용 시 사용 될 명령어



    public void Set_spriteText(GameObject go, CM_TEXT _index, string key)						// GameObject에 spriteTextComponent 붙어 있는걸 이용함. spriteTextComponent는 Get 된 상태에서 조회하도록
    {
        SpriteText spriteTextComponent = go.GetComponent<SpriteText>();
        Set_spriteText(spriteTextComponent, _index, key);

    }

    public void Set_spriteText(SpriteText spriteTextComponent, CM_TEXT _index, string key)		// 지금의 언어에 따른 텍스트를 설정하도록 함.
    {
        // The font is set on every call, so text shown after a language change uses the new font.
        spriteTextComponent.SetFont(m_aTextAsset, m_aFontMaterial);
        spriteTextComponent.Text = LanguageManager.GetText((int)_index, key);     //     로컬라이즈 된 텍스트를 읽어옴.  

    }
    public void Set_DirectSpriteText(GameObject go, string _str)
    {
        SpriteText spriteTextComponent = go.GetComponent<SpriteText>();
        spriteTextComponent.SetFont(m_aTextAsset, m_aFontMaterial);
        spriteTextComponent.Text = _str;

    }

    // 적용될 언어 번역파일로 초기화
    public void Init_Localization_Text(CM_TEXT _index, CM_LANGUAGE newLanguage)
    {

        string[] strOpenFilePrefix = { "menu/menu_", "mission/mission_", "trophy/trophy_", "item/item_", "popup/popup_", "etc/etc_", "tip/tip_" };
        string[] strOpenFileExtend = { "kor", "eng", "chn", "jap", "fre", "rus", "spa", "ger" };


        // Overwrites both DefaultText and the stored default language on every call, so the last
        // category loaded is the one left in DefaultText.
        DefaultText = _index;
        m_defaultLanguage = newLanguage;

        // The font is reloaded for every category, which is 7 times during Init.
        Load_Localization_Font(newLanguage);

        // An already loaded pack is kept. Switching language needs Clear_Localization_Text first,
        // or the old text stays.
        if (LanguageManager.Get_loadedLanguagePack((int)_index) == null)
        {
            // File name is prefix plus language suffix, for example category 0 with language 1
            // gives "menu/menu_eng". This assumes the CM_LANGUAGE order matches the suffix table.
            LanguageManager.LoadLanguageFileByFileName((int)_index, strOpenFilePrefix[(int)_index] + strOpenFileExtend[(int)newLanguage]);
        }

    }

    public void Clear_AllLocalization_Text()															// 번역 목록 전체 메모리 초기화
    {
        LanguageManager.Clear_AllLanguageFile();
    }

    public void Clear_Localization_Text(CM_TEXT _index)												// 특정 목록 메모리 초기화
    {
        LanguageManager.Clear_LanguageFile((int)_index);
    }


    // 현재 설정된 언어에 따른 폰트 로드

    void Load_Localization_Font(CM_LANGUAGE newLanguage)
    {
        // Text asset, material and texture share one resource path and are told apart only by
        // type.
        m_aTextAsset = (TextAsset)Resources.Load(GetFontFilePath(newLanguage), typeof(TextAsset));
        m_aFontMaterial = (Material)Resources.Load(GetFontFilePath(newLanguage), typeof(Material));
        // Throws if no material exists at the path, because mainTexture is set without a null
        // check.
        m_aFontMaterial.mainTexture = (Texture2D)Resources.Load(GetFontFilePath(newLanguage), typeof(Texture2D));
        // Keeps the font material alive across scene loads. DestroyFont releases it.
        GameObject.DontDestroyOnLoad(m_aFontMaterial);

    }

    // Util_Language
    string GetFontFilePath(CM_LANGUAGE language)
    {
        bool isAsianLanguage = false;

        switch (language)
        {
            case CM_LANGUAGE.CHN:
            case CM_LANGUAGE.JPN:
            case CM_LANGUAGE.KOR:
                isAsianLanguage = true;
                break;
            default:
                isAsianLanguage = false;
                break;
        }

        string languageString;
        // Only Chinese, Japanese and Korean get a font named after their language. Every other
        // language shares "SpriteFonts/sfLiberationMono".
        if (true == isAsianLanguage)
        {
            languageString = LanguageString.GetLanguageString(language);
        }
        else
        {
            languageString = "LiberationMono";
        }
        string FontFilePath = "SpriteFonts/sf" + languageString;

        return FontFilePath;
    }
}
