/*
 * Mission 5 scene images that the workbench panels reveal, so the room view matches what was done
 * inside those panels.
 */
using UnityEngine;

public class Mission5 : MissionBase
{
    //--------------------------------------public field
    public UnityEngine.UI.Image m_RedBottleImage;
    public UnityEngine.UI.Image m_DoorImage;
    public UnityEngine.UI.Image m_PaperMaskImage;

    //---------------------------------------public method
}
