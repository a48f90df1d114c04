using UnityEngine;

//地图传送
public class UIMapTransmit : UIWindow
{

}
