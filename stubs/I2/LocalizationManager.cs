// Stand-in for I2 Localization (I2.Loc) beside the vendor fragments in src/I2/Loc: terms are
// looked up in the loaded language sources; none ship, so a term reads as itself.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>One language source: each term's text in the current language.</summary>
    public class LanguageSourceData
    {
        public Dictionary<string, string> terms = new Dictionary<string, string>();
    }

    public static class LocalizationManager
    {
        public static List<LanguageSourceData> Sources = new List<LanguageSourceData>();
        public static List<ILocalizationParamsManager> ParamManagers = new List<ILocalizationParamsManager>();
        public static event Action OnLocalizeEvent;

        public static string GetTranslation(string Term, bool FixForRTL = true, bool localizeParametersRTL = false)
        {
            if (Term != null)
                foreach (LanguageSourceData source in Sources)
                    if (source.terms.TryGetValue(Term, out string text))
                        return text;
            return Term;
        }
    }

    /// <summary>Global parameter provider: registered with the manager while enabled.</summary>
    public class RegisterGlobalParameters : MonoBehaviour, ILocalizationParamsManager
    {
        public virtual void OnEnable()
        {
            if (!LocalizationManager.ParamManagers.Contains(this))
                LocalizationManager.ParamManagers.Add(this);
        }

        public virtual void OnDisable() => LocalizationManager.ParamManagers.Remove(this);

        public virtual string GetParameterValue(string ParamName) => null;
    }
}
