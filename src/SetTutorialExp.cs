/*
 * A tutorial action that marks experience as tutorial experience and sets how much experience this
 * tutorial awards.
 */
using UnityEngine;
[CreateAssetMenuAttribute(fileName = "New Action", menuName = "Tutorial/Actions/Set Exp")]
public class SetTutorialExp : TutorialAction
{
	public int exp;
	public MapProgData myTutorialData;
	public override void DoAction() 
	{
		ProgressionManager.I.expHandler.isTutorial = true;
		var expToSet = exp;

		// A tutorial already completed in its saved data awards nothing, so an exp of 50 becomes 0
		// on a replay.
		if (MapProgLoader.LoadData(myTutorialData).isCompleted) expToSet = 0;

		ProgressionManager.I.expHandler.expForThisTutorial = expToSet;
	}
}
