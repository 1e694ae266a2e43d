/*
 * A single shared instance passes a spore amount on to everything subscribed to
 * onGlobalGeneration; with no subscribers the call does nothing.
 */
using UnityEngine;

public class GlobalSporeGenerator : MonoBehaviour
{
    public static GlobalSporeGenerator I;

    public SporeGenerator.SporeGeneration onGlobalGeneration;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    public void GenerateGlobalSpores(int amount)
    {
        onGlobalGeneration?.Invoke(amount);
    }

}
