/*
 * Turns on every MeshRenderer under this object, waits wait seconds, then lowers their material
 * alpha by delta about every 1/60 s until it is no longer positive, and ends by setting 0. Alpha
 * starts at 1, so delta 0.1 takes about ten steps.
 */
using UnityEngine;
using System.Collections;

public class Fade : MonoBehaviour
{
    public float wait;
    public float delta;

    private float alpha = 1.0f;
    private MeshRenderer[] meshRenderers;

    // Use this for initialization
    void Start()
    {
        meshRenderers = GetComponentsInChildren<MeshRenderer>();       
        EnableRenderers();
        StartCoroutine(FadeRoutine());  
    }

    IEnumerator FadeRoutine()
    {
        yield return new WaitForSeconds(wait);
        
        while(alpha > 0f)
        {
            SetRenderAlpha(alpha);
            alpha -= delta;
            yield return new WaitForSeconds(0.016667f);
        }     
        SetRenderAlpha(0f);   
    }
    
    private void EnableRenderers()
    {
        foreach (MeshRenderer renderer in meshRenderers)
        {
            renderer.enabled = true;
        }
    }

    private void SetRenderAlpha(float a)
    {
        foreach (MeshRenderer renderer in meshRenderers)
        {
            // Reading renderer.material gives that renderer its own material instance, so each
            // renderer fades separately from the shared asset.
            Color tempColor = renderer.material.color;
            tempColor.a = a;
            renderer.material.color = tempColor;
        }
    }     
}
