/*
 * Game-time messages: TimerUserCmd fixes byCmd to the timer command, and each subclass sets
 * byParam to its subcommand and adds its payload. RequestUserGameTimeTimerUserCmd carries no
 * fields, while the other two carry a 64-bit game time.
 */
using System;

public class TimerUserCmd : NullUserCmd
{
    public TimerUserCmd()
    {
        byCmd = (byte)TIMER_USERCMD._TIMER_USERCMD;
    }
}

public class GameTimeTimerUserCmd : TimerUserCmd
{
    [MemberAttribute(0)]
    public UInt64 qwGameTime;     //游戏世界服务器启动开始的时间间隔（以游戏时间计算）
    [MemberAttribute(1)]
    public UInt32 dwTempID;   //同步游戏时间临时ID

    /// <summary>
    /// dwTempID is not set here and stays 0 until filled.
    /// </summary>
    public GameTimeTimerUserCmd()
    {
        byParam = (byte)TIMER_USERCMD_SUB.GAMETIME_TIMER_USERCMD_PARA;
    }
}

public class RequestUserGameTimeTimerUserCmd : TimerUserCmd
{
    public RequestUserGameTimeTimerUserCmd()
    {
        byParam = (byte)TIMER_USERCMD_SUB.REQUEST_USERGAMETIME_TIMER_USERCMD_PARA;
    }
}

public class UserGameTimeTimerUserCmd : TimerUserCmd
{
    [MemberAttribute(0)]
    public UInt64 qwGameTime;     //游戏世界服务器启动开始的时间间隔（以游戏时间计算）

    public UserGameTimeTimerUserCmd()
    {
        byParam = (byte)TIMER_USERCMD_SUB.USERGAMETIME_TIMER_USERCMD_PARA;
    }
}
