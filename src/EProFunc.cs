/// <summary>
/// Function-limit id (DataManager.FunctionCanUse) of the relic (圣物) system. It appears nowhere as a
/// number; 131 is used by no other caller.
/// </summary>
public enum EProFunc
{
    EPF_SHENGWU = 131,
}
