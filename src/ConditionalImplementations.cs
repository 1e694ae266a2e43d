/*
 * Concrete enemy tests that can be created as assets from the menu. Most compare one fact about
 * the enemy with the inherited conditionType, so setting conditionType to false inverts the test.
 * AlwaysTrueCondition ignores both the enemy and conditionType. HealthCondition ignores
 * conditionType and chooses its test from two enums.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Conditional", menuName = "Conditionals/Always VAL")]
public class AlwaysTrueCondition : Conditional
{
    /// <summary>
    /// This value is returned as is for any enemy, including null.
    /// </summary>
    public bool valueToReturn;
    public override bool ConditionFulfilled(Enemy enemy)
    {
        return valueToReturn;
    }
}
[CreateAssetMenu(fileName = "New Conditional", menuName = "Conditionals/Flier")]
public class FlierCondition : Conditional
{
    public override bool ConditionFulfilled(Enemy enemy)
    {
        // A null enemy fails whatever conditionType is.
        if (enemy == null)
            return false;
        return enemy.stats.isFlier == conditionType;
    }
}

[CreateAssetMenu(fileName = "New Conditional", menuName = "Conditionals/Burning")]
public class BurningCondition : Conditional
{
    public override bool ConditionFulfilled(Enemy enemy)
    {
        // This passes when the burning state equals conditionType; with conditionType false, it
        // passes enemies that are not burning.
        return enemy.effectTracker.IsEffectedBy<BurningEffect>() == conditionType;
    }
}
[CreateAssetMenu(fileName = "New Conditional", menuName = "Conditionals/Cursed")]
public class CursedCondition : Conditional
{
    public override bool ConditionFulfilled(Enemy enemy)
    {
        return enemy.effectTracker.IsEffectedBy<CursedEffect>() == conditionType;
    }
}

[CreateAssetMenu(fileName = "New Conditional", menuName = "Conditionals/Shocked")]
public class ShockedCondition : Conditional
{
    public override bool ConditionFulfilled(Enemy enemy)
    {
        return enemy.effectTracker.IsEffectedBy<ShockedEffect>() == conditionType;
    }
}
[CreateAssetMenu(fileName = "New Conditional", menuName = "Conditionals/Windy")]
public class WindyCondition : Conditional
{
    public override bool ConditionFulfilled(Enemy enemy)
    {
        return enemy.effectTracker.IsEffectedBy<WindyEffect>() == conditionType;
    }
}

[CreateAssetMenu(fileName = "New Conditional", menuName = "Conditionals/Is TITAN")]
public class TitanCondition : Conditional
{
    public bool isSpecific;
    public ElementType titanType;

    /// <summary>
    /// Only isElite is compared with conditionType.
    /// </summary>
    public override bool ConditionFulfilled(Enemy enemy)
    {
        return enemy.stats.isElite == conditionType;
    }
}

[CreateAssetMenu(fileName = "New Conditional", menuName = "Conditionals/Health Conditional")]
public class HealthCondition : Conditional
{
    public CalculationType calculationType;
    public Evaluation evaluation;

    public int flatHealth;
    public float percentHealth;

    public override bool ConditionFulfilled(Enemy enemy)
    {
        // A calculationType not listed here falls through to false.
        switch (calculationType)
        {          
            case CalculationType.Flat:
               return EvaluateFlatHealth(enemy);
            case CalculationType.Percentage:
                return EvaluatePercentHealth(enemy);
        }
        return false;
    }
    bool EvaluateFlatHealth(Enemy enemy)
    {
        switch (evaluation)
        {
            case Evaluation.LessThan:
                // LessThan is inclusive: with flatHealth 100, an enemy at exactly 100 passes,
                // while GreaterThan needs more than 100.
                return enemy.health.currentHealth <= flatHealth;                
            case Evaluation.GreaterThan:
                return enemy.health.currentHealth > flatHealth;
        }
        return false;       
    }
    bool EvaluatePercentHealth(Enemy enemy)
    {
        switch (evaluation)
        {
            case Evaluation.LessThan:
                // percentHealth is a fraction: 50 of 200 health gives 0.25, which passes LessThan
                // when percentHealth is 0.25.
                return ((float)enemy.health.currentHealth / (float)enemy.health.maxHealth) <= percentHealth;
            case Evaluation.GreaterThan:
                return ((float)enemy.health.currentHealth / (float)enemy.health.maxHealth) > percentHealth;
        }
        return false;
    }

    public enum CalculationType
    {
        Flat,
        Percentage,
    }
    public enum Evaluation
    {
        LessThan,
        GreaterThan,
    }
}
