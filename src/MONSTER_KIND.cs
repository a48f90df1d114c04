/// <summary>
/// Monster kinds: None to EMo are 0 to 11, then 14 to 18, with Other at 99.
/// </summary>
public enum MONSTER_KIND
{
    None,
    DiJing,
    YuanSu,
    RenMa,
    RenLei,
    ShouRen,
    AiRen,
    JingLing,
    NaJia,
    ChongZu,
    WangLing,
    EMo,
    ShangDui = 14,
    Building = 15,
    ZhiWu = 16,
    JiXie = 17,
    YeShou = 18,
    Other = 99
}
