/*
 * Keeps a fixed grid of ability buttons and gives each new caster the first button without one.
 * Start builds ten buttons from the prefab. Removing a caster destroys its button and appends a
 * fresh empty one, so the grid size stays the same. The panel animates in only when the first slot
 * gets a caster, and a single instance is kept through the static I.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AbilityManager : MonoBehaviour
{
    public GameObject buttonPf;
    public Transform buttonGridT;
    public List<AbilityButton> buttons;
    public static AbilityManager I;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    void Start()
    {
        CreateNewButton(10);
    }

    public void SetAbility(AbilityCaster caster)
    {
        // If every button already has a caster, the new caster is not placed anywhere.
        for (int i = 0; i < buttons.Count; i++)
        {
            if (buttons[i].myCaster == null)
            {
                buttons[i].SetCaster(caster);
                
                // Only filling slot 0 shows the panel; filling a later slot leaves the panel as it
                // is.
                if(i != 0)
                    break;

                GetComponent<MoveablePanel>().AnimateIn();

                break;
            }
        }
    }

    public void RemoveAbility(AbilityCaster caster)
    {
        if (buttons.Count == 0)
            return;
        
        for (int i = 0; i < buttons.Count; i++)
        {
            if (buttons[i].myCaster == caster)
            {
                AbilityButton tempButt = buttons[i];

                buttons.RemoveAt(i);

                Destroy(tempButt.gameObject);

                // Adding a replacement at the end keeps the count at its starting value, for
                // example ten.
                CreateNewButton(1);
                
                return;
            }
        }
    }

    void CreateNewButton(int amount)
    {
        for (int i = 0; i < amount; i++)
        {
            AbilityButton newButton = Instantiate(buttonPf, buttonGridT).GetComponent<AbilityButton>();
            
            buttons.Add(newButton);
        }
    }

    private void OnDestroy()
    {
        buttons.Clear();
    }
}
