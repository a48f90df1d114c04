/*
 * Declares a UIController subclass that adds no members of its own.
 */
using UnityEngine;

public class Item_ActiveDymic : UIController
{
}
