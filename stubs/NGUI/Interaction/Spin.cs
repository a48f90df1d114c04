// Stand-in for NGUI: Spin, which turns its object at a fixed rate.
using UnityEngine;

public class Spin : MonoBehaviour
{
    public Vector3 rotationsPerSecond = new Vector3(0f, 0.1f, 0f);

    void Update()
    {
        if (rotationsPerSecond != Vector3.zero)
        {
            transform.Rotate(rotationsPerSecond * (Time.deltaTime * 360f));
        }
    }
}
