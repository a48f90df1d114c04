/// <summary>
/// Plain data holders with public fields for tank state and position, crystal-war team names, and
/// trade-board messages.
/// </summary>
public class TankInfo
{
    public uint id;
    public int state;
    public float posX;
    public float posY;
}

public class CrystalWar
{
    public int team;
    public string name;
}

public class TradeBoardInfo
{
    public uint msgid;
    public uint roleid;
    public string rolename;
    public string msg;
    public uint time;
}
