/*
 * Arena info panel with a reward tab and a score tab in one window. Init caches the ten reward
 * rows and both tab roots. InitScore caches the seven score icons the first time the score tab
 * opens. Reward rows are filled from config only on the first Show; later Shows and tab clicks
 * just toggle which root is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIArena_Reward : MonoBehaviour {

    bool bInit = false;
    bool bInitScore = false;
    bool bInitReward = false;

    GameObject objReward;
    GameObject objScore;

    UISprite[] sprList = new UISprite[7];

	Item_ArenaReward[] List = new Item_ArenaReward[10];

	public UIArena_Reward()
	{
	}

    void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;
        for (int i = 0; i < 10; i++)
        {
            // Row children are numbered from 1, so index 0 is "Reward/Item_Reward1".
            List[i] = transform.FindChild("Reward/Item_Reward" + (i + 1)).GetComponent<Item_ArenaReward>();
        }

        objReward = transform.FindChild("Reward").gameObject;
        objScore = transform.FindChild("Score").gameObject;
    }

    void InitScore()
    {
        if (bInitScore)
        {
            return;
        }

        bInitScore = true;
        for (int i = 0; i < 7; i++)
        {
            sprList[i] = transform.FindChild("Score/Icon" + (i + 1)).GetComponent<UISprite>();
        }

        // Icons are set only when the config holds exactly 7 levels, and in reverse order: level
        // entry 0 goes to Icon7 and entry 6 to Icon1.
        if (UnitySingleton<DataManager>.Instance.arenaConfig.arenaLevel.arenaLevelList.Count == 7)
        {
            for (int i = 0; i < UnitySingleton<DataManager>.Instance.arenaConfig.arenaLevel.arenaLevelList.Count; i++)
            {
                sprList[6-i].spriteName = UnitySingleton<DataManager>.Instance.arenaConfig.arenaLevel.arenaLevelList[i].icon;
            }
        }
    }

    public void Show()
    {
        Init();

        gameObject.SetActive(true);
        objReward.SetActive(true);
        objScore.SetActive(false);
        // Rows keep their first fill, so reopening only resets the tab visibility above. Config
        // entry i fills Item_Reward(i+1).
        if (bInitReward)
        {
            return;
        }

        ArenaRewardSet RewardSet = UnitySingleton<DataManager>.Instance.arenaConfig.arenaReward;
        for (int i = 0; i < RewardSet.arenaRewardList.Count; i++)
        {
            List[i].SetData(RewardSet.arenaRewardList[i]);
        }
        bInitReward = true;
    }

    void ShowScore()
    {
        objScore.SetActive(true);
        InitScore();
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Reward":
                objReward.SetActive(true);
                objScore.SetActive(false);
                break;
            case "Btn_Score":
                objReward.SetActive(false);
                ShowScore();
                break;
            case "Btn_Close":
                // Resetting the reward toggle before closing keeps the button state in line with
                // Show, which always opens on the reward tab.
                transform.FindChild("Btn_Reward").GetComponent<UIToggle>().Set(true);
                gameObject.SetActive(false);
                break;
        }
    }
}
