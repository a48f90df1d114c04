using UnityEngine;



//================================Item_Friend
//类型：UI控件
//类名
public class Item_Friend : MonoBehaviour
{
}
