/// <summary>
/// 完整的角色信息，包括自己的
/// </summary>
public class UIRoleInfo : UIWindow
{

}
