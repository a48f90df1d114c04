using UnityEngine;

/// <summary>
/// A UV scrolling animation on an effect's renderer: the texture offset moves by speed per second,
/// wrapping at 1. Effect.Init calls ReStart when a pooled effect plays again.
/// </summary>
public class UV : MonoBehaviour
{
    public Vector2 speed;
    public string textureName = "_MainTex";

    float elapsed;
    Renderer rend;

    public void ReStart()
    {
        elapsed = 0f;
        Apply();
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        Apply();
    }

    void Apply()
    {
        if (rend == null)
        {
            rend = GetComponent<Renderer>();
        }
        if (rend == null || rend.material == null)
        {
            return;
        }
        Vector2 offset = new Vector2(Mathf.Repeat(speed.x * elapsed, 1f), Mathf.Repeat(speed.y * elapsed, 1f));
        rend.material.SetTextureOffset(textureName, offset);
    }
}
