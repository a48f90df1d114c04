/*
 * Keeps live pets in a dictionary keyed by pet ID and tracks the main player's pet separately.
 * CreatePet takes an empty object from the pool, attaches a Pet, runs Init and then SetBaseInfo,
 * and registers the pet through AddPet. FindPetMaster later attaches an owner that had not loaded
 * when its pet arrived. Pets leave through DelPet, which an ownerless pet calls on itself, or
 * through RemoveAll. The login preview pet lives outside the dictionary and is rebuilt only when
 * its model ID or scale changes.
 */
using System.Collections.Generic;

public class PetManager : UnitySingleton<PetManager>, IManager
{
    #region 属性字段

    /// <summary>
    /// Created by Init, which must run before any other member that touches the dictionary.
    /// </summary>
    Dictionary<uint, Pet> pets;

    Pet mainPet;

    Pet loginPet;

    uint loginpetid;

    float loginpetscale;
    #endregion

    #region 方法

    public bool Init()
    {
        pets = new Dictionary<uint, Pet>();
        return true;
    }

    public bool MainPlayerHavePet()
    {
        return mainPet != null;
    }

    public void FindPetMaster(Player p)
    {
        // Looks up the pet recorded on the player and binds it only when NeedSetPet agrees.
        Pet pet = GetPetByID(p.petShowData.PetID);
        if (pet != null && pet.NeedSetPet(p.ID))
        {
            pet.SetMaster(p);
        }
    }

    public void HIdeAllPet()
    {
        // Destroys every pet rather than only hiding it.
        RemoveAll();
    }

    public Pet GetMianPlayerPet()
    {
        if (mainPet != null)
            return mainPet;
        return null;
    }

    public Pet GetPetByID(uint petID, bool showLog = false)
    {
        if (pets.ContainsKey(petID))
            return pets[petID];
        if (showLog && LOG.LogError)
            UnityEngine.Debug.LogError("Not found this pet by id:" + petID);
        return null;
    }

    /// <summary>
    /// Every pet is destroyed before the dictionary is emptied; mainPet is cleared as well.
    /// </summary>
    public void RemoveAll()
    {
        lock (pets)
        {
            foreach (Pet p in pets.Values)
                p.Death();
        }
        pets.Clear();
        mainPet = null;
    }

    public void DelPet(uint pID)
    {
        if (pets.ContainsKey(pID))
        {
            pets[pID].Death();

            // Clears the main pet reference when the removed pet was the main player's.
            if (pets[pID].IsMainsPet)
                mainPet = null;

            pets.Remove(pID);
        }
    }

    public Dictionary<uint, Pet> GetAllPet()
    {
        // Returns the live dictionary, so callers see and can alter the manager's own entries.
        return pets;
    }

    public void ReSetPetModel()
    {
        foreach(Pet p in pets.Values)
        {
            p.SetModelShow();
        }
    }

    /// <summary>
    /// 显示隐藏宠物
    /// </summary>
    /// <param name="bshow"></param>
    public void ShowAllPet(bool bshow)
    {
        foreach (Pet p in pets.Values)
        {
            // Toggles whole GameObjects, independent of the per-model rule in SetModelShow.
            p.gameObject.SetActive(bshow);
        }
    }

    public void AddPet(uint id, Pet p)
    {
        if (p == null)
        {
            if (LOG.LogError)
                UnityEngine.Debug.LogError("this monster is null");
            return;
        }
        // A duplicate ID keeps the first pet and only logs; mainPet is set only when a new main
        // player's pet is registered.
        if (!pets.ContainsKey(id))
        {
            pets.Add(id, p);
            if (p.IsMainsPet)
                mainPet = p;
        }
        else if (LOG.Log)
        {
            UnityEngine.Debug.LogWarning("has been add this pet, id: " + p.ID);
        }

    }

    public bool InPetList(uint petID)
    {
        if (pets.ContainsKey(petID))
            return true;
        return false;
    }

    public void ResetHeadShow()
    {
        foreach (Pet p in pets.Values)
        {
            p.SetNameShow(true);
        }
    }

    public void UpdatePet(uint pID, Player player)
    {
        if (InPetList(pID))
        {
            GetPetByID(pID).UpdateInfo(player.petShowData);
        }
    }

    public void CreatePet(uint PetID, byte[] data)
    {
        if (!InPetList(PetID))
        {
            UnityEngine.GameObject g_p_obj =   UnitySingleton<PoolManager>.Instance.GetPool("empobj").GetObject();
            g_p_obj.transform.parent = App.DynamicObject.transform;
            g_p_obj.name = "Pet_" + PetID;
            g_p_obj.layer = UnityEngine.LayerMask.NameToLayer("Pet");
            Pet p = g_p_obj.AddComponent<Pet>();
            // Init comes first so the Pet is set up as a pet role before its header is read.
            p.Init(PetID);
            p.SetBaseInfo(data);
            AddPet(PetID, p);
            p = null;
        }
    }

    public void CreatePetModelLogin(uint id, uint modelID, float scale)
    {
        // The same nonzero model and scale as the current preview skip rebuilding; for example,
        // two calls with model 7 and scale 1 build it once.
        if(loginpetid == modelID && loginpetscale == scale && modelID != 0)
            return;
        ClearLoginPet();
        // Model 0 only clears the existing preview.
        if(modelID == 0)
            return;
        loginpetid = modelID;
        loginpetscale = scale;
        UnityEngine.GameObject g_p_obj =   UnitySingleton<PoolManager>.Instance.GetPool("empobj").GetObject();
        g_p_obj.transform.parent = App.DynamicObject.transform;
        g_p_obj.name = "Pet_" + id;
        g_p_obj.layer = UnityEngine.LayerMask.NameToLayer("Pet");
        Pet p = g_p_obj.AddComponent<Pet>();
        p.Init(id);
        p.GraphicsID = (int)modelID;
        p.fScale = scale;
        // Marking it as a login pet lets SetModelShow display it with no owner.
        p.SetLoginPet(true);
        p.CreateModel();                    
        g_p_obj.SetActive(true);
        g_p_obj.transform.localPosition = new UnityEngine.Vector3(4.2f, 1.24f, 4.2f);
        g_p_obj.transform.localRotation = UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(0, -156f, 0));
        loginPet = p;
        p = null;
    }

    public void ClearLoginPet()
    {
        // Resetting the cached model and scale makes the next CreatePetModelLogin call build
        // again.
        loginpetid = 0;
        loginpetscale = 0;
        if (loginPet != null)
        {
            loginPet.Death();
            loginPet = null;
        }
    }
    
    #endregion
}
