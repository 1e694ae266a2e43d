// Stand-in for TextMeshPro (TMPro): texts keep their string and colour; nothing is drawn.
// TMP_Dropdown keeps its options and value.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        [SerializeField] protected string m_text = "";
        public Color color = Color.white;
        protected bool m_autoSizeTextContainer;

        public virtual string text { get => m_text; set => m_text = value; }
        public void SetText(string sourceText) => text = sourceText;
        public void SetText(string sourceText, bool syncTextInputBox) => text = sourceText;

        protected virtual void OnEnable() { }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    /// <summary>Rebuild queue of the real package; nothing is rebuilt here.</summary>
    public static class TMP_UpdateManager
    {
        public static void RegisterTextElementForGraphicRebuild(TMP_Text element) { }
        public static void RegisterTextElementForLayoutRebuild(TMP_Text element) { }
        public static void UnRegisterTextElementForRebuild(TMP_Text element) { }
    }

    public class TMP_Dropdown : MonoBehaviour
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) => this.text = text;
        }

        public TMP_Text captionText;
        public List<OptionData> options = new List<OptionData>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
        [SerializeField] int m_Value;

        /// <summary>
        /// Here any value is stored and onValueChanged always fires, even when the value is
        /// unchanged or outside the options, whereas Unity's dropdown clamps it to the options
        /// range and, in play mode, ignores a value equal to the current one.
        /// </summary>
        public int value
        {
            get => m_Value;
            set { m_Value = value; RefreshShownValue(); onValueChanged.Invoke(value); }
        }

        public void SetValueWithoutNotify(int input) { m_Value = input; RefreshShownValue(); }
        public void ClearOptions() { options.Clear(); m_Value = 0; RefreshShownValue(); }
        public void AddOptions(List<string> texts) { foreach (string t in texts) options.Add(new OptionData(t)); RefreshShownValue(); }

        public void RefreshShownValue()
        {
            if (captionText != null)
                captionText.text = m_Value >= 0 && m_Value < options.Count ? options[m_Value].text : "";
        }
    }
}
