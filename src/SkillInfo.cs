/// <summary>
/// 技能信息
/// </summary>
using UnityEngine;

public class SkillInfo
{
    public int SkillID;                 //在SKillTable中的技能ID
    public int SkillLv;                 //lv>0,能使用
    public int costMp;                  //消耗的魔法值
    public int SkillCoolDownTime;       //技能冷却时间 单位：ms
    public ulong SkillLastTime;         //技能使用时间 单位：s
    public int nChargeCount;            //当前技能充能数量
    public ulong nLastChargeTime;       //上次技能充能时间 单位：s
    public int chargeCD;                //技能充能冷却时间 单位：ms
    private ulong _SAutoCD;

    /// <summary>
    /// costMp and the charge fields are not set here and keep their default of zero.
    /// </summary>
    public SkillInfo()
    {
        SkillID = 0;
        SkillLv = 0;
        SkillCoolDownTime = 0;
        SkillLastTime = 0;
    }

    public ulong SkillAutoCoolDownTime
    {
        get
        {
            // A loaded value of zero counts as not cached, so the lookup repeats on each read.
            if (_SAutoCD > 0)
                return _SAutoCD;

            // With no valid SkillID the result is 0 and nothing is cached. A later read after
            // SkillID is set will load the real value.
            if (SkillID > 0)
            {
                _SAutoCD = UnitySingleton<DataManager>.Instance.GetSkillAutoCDTime(SkillID);
                return _SAutoCD;
            }

            else
                return 0;
        }
    }
}
