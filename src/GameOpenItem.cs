/// <summary>
/// Game-open catalog entry and its language-specific name; local is allocated on construction, so a
/// fresh entry has a non-null local whose lang and name are null.
/// </summary>
public class GameOpenItem
{
    public long game_open_id = 0L;
    public string explain;
    public string open_type;
    public string game_id;
    public long pp_product_id = 0L;
    public string display_yn;
    public string resources;
    public string recommend_yn;
    public long list_order = 0L;
    public GameOpenItemLocal local = new GameOpenItemLocal();
}

public class GameOpenItemLocal
{
    public long game_open_id = 0L;
    public string lang;
    public string name;
}
