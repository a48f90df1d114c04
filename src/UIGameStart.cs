/*
 * Declares a UIController subclass that overrides none of its handlers.
 */
using UnityEngine;

public class UIGameStart : UIController
{
}
