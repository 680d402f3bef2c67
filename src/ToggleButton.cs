/*
 * Swaps between two child visuals for one button: Awake starts in the normal state, and each state
 * method activates one object and deactivates the other. Clicks are exposed as a UniRx stream from
 * the serialized Button, and switching state on a click is left to the caller.
 */
using UniRx;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class ToggleButton : MonoBehaviour
{
    [SerializeField]
    private GameObject normal;

    [SerializeField]
    private GameObject toggle;

    [SerializeField]
    private Button button;

    private void Awake()
    {
        NormalState();
    }

    /// <summary>
    /// 通常状態
    /// </summary>
    public void NormalState()
    {
        normal.SetActive(true);
        toggle.SetActive(false);
    }

    /// <summary>
    /// トグル状態
    /// </summary>
    public void ToggleState()
    {
        normal.SetActive(false);
        toggle.SetActive(true);
    }
    public IObservable<Unit> OnClickAsObservable()
    {
        return button.OnClickAsObservable();
    }
}
