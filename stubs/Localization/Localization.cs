// Stand-in for the SunCubeStudio localization package: texts by key from the game's key/text file
// Resources/Localization/English.txt (one "key=text" a line).
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace SunCubeStudio.Localization
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T s_Instance;

        public static T Instance
        {
            get
            {
                if (s_Instance == null) s_Instance = FindObjectOfType<T>();
                return s_Instance;
            }
        }
    }

    public class LocalizationService : MonoSingleton<LocalizationService>
    {
        Dictionary<string, string> m_Texts;

        // The key itself where the file has no text for it.
        public string GetTextByKey(string key)
        {
            if (m_Texts == null)
            {
                m_Texts = new Dictionary<string, string>();
                foreach (string line in File.ReadAllLines(Path.Combine(Resources.Root, "Localization", "English.txt")))
                {
                    int split = line.IndexOf('=');
                    if (split > 0) m_Texts[line.Substring(0, split)] = line.Substring(split + 1);
                }
            }
            string text;
            return m_Texts.TryGetValue(key, out text) ? text : key;
        }
    }

    // Sets its Text from the service whenever its key is set, and at Start.
    public class UILocalization : MonoBehaviour
    {
        string m_Key;

        public string Key
        {
            get { return m_Key; }
            set
            {
                m_Key = value;
                Apply();
            }
        }

        void Start()
        {
            Apply();
        }

        void Apply()
        {
            if (!string.IsNullOrEmpty(m_Key) && LocalizationService.Instance != null)
                GetComponent<Text>().text = LocalizationService.Instance.GetTextByKey(m_Key);
        }
    }
}
