/*
 * A stage-select grid cell that is set up through chained setters and then drawn by Apply. Apply
 * picks colours, icons and surfaces from the cell type and the hint flag. The setters only store
 * values, so nothing on screen changes until Apply runs. OnClick ignores locked cells; for other
 * cells it raises OnCellClick with the cell itself and then plays the select sound.
 */
using UnityEngine;
using UnityEngine.UI;
using Belravio;
using Belravio.Audio;

/// <summary>
/// Stage select cell.
/// </summary>
public class StageSelectCell : MonoBehaviour
{
    /// <summary>
    /// These are the states a cell can be drawn in; for None, Apply matches no case and only
    /// updates the label text.
    /// </summary>
    public enum CellType
    {
        None,
        Lock,
        Open,
        Clear,
    }

    [SerializeField]
    Color bgLockColor;

    [SerializeField]
    Color bgOpenColor;

    [SerializeField]
    Color bgClearColor;

    [SerializeField]
    Color labelLockColor;

    [SerializeField]
    Color labeOpenColor;

    [SerializeField]
    Color labeClearColor;

    [SerializeField]
    Image backGround;

    [SerializeField]
    GameObject surfaceCleard;

    [SerializeField]
    GameObject surfaceLocked;

    [SerializeField]
    GameObject surfaceOpen;

    [SerializeField]
    GameObject iconActiveStar;

    [SerializeField]
    GameObject iconDisableStar;

    [SerializeField]
    GameObject iconPresent;

    [SerializeField]
    GameObject hintMark;

    [SerializeField]
    Text label;

    /// <summary>
    /// Holds the current state, which can be set in the Inspector or replaced by SetType; it
    /// decides both how Apply draws the cell and whether OnClick responds.
    /// </summary>
    [SerializeField]
    CellType cellType;

    public event System.Action<StageSelectCell> OnCellClick;

    int stageNumber;
    /// <summary>
    /// In Lock cells it shows the present icon and hides the number, in Open cells it shows the
    /// hint mark, and Clear cells ignore it.
    /// </summary>
    bool hintActive;

    public Color BgClearColor
    {
        get { return bgClearColor; }
        set { bgClearColor = value; }
    }

    /// <summary>
    /// Returns this so that calls can be chained, for example
    /// SetType(CellType.Open).SetStageNumber(3).SetHintActive(true).Apply().
    /// </summary>
    public StageSelectCell SetType(CellType type)
    {
        this.cellType = type;
        return this;
    }

    public StageSelectCell SetStageNumber(int stageNumber)
    {
        this.stageNumber = stageNumber;
        return this;
    }

    public int GetStageNUmber()
    {
        return stageNumber;
    }

    public StageSelectCell SetHintActive(bool active)
    {
        this.hintActive = active;
        return this;
    }

    /// <summary>
    /// Call it after the setters. The label text is set for every type, while the colours and which
    /// objects are active come from the switch below.
    /// </summary>
    public void Apply()
    {
        label.text = stageNumber.ToString();
        switch (cellType)
        {
            case CellType.Lock:
                backGround.color = bgLockColor;
                label.color = labelLockColor;
                iconActiveStar.SetActive(false);
                iconDisableStar.SetActive(false);
                hintMark.SetActive(false);
                iconPresent.SetActive(hintActive);
                surfaceCleard.SetActive(false);
                surfaceLocked.SetActive(true);
                surfaceOpen.SetActive(false);
                // プレゼントありはナンバーは表示しない
                label.SetActive(!hintActive);
                break;
            case CellType.Open:
                backGround.color = bgOpenColor;
                label.color = labeOpenColor;
                iconActiveStar.SetActive(false);
                iconDisableStar.SetActive(true);
                hintMark.SetActive(hintActive);
                iconPresent.SetActive(false);
                surfaceCleard.SetActive(false);
                surfaceLocked.SetActive(false);
                surfaceOpen.SetActive(true);
                label.SetActive(true);
                break;
            // Unlike the Lock and Open branches, this branch does not touch the label's active
            // state, which stays as it was before.
            case CellType.Clear:
                backGround.color = bgClearColor;
                label.color = labeClearColor;
                iconActiveStar.SetActive(true);
                iconDisableStar.SetActive(false);
                hintMark.SetActive(false);
                iconPresent.SetActive(false);
                surfaceCleard.SetActive(true);
                surfaceLocked.SetActive(false);
                surfaceOpen.SetActive(false);
                break;
        }
    }

    public void OnClick()
    {
        // A locked cell swallows the click entirely: no event is raised and no sound plays.
        if (this.cellType == CellType.Lock)
        {
            return;
        }
        if (OnCellClick != null)
        {
            OnCellClick(this);
        }
        // The sound plays after the OnCellClick handlers have returned.
        AudioManager.Instance.PlaySE(SE.se_select);
    }
}
