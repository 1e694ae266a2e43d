/*
 * Declares a holder of LanguageSourceData and the modes for updating from a spreadsheet.
 */
using UnityEngine;

namespace I2.Loc
{
    public interface ILanguageSource { LanguageSourceData SourceData { get; set; } }

    public enum eSpreadsheetUpdateMode
    {
        None,
        Replace,
        Merge,
        AddNewTerms
    }
}
