/*
 * Defers work until the scene named "Main" loads, and shows an interstitial ad with analytics
 * logging when returning to that scene. The static constructor hooks SceneManager.sceneLoaded
 * once, and each Main load drains the stack of pending actions.
 */
using System;
using System.Collections.Generic;
using fill;
using Belravio;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using Action = System.Action;
using AdCategory = Belravio.AdCategory;
using UnityEngine.SceneManagement;

public static class SceneHelper {

  private static Stack<Action> pendingActionStack = new Stack<Action>();
  private static readonly CompositeDisposable compositeDisposable = new CompositeDisposable();

  static SceneHelper() {
    SceneManager.sceneLoaded += SceneManagerOnSceneLoaded;
  }

  private static void SceneManagerOnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode) {
    if (scene.name == "Main") {
      // Because this is a stack, the last pushed action runs first, and actions pushed while
      // draining run in the same loop.
      while (0 < pendingActionStack.Count) {
        // バッファしていたActionを全て実行しておく
        var action = pendingActionStack.Pop();
        action();
      }

      pendingActionStack.Clear();
    }
  }

  public static string CurrentSceneName => SceneManager.GetActiveScene().name;

  public static void PushResumeMainAction(Action action) {
    pendingActionStack.Push(action);
  }

  public static void LoadMainScene() {
    var returnTopListener = AdWrapper.ReturnTopListener;
    // These subscriptions are made before the ad is shown so that its opening and click events are
    // caught.
    returnTopListener.OnAdOpeningAsObservable().Subscribe(adCategory => {
        AnalyticsWrapper.LogAdEvent(AnalyticsWrapper.AdEventName.ad_show_interstitial_return);
      })
      .AddTo(compositeDisposable);
    returnTopListener.OnAdLeavingApplicationAsObservable().Subscribe(adCategory => {
        AnalyticsWrapper.LogAdEvent(AnalyticsWrapper.AdEventName.ad_click_interstitial_return);
      })
      .AddTo(compositeDisposable);
    returnTopListener.OnAdClosedAsObservable().Subscribe(adCategoy => {
        // Clear disposes every subscription made in LoadMainScene, this one included, so repeated
        // calls do not pile up handlers.
        compositeDisposable.Clear();
      })
      .AddTo(compositeDisposable);

    // リザルトからメインシーンに戻る際に広告を挟む
    AdWrapper.ShowReturnTop();
    SceneManager.LoadScene("Main");
  }
}
