/*
 * Serves TextData lookups through a static Instance set in Awake after the language is updated;
 * the object survives scene loads.
 */
using UnityEngine;

public class TextManager : MonoBehaviour {
  public static TextManager Instance { get; private set; }

  [SerializeField]
  TextData textData;

  void Awake() {
    Instance = this;

    textData.UpdateLanguage();

    DontDestroyOnLoad(gameObject);
  }

  public string GetText(string code) {
    return textData.GetText(code);
  }

  public string GetFormat(string code, params object[] args) {
    return textData.GetFormat(code, args);
  }

  public string this[string key] => GetText(key);
}
