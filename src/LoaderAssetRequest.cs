/*
 * Declares the load-progress states and the callback signatures invoked when loads finish,
 * covering bundle load operations, text assets, pooled objects, sounds, UI, effects and equipment
 * lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Load progress, implicitly numbered 0 to 2 in the order None, Loading, Finish.
/// </summary>
public enum LoadModel
{
    None, 
    Loading,
    Finish
}

public delegate void LoadedCommonHander(AssetBundleLoadAssetOperation request, object obj);
public delegate void LoadedHander(AssetBundleLoadAssetOperation request);
public delegate void LoadedHanderEquip(List<EquipInfo> equips);
/// <summary>
/// Passes the pool name and a Destory flag alongside the finished operation.
/// </summary>
public delegate void LoadedHanderPool(AssetBundleLoadAssetOperation poolRequest, string poolName, bool Destory);
public delegate void LoadedHanderSound(AssetBundleLoadAssetOperation soundRequest, string SoundName, bool bLoop, bool Force);
public delegate void LoadedHanderTextAsset(TextAsset textAsset);
public delegate void LoadedHanderTextAssetWithName(TextAsset textAsset, string fileName);
/// <summary>
/// UI callbacks carry a UI id and a sound id together with the request.
/// </summary>
public delegate void LoadedHanderUI(AssetBundleLoadAssetOperation uirequest, int uiID, int soundID);
public delegate void LoadedHanderUIEffect(AssetBundleLoadAssetOperation request, int EffectType);
public delegate void LoadedHander_LoadAllAsset(UnityEngine.Object[] oo);
public delegate void LotteryButtonContinue(byte lotteryType, int actionType);
