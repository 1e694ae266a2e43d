/*
 * A localization global parameter source that returns null for every parameter name.
 */
using UnityEngine;
using I2.Loc;

public class SpiritStatGlobalParameters : RegisterGlobalParameters
{
    public override string GetParameterValue(string ParamName)
    {
        return null;
    }
}
