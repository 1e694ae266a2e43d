/*
 * Shows a panel naming the action while an input rebind is pending. It hides the panel and calls
 * InputManager.CancelRebind when InputManager reports completion or when its pending action
 * becomes null.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class RebindCanceller : MonoBehaviour
{
	public GameObject panelObj;
	[Header("UI")]
	public TextMeshProUGUI actionTmp;
	private bool isWaitingForRebind = false;

	private void Start()
	{
		InputManager.rebindStarted += EnablePanel;
		InputManager.rebindComplete += CancelBinding;
	}

	private void Update()
	{
		if (isWaitingForRebind == false) { return; }

		// Each frame while waiting, a null pending action also closes the panel and clears the
		// waiting flag.
		if (InputManager.actionAwaitingRebind == null)
		{
			CancelBinding();
		}
	}

	private void EnablePanel(UnityEngine.InputSystem.InputAction action, int bindingIndex)
	{
		// The label is the translation of the action's name with .LocID appended.
		actionTmp.text = LocalizationManager.GetTranslation(action.name + ".LocID");
		panelObj.SetActive(true);
		isWaitingForRebind = true;
	}

	public void CancelBinding()
	{
		panelObj.SetActive(false);
		// Both the completion event and the Update poll lead here, so the panel closes and the
		// flag resets the same way whichever ends the wait.
		InputManager.CancelRebind();
		isWaitingForRebind = false;
	}

	private void OnDestroy()
	{
		InputManager.rebindStarted -= EnablePanel;
		InputManager.rebindComplete -= CancelBinding;
	}
}
