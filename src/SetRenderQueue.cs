/*
 * Runs once in Start, in edit mode too. It sets the render queue of every shared material on this
 * object and its child renderers to the shader's own queue plus mRendererQueue.
 */
using UnityEngine;

/// <summary>
/// 将物件下的所有带材质的render的renderqueue设为shader的renderqueue加上偏移值
/// </summary>

[ExecuteInEditMode]
public class SetRenderQueue : MonoBehaviour
{
    /// <summary>
    /// renderqueue偏移值
    /// </summary>	
    public int mRendererQueue = 0;
	
	Renderer[] mRd= null;
	
	void Start()
	{
        mRd = GetComponentsInChildren<Renderer>();
        if (mRd != null && mRd.Length > 0)
        {
            foreach (Renderer renderer in mRd)
            {
                if (renderer != null && renderer.sharedMaterials != null && renderer.sharedMaterials.Length > 0)
                {
                    foreach (Material mat in renderer.sharedMaterials)
                    {
                        // A shader queue of 3000 with mRendererQueue 2 gives 3002. Because
                        // sharedMaterials are changed, every renderer that uses the same material
                        // is affected.
                        mat.renderQueue = mat.shader.renderQueue + mRendererQueue;
                    }
                }
            }
        }
	}
}
