/*
 * Option enums for property attributes: when a button is enabled, how conditions combine, and an
 * info box's severity.
 */
namespace ExternalPropertyAttributes
{
    public enum EButtonEnableMode
    {
        Always = 0,
        Editor = 1,
        Playmode = 2
    }

    public enum EConditionOperator
    {
        And = 0,
        Or = 1
    }

    public enum EInfoBoxType
    {
        Normal = 0,
        Warning = 1,
        Error = 2
    }
}
