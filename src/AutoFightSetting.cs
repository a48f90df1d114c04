using UnityEngine;

public partial class AutoFightSetting
{
    public bool bSkillPrior = false;  //技能优先
    /// <summary>
    /// The code only shows these as percentage thresholds used for potions; which threshold each
    /// slot holds is not shown here.
    /// </summary>
    public int[] nPotionlv = { 95, 95, 30, 20 }; //血蓝药水的使用，按百分比的时候使用.
    public bool[] isUsePotion = { true, true };
    public bool[] EnableUsePotion = { true, true, true };
    public int[] CacheNum = { 0, 0, 0, 0 };
    public int[] CachePetNum = { 0, 0, 0, 0 };
    /// <summary>
    /// Zero or less turns the limit off.
    /// </summary>
    public int nConsumeMax = 0; //攻击怪物消耗药水数限制（大于0才开启该功能）
    public bool bEnableAutoAttack = false;  //打怪吃药
    public bool bEnableAutoPickUp = false;  //寻路拾取
    public int nEunmyQualityType = 7;           //自动掠夺优先的敌人的类型（1非常高 2.高 3.低 4.非常低）
    public int nDisTance = 12; //寻路的范围
    public int nAutoType = 1; //打野类型（1，攻击野外角色 2.精英伙伴野外 3.其他野外 4.攻击指定角色
    public bool bEnableAutoFightOther = false;          //打野开关
    public int Warning = 0; //安全模式 0:普通紧张
    public bool isUpdateSetting = false;
}
