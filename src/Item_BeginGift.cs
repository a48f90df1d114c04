/*
 * Shows one day's entry in a daily gift list and lets the player pick it. ShowGiftInfo activates
 * the row and caches its child widgets once through Init. It then fills the day label, best-goods
 * icon, name and claim marks from the config entry and the server message. OnClick publishes the
 * row's day into UIBeginGift.nowShowDay, and CheckMe highlights the row whose day matches the
 * selected one.
 */
using UnityEngine;

public class Item_BeginGift : MonoBehaviour
{
  private bool bInit = false;
  private UILabel labDay;
  private UILabel labGName;
  private Item_Good goods;
  private GameObject alreadyGet;
  private GameObject objCheck;
  private GameObject redTip;
  /// <summary>
  /// Stays 0 until ShowGiftInfo copies the message's day, so OnClick ignores rows that were never
  /// filled.
  /// </summary>
  public int dayID = 0;

  void Init()
  {
    if (bInit)
      return;
    bInit = true;

    labDay = transform.FindChild("Lab_day").GetComponent<UILabel>();
    labGName = transform.FindChild("Lab_GName").GetComponent<UILabel>();
    goods = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
    objCheck = transform.FindChild("Check").gameObject;
    alreadyGet = transform.FindChild("AlreadyGet").gameObject;
    redTip = transform.FindChild("RedTip").gameObject;
  }

  public void OnClick()
  {
    if(dayID > 0)
    {
      UIBeginGift.nowShowDay = dayID;
    }
  }
  public void CheckMe(int cID)
  {
    // The check object is cached only by Init, so calls made before the first ShowGiftInfo do
    // nothing.
    if (bInit)
    {
      objCheck.SetActive(cID == dayID);
    }
  }
  public void ShowGiftInfo(BGiftDayInfo info, NewAreaGiftInfo msgInfo, int cID)
  {
    gameObject.SetActive(true);
    Init();
    dayID = msgInfo.dayid;
    // State 1 shows the already-claimed mark and state 0 the red tip; any other state shows
    // neither.
    alreadyGet.SetActive(msgInfo.state == 1);
    redTip.SetActive(msgInfo.state == 0);
    labDay.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(190602), msgInfo.dayid);
    goods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info.BestGoodsID),0);
    labGName.text = UnitySingleton<GoodsManager>.Instance.GetGoodsName((uint)info.BestGoodsID);
    CheckMe(cID);
  }

  public void Hide()
  {
    gameObject.SetActive(false);
  }
}
