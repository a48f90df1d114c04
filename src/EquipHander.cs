/*
 * Declares a callback type that receives a list of loaded Unity asset bundles.
 */
using System.Collections.Generic;
using UnityEngine;

public delegate void EquipHander(List<AssetBundle> bundles);
