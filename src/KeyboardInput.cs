/*
 * Singleton that binds keyboard actions from the shared Controls to game commands: blessing
 * buttons, fast forward, wave start, upgrade tree, spirit tab buttons, targeting mode cycling and
 * spirit accessory movers. Awake subscribes every handler, and OnDestroy removes them together.
 * Mode reset and wave start are deferred to the end of the frame through coroutines. Starting a
 * wave also resets the input mode through WaveManager's onStartWave event. Spirit selection maps
 * the action value to an index among the tower tab buttons that are active at that moment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KeyboardInput : MonoBehaviour
{
	#region exposed variables
	public static KeyboardInput I;

	private Controls controls;

	public BlessingButton enterBlessingBtn;
	public BlessingButton enterUnblessingBtn;

	public TimeScaleHandler timeScaleHandler;

	public Transform towerButtonTransform;
	public TabButton[] towerButtons;

	public ModeCycler modeCycler;

	public TrapMover trapMover;
	public BeamMover beamMover;
	public CloneMover cloneMover;
	public SniperTargetingButton sniperTargetingButton;

	public event Action onModeResetPerformed;
	#endregion

	#region keyboard set up

	private void Awake()
	{

		// A second instance destroys its own GameObject and returns before subscribing anything,
		// so only the first instance holds the bindings.
		if (I != null) { Destroy(gameObject); return; }
		I = this;

		controls = InputManager.inputActions;
		controls.Keyboard.ResetMode.performed += StartResetMode;

		SetBlessingButtons();
		SetStartButtons();
		SetOpenTreeButton();
		SetSpiritButtons();
		SetModeCycling();
		SetAccessoryMovement();

		// WaveManager.I is dereferenced here, so it must already be set when this Awake runs.
		WaveManager.I.onStartWave += ResetMode;
	}

	private void StartResetMode(UnityEngine.InputSystem.InputAction.CallbackContext ctx)
	{
		StartCoroutine(DelayedResetMode());
	}

	IEnumerator DelayedResetMode()
	{
		// The reset runs at the end of the frame in which the key was pressed rather than inside
		// the input callback.
		yield return new WaitForEndOfFrame();
		ResetMode();
	}

	/// <summary>
	/// Listeners of onModeResetPerformed run only after the input state has been reset.
	/// </summary>
	public void ResetMode()
	{
		InputStateManager.ResetState();
		onModeResetPerformed?.Invoke();
	}

	private void SetBlessingButtons()
	{
		controls.Keyboard.PlaceBlessings.performed += BlessingSelection;
		controls.Keyboard.RemoveBlessings.performed += UnblessingSelection;
	}
	private void BlessingSelection(UnityEngine.InputSystem.InputAction.CallbackContext ctx)
	{
		enterBlessingBtn.HandleSelection();
	}
	private void UnblessingSelection(UnityEngine.InputSystem.InputAction.CallbackContext ctx)
	{
		enterUnblessingBtn.HandleSelection();
	}

	private void SetStartButtons()
	{
		controls.Keyboard.ToggleFastForward.performed += ToggleFF;
		controls.Keyboard.StartWave.performed += StartWave;
	}
	private void ToggleFF(UnityEngine.InputSystem.InputAction.CallbackContext ctx)
	{
		timeScaleHandler.ToggleFF();
	}

	private void StartWave(UnityEngine.InputSystem.InputAction.CallbackContext ctx)
	{
		StartCoroutine(DelayedStartWave());
	}
	IEnumerator DelayedStartWave()
	{
		yield return new WaitForEndOfFrame();
		WaveManager.I.StartWave();
	}

	private void SetOpenTreeButton()
	{
		controls.Keyboard.OpenUpgradeTree.performed += OpenTreePanel;
		// Both handlers sit on the same action, so one key press opens both the tower preview's
		// tree panel and the upgrade panel's tree.
		controls.Keyboard.OpenUpgradeTree.performed += OpenUpgradeTree;
	}
	private void OpenTreePanel(UnityEngine.InputSystem.InputAction.CallbackContext ctx)
	{
		TowerPreview.I.OpenTreePanel();
	}
	private void OpenUpgradeTree(UnityEngine.InputSystem.InputAction.CallbackContext ctx)
	{
		UpgradePanel.I.OpenUpgradeTree();
	}

	private void SetSpiritButtons()
	{
		SetTowerButtons();

		// All ten actions share one handler, which tells them apart by the value each action
		// reports.
		controls.Keyboard.SelectSpirit1.performed += SelectSpirit;
		controls.Keyboard.SelectSpirit2.performed += SelectSpirit;
		controls.Keyboard.SelectSpirit3.performed += SelectSpirit;
		controls.Keyboard.SelectSpirit4.performed += SelectSpirit;
		controls.Keyboard.SelectSpirit5.performed += SelectSpirit;
		controls.Keyboard.SelectSpirit6.performed += SelectSpirit;
		controls.Keyboard.SelectSpirit7.performed += SelectSpirit;
		controls.Keyboard.SelectSpirit8.performed += SelectSpirit;
		controls.Keyboard.SelectSpirit9.performed += SelectSpirit;
		controls.Keyboard.SelectSpirit10.performed += SelectSpirit;
	}
	private void SelectSpirit(UnityEngine.InputSystem.InputAction.CallbackContext ctx)
	{
		// The action value becomes a zero-based index into the active buttons. For example, a
		// value of 2 clicks the third active tab button, and if only two are active the press is
		// ignored.
		int spirit = (int)ctx.ReadValue<float>();
		// The list is rebuilt on every press so the index always reflects which buttons are active
		// at that moment.
		onlineButtons.Clear();
		for(int i = 0; i < towerButtons.Length; i++)
		{
			if (towerButtons[i].gameObject.activeInHierarchy)
			{
				onlineButtons.Add(towerButtons[i]);
			}
		}
		if (spirit >= onlineButtons.Count) { return; }
		onlineButtons[spirit].Click();
	}
	private List<TabButton> onlineButtons = new List<TabButton>();
	private void SetTowerButtons()
	{
		// The true argument includes inactive children, so hidden tab buttons are found too and
		// SelectSpirit filters them later.
		towerButtons = towerButtonTransform.GetComponentsInChildren<TabButton>(true);
	}

	private void SetModeCycling()
	{
		controls.Keyboard.CycleTargeting.performed += CycleTargeting;
		controls.Keyboard.CycleGroundOrAir.performed += CycleGroundOrAir;
	}

	private void CycleTargeting(UnityEngine.InputSystem.InputAction.CallbackContext ctx)
	{
		// The action value is truncated to int and passed on unchanged, and ModeCycler decides
		// what it means.
		modeCycler.CycleMode((int)ctx.ReadValue<float>());
	}

	private void CycleGroundOrAir(UnityEngine.InputSystem.InputAction.CallbackContext ctx)
	{
		modeCycler.CycleMovementTargeting((int)ctx.ReadValue<float>());
	}

	private void SetAccessoryMovement()
	{
		// One press of MoveSpiritAccessory calls all four movers.
		controls.Keyboard.MoveSpiritAccessory.performed += EnterTrapMover;
		controls.Keyboard.MoveSpiritAccessory.performed += EnterBeamMovement;
		controls.Keyboard.MoveSpiritAccessory.performed += EnterCloneMovementMovement;
		controls.Keyboard.MoveSpiritAccessory.performed += EnterSniperTargetingHandler;
	}

	private void EnterTrapMover(UnityEngine.InputSystem.InputAction.CallbackContext ctx)
	{
		trapMover.EnterTrapMover();
	}

	private void EnterBeamMovement(UnityEngine.InputSystem.InputAction.CallbackContext ctx)
	{
		beamMover.EnterBeamMovement();
	}

	private void EnterCloneMovementMovement(UnityEngine.InputSystem.InputAction.CallbackContext ctx)
	{
		cloneMover.EnterCloneMovementMovement();
	}

	private void EnterSniperTargetingHandler(UnityEngine.InputSystem.InputAction.CallbackContext ctx)
	{
		sniperTargetingButton.EnterTargetingState();
	}
	#endregion

	#region remove events
	/// <summary>
	/// This must mirror every subscription made in Awake and the Set methods. A handler added there
	/// without a matching removal here stays attached to the shared controls after this object is
	/// destroyed.
	/// </summary>
	private void RemoveAllEvents()
	{
		controls.Keyboard.ResetMode.performed -= StartResetMode;

		controls.Keyboard.PlaceBlessings.performed -= BlessingSelection;
		controls.Keyboard.RemoveBlessings.performed -= UnblessingSelection;
		controls.Keyboard.ToggleFastForward.performed -= ToggleFF;
		controls.Keyboard.StartWave.performed -= StartWave;

		controls.Keyboard.OpenUpgradeTree.performed -= OpenTreePanel;
		controls.Keyboard.OpenUpgradeTree.performed -= OpenUpgradeTree;

		controls.Keyboard.SelectSpirit1.performed -= SelectSpirit;
		controls.Keyboard.SelectSpirit2.performed -= SelectSpirit;
		controls.Keyboard.SelectSpirit3.performed -= SelectSpirit;
		controls.Keyboard.SelectSpirit4.performed -= SelectSpirit;
		controls.Keyboard.SelectSpirit5.performed -= SelectSpirit;
		controls.Keyboard.SelectSpirit6.performed -= SelectSpirit;
		controls.Keyboard.SelectSpirit7.performed -= SelectSpirit;
		controls.Keyboard.SelectSpirit8.performed -= SelectSpirit;
		controls.Keyboard.SelectSpirit9.performed -= SelectSpirit;
		controls.Keyboard.SelectSpirit10.performed -= SelectSpirit;

		controls.Keyboard.CycleTargeting.performed -= CycleTargeting;
		controls.Keyboard.CycleGroundOrAir.performed -= CycleGroundOrAir;

		controls.Keyboard.MoveSpiritAccessory.performed -= EnterTrapMover;
		controls.Keyboard.MoveSpiritAccessory.performed -= EnterBeamMovement;
		controls.Keyboard.MoveSpiritAccessory.performed -= EnterCloneMovementMovement;
		controls.Keyboard.MoveSpiritAccessory.performed -= EnterSniperTargetingHandler;

	}
	private void OnDestroy()
	{
		RemoveAllEvents();
		WaveManager.I.onStartWave -= ResetMode;
	}
	#endregion
}
