/*
 * Shows EnemyCollection.enemiesLeft in a text label, refreshed every frame. The last instance to
 * wake becomes I.
 */
using TMPro;
using UnityEngine;

public class ThrowawayTest : MonoBehaviour
{
    public static ThrowawayTest I;
    public TextMeshProUGUI tmp;
    private void Awake()
    {
        I = this;
    }

    private void Update()
    {
        UpdateText(EnemyCollection.enemiesLeft);
    }

    public void UpdateText(int i)
    {
        tmp.text = i.ToString();
    }
}
