/*
 * Turns presses in the map scene into world interactions. OnPress casts a ray from the touch point
 * against the Monster, Walk, Player and Building layers and sorts the hits by layer. It then acts
 * on one target by priority: another player, then a clickable monster, then a building, then
 * ground to walk to. OnMonster, OnPlayer and OnWalk carry out each case through the UI, player,
 * building, network and effect managers.
 */
using UnityEngine;

public class UIOther : MonoBehaviour
{
    Ray ray;
    RaycastHit[] hits;
    Transform clickTran;
    /// <summary>
    /// Bitmask of the four layers, built in Awake from their names.
    /// </summary>
    int mask;
    
    
    int MonsterType;
    int BuildingType;
    int WalkType;
    int PlayerType;
    Vector3 hitPoint = Vector3.zero;

    /// <summary>
    /// Maximum ray length in world units.
    /// </summary>
    float dist = 100f;
    bool havePlayer = false;
    bool haveBuild = false;
    bool haveMonster = false;
    int hitReturnIndex = 0;
    int hitReturnIndex_B = 0;
    int hitReturnIndex_M = 0;
    Vector3 walkP = Vector3.zero;

    void Awake()
    {
        dist = 100f;
        MonsterType = LayerMask.NameToLayer("Monster");
        WalkType = LayerMask.NameToLayer("Walk");
        PlayerType = LayerMask.NameToLayer("Player");
        BuildingType = LayerMask.NameToLayer("Building");
        // Each layer index becomes one bit. For example, layers 8 and 9 would give 256 | 512 =
        // 768.
        mask = 1 << MonsterType | 1 << WalkType | 1 << PlayerType | 1 << BuildingType;
    }

    public void OnPress(bool pressed)
    {
        if (SceneManager.CurClientSceneType != ClientSceneType.SCENE_MAP)
        {
            return;
        }

        // Only the press-down edge is handled; the release call returns here.
        if (pressed == false)
            return;

        if (Camera.main == null)
            return;

        if (MyScriptController.startScript)
            return;


        // UICamera.currentTouch is the touch NGUI is dispatching, so the ray starts at the pressed
        // screen point.
        ray = Camera.main.ScreenPointToRay(UICamera.currentTouch.pos);

        hits = null;

        hits = Physics.RaycastAll(ray, dist, mask);
        
        walkP = Vector3.zero;
        havePlayer = false;
        haveMonster = false;
        haveBuild = false;
        hitReturnIndex = 0;
        hitReturnIndex_M = 0;
        bool haveWalk = false;
        // Physics.RaycastAll returns hits in no guaranteed order, so "first" and "last" below mean
        // position in the array, not distance.
        if (hits != null && hits.Length > 0)
        {
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider == null)
                    continue;

                string lN = LayerMask.LayerToName(hits[i].collider.transform.gameObject.layer);
                if (lN == "Monster")
                {
                    Monster monSter = hits[i].collider.transform.GetComponent<Monster>();
                    if (monSter == null)
                        continue;

                    if (monSter.m_MonsterType == (uint)Monster.ENMONSTERTYPE.Other)
                        continue;

                    if (monSter.MonsterCannotClick)
                        continue;

                    // A later qualifying monster overwrites this index, so the last one in the
                    // array is chosen.
                    haveMonster = true;
                    hitReturnIndex_M = i;
                }
                else if (lN == "Player")
                {
                    // Only the first non-main player is kept; the local player is skipped and
                    // cannot be selected this way.
                    if (!havePlayer)
                    {
                        Player player = hits[i].collider.transform.GetComponent<Player>();
                        if (player == null)
                            continue;
                        if (player.IsMain)
                            continue;

                        havePlayer = true;
                        hitReturnIndex = i;
                    }


                }
                else if (lN == "Walk")
                {
                    // Keeps the highest ground point hit; a zero vector counts as no point stored
                    // yet.
                    if (walkP.Equals(Vector3.zero))
                        walkP = hits[i].point;
                    else if (walkP.y < hits[i].point.y)
                        walkP = hits[i].point;
                    haveWalk = true;
                }
                else if (lN == "Building")
                {
                    haveBuild = true;
                    // As with monsters, the last building in the array wins.
                    hitReturnIndex_B = i;
                }


            }

