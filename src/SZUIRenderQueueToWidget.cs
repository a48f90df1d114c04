/*
 * Sets the render queue of this object's renderer materials from the UIPanel that
 * Helper.GetParentComponent finds above it. Update waits delayFrame calls and then runs SetRender
 * once; ThisIsSet blocks further runs until RePlay resets it. In play mode the component then
 * destroys or disables itself.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class SZUIRenderQueueToWidget : MonoBehaviour
{
    /// <summary>
    /// Number of Update calls to wait before applying; RePlay sets it back to 5.
    /// </summary>
    public int delayFrame = 5;
    public bool DestroyMe = true;
    public bool changeWithChild = false;
    /// <summary>
    /// When true each renderer gets a copied material, so other renderers sharing the original keep
    /// their queue; only CHangeWIthNew sets it.
    /// </summary>
    private bool MakeNewMaterial = false;
    public int renderoffset = 50;
    private bool ThisIsSet = false;

    private void Start()
    {
        this.ThisIsSet = false;
    }

    private void Update()
    {
        if (this.ThisIsSet)
        {
            return;
        }
        if (this.delayFrame > 0)
        {
            this.delayFrame--;
            return;
        }
        this.SetRender();
    }

    /// <summary>
    /// Switches to all child renderers with copied materials; takes effect only if SetRender has
    /// not yet run or RePlay is called.
    /// </summary>
    public void CHangeWIthNew()
    {
        this.changeWithChild = true;
        this.MakeNewMaterial = true;
    }

    /// <summary>
    /// Restarts the five-call delay so SetRender runs again; possible only while DestroyMe is
    /// false, since otherwise the component is gone after the first run.
    /// </summary>
    public void RePlay()
    {
        base.enabled = true;
        this.ThisIsSet = false;
        this.delayFrame = 5;
    }

    private void SetRender()
    {
        // Set first, so even when no material is found Update does not retry every frame.
        this.ThisIsSet = true;
        UIPanel parentComponent = Helper.GetParentComponent<UIPanel>(base.transform);
        if (this.changeWithChild)
        {
            // The true argument includes inactive children.
            foreach (Renderer renderer in base.GetComponentsInChildren<Renderer>(true))
            {
                if ((renderer != null) && (renderer.sharedMaterial != null))
                {
                    if (this.MakeNewMaterial)
                    {
                        Material material = new Material(renderer.sharedMaterial);
                        if (parentComponent != null)
                        {
                            // Example: a panel whose startingRenderQueue is 2000 with renderoffset
                            // 50 gives queue 2050.
                            material.renderQueue = parentComponent.startingRenderQueue + this.renderoffset;
                        }
                        else
                        {
                            material.renderQueue = 0xbb8;
                        }
                        renderer.sharedMaterial = material;
                    }
                    else if (parentComponent != null)
                    {
                        // Without MakeNewMaterial the shared material itself changes, so every
                        // renderer using it gets the new queue.
                        renderer.sharedMaterial.renderQueue = parentComponent.startingRenderQueue + this.renderoffset;
                    }
                    else
                    {
                        renderer.sharedMaterial.renderQueue = 0xbb8;
                    }
                }
            }
        }
        else
        {
            // Only the renderer on this GameObject is changed; children keep their queues.
            Renderer component = base.GetComponent<Renderer>();
            if ((component != null) && (component.sharedMaterial != null))
            {
                if (this.MakeNewMaterial)
                {
                    Material material2 = new Material(component.sharedMaterial);
                    if (parentComponent != null)
                    {
                        material2.renderQueue = parentComponent.startingRenderQueue + this.renderoffset;
                    }
                    else
                    {
                        material2.renderQueue = 0xbb8;
                    }
                    component.sharedMaterial = material2;
                }
                else if (parentComponent != null)
                {
                    component.sharedMaterial.renderQueue = parentComponent.startingRenderQueue + this.renderoffset;
                }
                else
                {
                    component.sharedMaterial.renderQueue = 0xbb8;
                }
            }
        }
        // In edit mode nothing is destroyed or disabled; ThisIsSet alone keeps Update from
        // applying again.
        if (Application.isPlaying)
        {
            if (this.DestroyMe)
            {
                UnityEngine.Object.DestroyImmediate(this);
            }
            else
            {
                base.enabled = false;
            }
        }
    }
}
