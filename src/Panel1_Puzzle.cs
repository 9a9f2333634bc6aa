/*
 * Opens the puzzle overlay with this panel as init object, because ME1Puzzle casts it to
 * Panel1_Puzzle.
 */
using UnityEngine;

public class Panel1_Puzzle : PanelBase {
    public GameObject m_MEPuzzleGo;

    public void Btn_PuzzleClick() {
        UIRoot.Instance.OpenMissionExtends<MissionExtendsBase>(m_MEPuzzleGo,this);
    }
}
