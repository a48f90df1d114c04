using UnityEngine;

//================================UIFriend
//类型：UI控件
//类名
public class UIFriend : MonoBehaviour
{


}