            // When several layers are hit, the priority is player, then monster, then building,
            // then ground. Only a press that hits none of the others moves the character.
            if (havePlayer)
            {
                OnPlayer(hits[hitReturnIndex].collider.transform.GetComponent<Player>());
            }
            else if (haveMonster)
            {
                OnMonster(hits[hitReturnIndex_M].collider.transform.GetComponent<Monster>());
            }
            else if (haveBuild)
            {
                UnitySingleton<BuildingManager>.Instance.OnBuilding(hits[hitReturnIndex_B].collider.transform.GetComponent<Building>());
            }
            else if (haveWalk)
            {
                OnWalk(walkP);
            }
        }

    }

    void OnMonster(Monster m)
    {
        Monster.ENMONSTERTYPE emMType = (Monster.ENMONSTERTYPE)m.m_MonsterType;

        // Environment objects and Other types only hide the NPC head display.
        if (emMType == Monster.ENMONSTERTYPE.EEMTYPE_ENVOBJECT || emMType == Monster.ENMONSTERTYPE.Other)
        {
            UnitySingleton<UIManager>.Instance.HideNPCHead();
        }
        else if (emMType == Monster.ENMONSTERTYPE.EEMTYPE_FUNCTION || emMType ==Monster.ENMONSTERTYPE.EEMTYPE_GATHERNPC)
        {
            // Function and gathering NPCs farther than 4 units away are selected and walked to,
            // using the main player's tragetquest target data. Within 4 units the touch goes
            // straight to NetManager.TouchNPC.
            if (Vector3.Distance(m.GetPosition(), UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition()) > 4)
            {
                UnitySingleton<UIManager>.Instance.OnSelectObj(m);

                Player player = PlayerManager.Instance.MainPlayer;
                if (player != null)
                {
                    player.tragetquest.SetTargetInfo(m.OrgName, SceneManager.CurMapID, m.GetPosition(), 1, 0, 0, m.ID, player.tragetquest.RoomFind);
                    player._FindRole(false);
                }
            }
            else
            {
                UnitySingleton<NetManager>.Instance.TouchNPC(m, false, string.Empty);
            }
        }
        else
        {
            // Any other monster type is only selected.
            UnitySingleton<UIManager>.Instance.OnSelectObj(m);
        }

    }

    void OnPlayer(Player p)
    {
        if (!p.IsMain)
        {
            UnitySingleton<UIManager>.Instance.OnSelectObj(p);

            // A selected statue also triggers StatueTalk.
            if (UnitySingleton<UIManager>.Instance.SelectObject.isStatue)
            {
                UnitySingleton<UIManager>.Instance.StatueTalk();
            }
        }
    }

    void OnWalk(Vector3 pos)
    {

        if (UIBottom_new.bShowRBtnlist)
        {
            UIBottom_new.bRefreshRoleBtn = true;//与技能列表同步刷新
        }
        // When a MainBuilding is set, the move goes to it instead of to the main player.
        if (UnitySingleton<BuildingManager>.Instance.MainBuilding != null)
        {
            if (UnitySingleton<BuildingManager>.Instance.MainBuilding.IsFindWay)
                UnitySingleton<BuildingManager>.Instance.MainBuilding.StopFindWay();
            // The previous walk marker at walkEffectIndex is removed before a new one is played
            // 0.1 units above the ground point.
            UnitySingleton<EffectManager>.Instance.DestroyEffectInIndex(UnitySingleton<UIManager>.Instance.walkEffectIndex);
            UnitySingleton<EffectManager>.Instance.PlaySimplePoint(2002, pos + 0.1f * Vector3.up, 1f, false,1);
            UnitySingleton<BuildingManager>.Instance.MainBuilding.SetMoveEndPoint(pos);
        }
        else if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            // Gauge actions, pathfinding and auto fight or auto move are stopped before the manual
            // move target is set.
            if (PlayerManager.Instance.MainPlayer.RState == RoleState.STATE_GUAGE|| PlayerManager.Instance.MainPlayer.RState == RoleState.STATE_NEWGUAGE)
            {
                 PlayerManager.Instance.MainPlayer.StopAction();
            }
            if (PlayerManager.Instance.MainPlayer.IsFindWay)
                PlayerManager.Instance.MainPlayer.StopFindWay();

            if (PlayerManager.Instance.MainPlayer.bAutoFight || PlayerManager.Instance.MainPlayer.bAutoMove)
            {
                PlayerManager.Instance.MainPlayer.SetAutoFight(false, true);
            }
            UnitySingleton<EffectManager>.Instance.DestroyEffectInIndex(UnitySingleton<UIManager>.Instance.walkEffectIndex);
            UnitySingleton<EffectManager>.Instance.PlaySimplePoint(2002, pos + 0.1f * Vector3.up, 1f, false,1);
            PlayerManager.Instance.MainPlayer.SetMoveEndPoint(pos, string.Empty, false, false);
        }

        // Cleared after any walk press, whether the building, the player or neither moved.
        UnitySingleton<DataManager>.Instance.bNomalSkill = false;

    }



}
