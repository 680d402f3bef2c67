/*
 * Holds the text table as serialized entries, each a key with a Japanese and an English string;
 * the static fields name the keys callers pass in. UpdateLanguage builds a lookup of one language,
 * Japanese on a Japanese system and English on any other. It must run before GetText or GetFormat,
 * which only read that lookup. GetFormat fills the chosen text's placeholders with string.Format.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The text master: every key in Japanese and English; UpdateLanguage picks one by the device's language.
/// </summary>
public class TextData : ScriptableObject {
  /// <summary>
  /// Each field's value is its own name, which must equal the key of an entry in texts for GetText
  /// to find that entry.
  /// </summary>
  public static readonly string ios_expert_locked_message = "ios_expert_locked_message";
  public static readonly string mode_lock_panel_charenge_now = "mode_lock_panel_charenge_now";
  public static readonly string mode_lock_panel_review = "mode_lock_panel_review";
  public static readonly string mode_lock_panel_tweet = "mode_lock_panel_tweet";
  public static readonly string mode_locked_messsage = "mode_locked_messsage";
  public static readonly string mode_locked_title = "mode_locked_title";
  public static readonly string purchase_remove_ads_success = "purchase_remove_ads_success";
  public static readonly string purchase_unlock_item_success = "purchase_unlock_item_success";
  public static readonly string recommend_app_title = "recommend_app_title";
  public static readonly string restore_button_text = "restore_button_text";
  public static readonly string restore_success_message = "restore_success_message";
  public static readonly string restore_success_title = "restore_success_title";
  public static readonly string review_dialog_button_later = "review_dialog_button_later";
  public static readonly string review_dialog_button_naver = "review_dialog_button_naver";
  public static readonly string review_dialog_button_review = "review_dialog_button_review";
  public static readonly string review_dialog_message = "review_dialog_message";
  public static readonly string review_dialog_title = "review_dialog_title";
  public static readonly string hint_add_title = "hint_add_title";
  public static readonly string hint_add_message = "hint_add_message";
  public static readonly string movie_hint_no_stock_title = "movie_hint_no_stock_title";
  public static readonly string movie_hint_no_stock_message = "movie_hint_no_stock_message";
  public static readonly string movie_hint_skip_title = "movie_hint_skip_title";
  public static readonly string movie_hint_skip_message = "movie_hint_skip_message";
  public static readonly string hint_get_title = "hint_get_title";
  public static readonly string hint_get_count = "hint_get_count";

  [Serializable]
  public class Entry {
    public string key;
    public string ja;
    public string en;
  }

  [SerializeField]
  List<Entry> texts = new List<Entry>();

  /// <summary>
  /// Null until UpdateLanguage runs, so a GetText call before then throws a NullReferenceException.
  /// </summary>
  Dictionary<string, string> current;

  public void UpdateLanguage() {
    bool japanese = Application.systemLanguage == SystemLanguage.Japanese;
    // A new dictionary on each call, so calling again after a language change replaces every text
    // instead of mixing the two languages.
    current = new Dictionary<string, string>();
    foreach (var entry in texts) {
      // A repeated key keeps the text of its last entry, because the indexer overwrites where Add
      // would throw; a null text is stored as is and GetText then returns null.
      current[entry.key] = japanese ? entry.ja : entry.en;
    }
  }

  public string GetText(string key) {
    string text;
    // An unknown key shows as itself, so a missing text is visible rather than fatal.
    return current.TryGetValue(key, out text) ? text : key;
  }

  public string GetFormat(string key, params object[] args) {
    // For example hint_get_count with 3 puts 3 where the text has {0}; a placeholder index beyond
    // the given args throws a FormatException.
    return string.Format(GetText(key), args);
  }
}
