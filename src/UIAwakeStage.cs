/*
 * Lists the steps of the awakening stage named by the static wantStage and shows details for one
 * step. Callers set wantStage before opening; Hide resets it to 0, and with 0 the info panel is
 * hidden and no list is built. ShowInfo rebuilds the step buttons from the Stage template, naming
 * each "Stage_" plus its ID, then picks the player's stored step when wantStage is the next stage,
 * or else step 1. Clicking a button parses its ID and shows that step.
 */
using System;
using UnityEngine;

public class UIAwakeStage : UIWindow
{
    bool bInit = false;
    public static int wantStage = 0;
    UIGrid grid;
    GameObject Stage;
    GameObject Check;
    UILabel labName;
    UILabel labDes;
    UILabel labQuest;
    UILabel labGoodsName;
    Item_Good goods;
    OccstageupStageInfo nowStepInfo;
    public override void Show()
    {
        Init();
        ShowInfo();
        base.Show();
    }

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        grid = transform.FindChild("Panel/Grid").GetComponent<UIGrid>();
        Check = transform.FindChild("Panel/bg").gameObject;
        Stage = transform.FindChild("Stage").gameObject;
        Transform objInfo = transform.FindChild("Info");
        labName = objInfo.FindChild("Lab_Name").GetComponent<UILabel>();
        labDes = objInfo.FindChild("Lab_Des").GetComponent<UILabel>();
        labQuest = objInfo.FindChild("Lab_Quest").GetComponent<UILabel>();
        labGoodsName = objInfo.FindChild("Lab_GoodsName").GetComponent<UILabel>();
        goods = objInfo.FindChild("Goods").GetComponent<Item_Good>();
        
    }

    void ShowInfo()
    {
        if (wantStage == 0)
        {
            transform.FindChild("Info").gameObject.SetActive(false);
            return;
        }
        nowStepInfo = DataManager.Instance.GetAwakeStepInfo(wantStage);
        // Each child is detached before Destroy so childCount drops at once; Destroy alone is
        // deferred and this loop would never end.
        while (grid.transform.childCount > 0)
        {
            Transform old = grid.transform.GetChild(0);
            old.parent = null;
            GameObject.Destroy(old.gameObject);
        }
        for (int i = 0; i < nowStepInfo.occstageupStepList.Count; i++ )
        {
            GameObject go = GameObject.Instantiate(Stage.gameObject);
            go.transform.parent = grid.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.name = "Stage_" + nowStepInfo.occstageupStepList[i].ID;
            go.transform.FindChild("Label_name").GetComponent<UILabel>().text = string.Format(DataManager.Instance.GetString(530825) , nowStepInfo.occstageupStepList[i].ID);
            go.SetActive(true);
        }
        grid.Reposition();
        int step = 0;
        // Progress is shown only for the next stage: OccStage 2 and wantStage 3 read the stored
        // step, any other stage leaves 0, shown as step 1.
        if (PlayerManager.Instance.MainPlayer.OccStage + 1 == wantStage)
        {
            step = PlayerManager.Instance.MainPlayer.GetIntData("OccStageStep");
        }
        
        ShowStepInfo(step);
    }

    void ShowStepInfo(int step)
    {
        // Step 0 means no progress and is shown as the first step.
        if (step == 0)
            step = 1;
        // The check marker sits at the chosen button's position offset by (-200, 144).
        Check.transform.localPosition = grid.transform.FindChild("Stage_" + step).localPosition + new Vector3(-200 , 144 , 0);
        OccstageupStepInfo info = nowStepInfo.GetStepInfoByID(step);
        if(info == null) 
        {
            transform.FindChild("Info").gameObject.SetActive(false);
            return;
        }
        transform.FindChild("Info").gameObject.SetActive(true);
        labName.text = DataManager.Instance.GetString(info.nameDes);
        labDes.text = DataManager.Instance.GetString(info.InfoDes);
        labQuest.text = DataManager.Instance.GetString(info.QuestDes);
        // GoodsID 0 means the step needs no item, so the label is cleared and the icon hidden.
        if (info.GoodsID == 0)
        {
            labGoodsName.text = string.Empty;
            goods.gameObject.SetActive(false);
        }
        else
        {
            labGoodsName.text = string.Format(DataManager.Instance.GetString(530826), GoodsManager.Instance.GetGoods(info.GoodsID).GetName());
            goods.SetData(GoodsManager.Instance.GetGoods(info.GoodsID), 0);
            goods.gameObject.SetActive(true);
        }
    }

    public override void Hide()
    {
        // Resetting means a later opening without a chosen stage shows no info.
        wantStage = 0;
        base.Hide();
    }

    public void _OnClick(string name)
    {
        if (name.StartsWith("Stage"))
        {
            // "Stage_4" splits into "Stage" and "4", giving step 4.
            string[] Msg = name.Split(new char[1] { '_' });
            int id = int.Parse(Msg[1]);
            ShowStepInfo(id);
        }
    }
}
