/// <summary>
/// Base action IDs of a role's animator (AnimationController.Play). Role plays 100/102 to stand and
/// run and 101/103 for the same in its combat stance; Player names them here.
/// </summary>
public enum ActionList
{
    Wait = 100,
    WaitBattle = 101,
    Run = 102,
    RunBattle = 103,
}
