/*
 * Pulses a glow value on this image's material in a repeating loop that starts on each enable. In
 * one cycle the glow ramps from 0 to glowAmount over one second, holds until time1 plus time2
 * seconds after the ramp started, fades to 0 over half a second, and then waits time3.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonGlowAnimation : MonoBehaviour
{
    public float time1;
    public float time2;
    public float time3;

    private WaitForSeconds wait1;
    private WaitForSeconds wait2;
    private WaitForSeconds wait3;

    public float glowAmount;
    
    private Material mat;

    void Start()
    {
        var img = GetComponent<Image>();

        // Copying the material means the glow changes only this image and no others that share the
        // original.
        img.material = new Material(img.material);

        mat = img.material;
        
        wait1 = new WaitForSeconds(time1);
        wait2 = new WaitForSeconds(time2);
        wait3 = new WaitForSeconds(time3);
    }

    private System.Collections.IEnumerator AnimateGlowAmount()
    {
        while (true)
        {
            LeanTween.value(gameObject, SetAmount, 0, glowAmount, 1).setEaseInOutCirc();

            yield return wait1;
            yield return wait2;

            LeanTween.value(gameObject, SetAmount, glowAmount, 0, .5f).setEaseInOutCirc();
            
            yield return wait3;
        }
    }

    private void OnEnable()
    {
        StartCoroutine(AnimateGlowAmount());
    }

    private void SetAmount(float f)
    {
        // Writes the shader's _Glow property on the copied material.
        mat.SetFloat("_Glow", f);
    }
}
