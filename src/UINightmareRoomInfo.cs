/*
 * Lists a stage's kill targets as two aligned text columns, names and now/target counts, built
 * from updates passed to SetData. Each update is keyed by a type id and carries a packed number
 * whose ten-thousands part is the stage. A change of stage clears all stored targets. Once the
 * counts of distinct type ids, string ids and stored values agree, both labels are rebuilt in
 * first-seen order. Drag scrolling is enabled only when the content is taller than the panel's
 * clip region.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINightmareRoomInfo : UIWindow {
    bool bInit = false;

    UILabel MonsterName;
    UILabel MonsterNum;
    int curStage = 0;
    UIPanel Panel;
    GameObject Table;

    Vector3 stratpos;
    Vector4 stratclip;

    /// <summary>
    /// Latest packed value per type id. StrId and TypeId keep first-seen order and are paired by
    /// index when drawing.
    /// </summary>
    Dictionary<int, int> TargetValue = new Dictionary<int, int>();

    List<int> StrId = new List<int>();
    List<int> TypeId = new List<int>();
    
    void InitCompent()
    {
        if (bInit)
        {
            return;
        }

        Panel = transform.FindChild("PanelInfo").GetComponent<UIPanel>();
        Table = Panel.transform.FindChild("Table").gameObject ;
        MonsterName = Table.transform.FindChild("monster").GetComponent<UILabel>();
        MonsterNum  = Table.transform.FindChild("monsternum").GetComponent<UILabel>();
        // The start position and clip are captured once so Show can restore them after scrolling.
        stratpos = Panel.transform.localPosition;
        stratclip = Panel.baseClipRegion;
        bInit = true;
    }

    public void SetData(int typeid,int strid, int num)
    {
        InitCompent();

        // The stage is num / 10000, e.g. 21205 gives stage 2.
        int stage = num / 10000;
        if (stage != curStage)
        {
            curStage = stage;
            TargetValue.Clear();

            StrId.Clear();
            TypeId.Clear();

            MonsterName.text = string.Empty;
            MonsterNum.text = string.Empty;
        }


        if (!TargetValue.ContainsKey(typeid))
        {
            TargetValue.Add(typeid, num);
        }
        else 
        { 
            TargetValue[typeid] = num; 
        }

        if (!StrId.Contains(strid))
        {
            StrId.Add(strid);
        }

        if (!TypeId.Contains(typeid))
        {
            TypeId.Add(typeid);
        }
        // Drawing waits until all three collections have the same size. If a string id was already
        // seen under another type id, the labels stay unchanged.
        if (TargetValue.Count == TypeId.Count && TargetValue.Count == StrId.Count)
        {
            MonsterName.text = string.Empty;
            MonsterNum.text = string.Empty;
            for (int i = 0; i < TypeId.Count; i++)
            {
                // Decodes the lower four digits, e.g. 21205 % 10000 = 1205, so the target is 1205
                // / 100 = 12 and the current count is 1205 % 100 = 5.
                int target = TargetValue[TypeId[i]] % 10000 / 100;
                int now = TargetValue[TypeId[i]] % 10000 % 100;
                string numstr = string.Empty;
                string namestr = string.Empty;

                // Met targets are wrapped in NGUI color tags [00ff00]...[-] so both columns show
                // them green.
                if (now >= target)
                {
                    numstr = "[00ff00]" + now.ToString() + "/" + target.ToString() + "[-]" + "\n";
                    namestr = "[00ff00]" + UnitySingleton<DataManager>.Instance.GetString(StrId[i]) + "[-]" + "\n";
                }
                else
                {
                    numstr = now.ToString() + "/" + target.ToString() + "\n";
                    namestr = UnitySingleton<DataManager>.Instance.GetString(StrId[i]) + "\n";
                }
                MonsterNum.text += numstr;
                MonsterName.text += namestr;
            }
        }
        // Refits a collider to the table's content and compares its height with the panel's clip
        // height to decide whether dragging is needed.
        NGUITools.AddWidgetCollider(Table);
        if (Table.GetComponent<BoxCollider>().size.y <= Panel.finalClipRegion.w)
        {
            Table.GetComponent<UIDragScrollView>().enabled = false;
        }
        else
        {
            Table.GetComponent<UIDragScrollView>().enabled = true;
        }
    }

    /// <summary>
    /// Restores the captured panel position and clip and zeroes curStage, so the next SetData with
    /// any stage other than 0 clears old targets.
    /// </summary>
    public override void Show()
    {
        base.Show();
        InitCompent();
        MonsterName.text = string.Empty;
        MonsterNum.text = string.Empty;
        curStage = 0;
        Panel.transform.localPosition = stratpos;
        Panel.baseClipRegion = stratclip;
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void ShowRoomInfoUI( bool bshow)
    {
        if(bshow ){
            Show();
        }
        else
        {
            Hide();
        }
    }
}
