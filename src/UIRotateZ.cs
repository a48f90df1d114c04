/*
 * MonoBehaviour declaring one public method, buyaozhaoji, whose body is empty.
 */
using UnityEngine;

public class UIRotateZ : MonoBehaviour
{
    public void buyaozhaoji()
    {
    }
}
