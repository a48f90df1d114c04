/*
 * Declares an empty UIController subclass that adds no members or behavior.
 */
using UnityEngine;

public class ItemBossReward : UIController
{

}
