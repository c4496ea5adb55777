/*
 * A button that, on click, applies its inspector-chosen language to every localized label through
 * the shared localization instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageSwitchGUI : MonoBehaviour
{
    public LanguageLocalization.E_LANGUAGE languageID;

    void Awake() {
    }

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(delegate() {
            LanguageLocalization.refrence.UpdateTranslation(languageID);
        });
    }

    void Update() {
    }
}
