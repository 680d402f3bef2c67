using UnityEngine;

/// <summary>
/// プレイ時間を管理するクラス
/// </summary>
public class PlayingTime
{
    /// <summary>
    /// ゲーム開始時の時間
    /// </summary>
    private float startStageTimeSec;

    /// <summary>
    /// ゲーム中断時の累計時間
    /// </summary>
    private float suspendTimeSecTotal;

    /// <summary>
    /// ゲーム中断時の時間
    /// </summary>
    private float onPauseTimeSec;

    /// <summary>
    /// 過ぎた時間
    /// </summary>
    public long PastTimeSec
    {
        // Whole seconds, with the fraction truncated, of real time since Reset, minus the total
        // time spent suspended.
        get
        {
            // During a suspension the value keeps growing until Resume adds the pause length.
            return (long)(Time.realtimeSinceStartup - startStageTimeSec - suspendTimeSecTotal);
        }
    }

    /// <summary>
    /// ゲームリセット時
    /// </summary>
    public void Reset()
    {
        suspendTimeSecTotal = 0.0f;
        startStageTimeSec = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// ゲーム中断時
    /// </summary>
    public void Suspend()
    {
        onPauseTimeSec = Time.realtimeSinceStartup;
    }


    /// <summary>
    /// ゲーム再開時
    /// </summary>
    public void Resume()
    {
        //中断した時間を合算する
        this.suspendTimeSecTotal += Time.realtimeSinceStartup - onPauseTimeSec;
        // Calling Resume without a matching Suspend adds the whole time since startup, because
        // onPauseTimeSec is 0.
        this.onPauseTimeSec = 0;
    }
}
