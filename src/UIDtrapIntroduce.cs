/// <summary>
/// Holds a world record and a personal record in static fields, so all instances share them, and
/// constructing any instance resets both to 0.
/// </summary>
public class UIDtrapIntroduce
{
	static public int world_record = 0;
	static public int my_record;
	
	public UIDtrapIntroduce()
	{
		world_record = 0;
		my_record = 0;
	}
	
	public void setWorldRecord(int wr)
	{
		world_record = wr;
	}
	
	public int getWorldRecord()
	{
		return world_record;
	}
	
	public void setMyRecord(int mr)
	{
		my_record = mr;
	}
	
	public int getMyRecord()
	{
		return my_record;
	}
}
