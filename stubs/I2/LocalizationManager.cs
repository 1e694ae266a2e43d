// Stand-in for I2 Localization (I2.Loc) beside the vendor fragments in src/I2/Loc: terms are
// looked up in the loaded language sources of the current language; none ship, so a term reads as
// itself. SetLanguageDropdown stands in for I2's language choice component that a settings panel holds.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>One language source: each term's text in its language.</summary>
    public class LanguageSourceData
    {
        public string language = "English";
        public Dictionary<string, string> terms = new Dictionary<string, string>();
    }

    public static class LocalizationManager
    {
        public static List<LanguageSourceData> Sources = new List<LanguageSourceData>();
        public static List<ILocalizationParamsManager> ParamManagers = new List<ILocalizationParamsManager>();
        public static event Action OnLocalizeEvent;
        static string currentLanguage;

        static LocalizationManager() => Engine.Resetting += () => { Sources.Clear(); currentLanguage = null; };

        public static List<string> GetAllLanguages() => Sources.Select(s => s.language).Distinct().ToList();

        /// <summary>The first loaded language until one is chosen; setting it re-localizes (OnLocalizeEvent).</summary>
        public static string CurrentLanguage
        {
            get => currentLanguage ?? GetAllLanguages().FirstOrDefault();
            set
            {
                currentLanguage = value;
                OnLocalizeEvent?.Invoke();
            }
        }

        public static string GetTranslation(string Term, bool FixForRTL = true, bool localizeParametersRTL = false)
        {
            if (Term != null)
                foreach (LanguageSourceData source in Sources)
                    if (source.language == CurrentLanguage && source.terms.TryGetValue(Term, out string text))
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

    /// <summary>A dropdown of the loaded languages; choosing one sets the current language.</summary>
    public class SetLanguageDropdown : MonoBehaviour
    {
        void Awake() => GetComponent<TMP_Dropdown>().onValueChanged.AddListener(i => LocalizationManager.CurrentLanguage = GetComponent<TMP_Dropdown>().options[i].text);

        void OnEnable()
        {
            var dropdown = GetComponent<TMP_Dropdown>();
            List<string> languages = LocalizationManager.GetAllLanguages();
            dropdown.ClearOptions();
            dropdown.AddOptions(languages);
            dropdown.SetValueWithoutNotify(Math.Max(0, languages.IndexOf(LocalizationManager.CurrentLanguage)));
        }
    }
}
