using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SealAnimator : MonoBehaviour
{
	Animator animator;
	int idleHash = Animator.StringToHash("Idle");

	public List<string> triggerStrings;
	List<int> hashes;

	public bool goesLeft;
	public bool goesRight;
	

	// Use this for initialization
	void Start ()
	{
		
		animator = GetComponent<Animator> ();
		SetHashes ();
		StartCoroutine (AnimateLoop ());
	}

	IEnumerator AnimateLoop ()
	{
		while (true) {
			// The draw spans twice the trigger count, so higher values fire nothing and the seal
			// idles that round. Entries 2 and 3 fire only when goesLeft or goesRight is set.
			int index = Random.Range (0, hashes.Count * 2);
			if (index == 0) {
				animator.SetTrigger (hashes [index]);
			} else if (index == 1) {
				animator.SetTrigger (hashes [index]);
			} else if (index == 2 && goesLeft == true) {
				animator.SetTrigger (hashes [index]);
			} else if (index == 3 && goesRight == true) {
				animator.SetTrigger (hashes [index]);
			}
			// The integer overload waits 7 to 11 whole seconds.
			yield return new WaitForSeconds (Random.Range (7, 12));
			animator.SetTrigger (idleHash);
			yield return new WaitForSeconds (0.4f);
			//You technically dont need this, but it makles the animator show as red until the game runs, instead of just having a weird transition
			animator.ResetTrigger (idleHash);
			
		}
	}

	void SetHashes ()
	{
		// Hashes keep the order of triggerStrings, which the index rules above depend on.
		hashes = new List<int> ();
		for (int i = 0; i < triggerStrings.Count; i++) {
			hashes.Add (Animator.StringToHash (triggerStrings [i]));
		}
	}
}
