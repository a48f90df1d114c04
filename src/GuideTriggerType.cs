/// <summary>
/// Guide triggers: OtherGuide to TaskFail are 0 to 4, then AcceptTask jumps to 6, so 5 is
/// unassigned and the rest run 7 to 10.
/// </summary>
public enum GuideTriggerType
{
	OtherGuide,
	TaskAccept,
	TaskComplete,
	TaskRunning,
	TaskFail,
	AcceptTask = 6,
	FinishTask,
	FinishTaskReally,
	Level,
	TaskEndPoint,
}
