/*
 * Holds auto-fight toggles: auto reborn and gem use start off, team agreement starts on.
 */
using UnityEngine;

public partial class AutoFightSetting
{
    public bool AutoReborn = false;
    public bool UseGem = false;
    public bool agreeTeam = true;
    public AutoFightSetting()
    {
    }
}
