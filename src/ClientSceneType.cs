/// <summary>
/// Kind of the loaded scene, from its name (Helper.GetClientSceneType).
/// </summary>
public enum ClientSceneType
{
    SCENE_START,
    SCENE_LOADING,
    SCENE_LOGIN,
    SCENE_MAP,
    SCENE_RESTART,
}
