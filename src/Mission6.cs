/*
 * Mission 6 scene images that the table, cupboard and door panels show or hide, so the room view
 * matches items taken or doors opened.
 */
using UnityEngine;

public class Mission6 : MissionBase {
    //---------------------------------------public field
    public UnityEngine.UI.Image m_BookImage;
    public UnityEngine.UI.Image m_BoxOpenImage;
    public UnityEngine.UI.Image m_TweezersImage;
    public UnityEngine.UI.Image m_RagImage;
    public UnityEngine.UI.Image m_DoorOpenImage;
    public UnityEngine.UI.Image m_BeakerImage;

    //---------------------------------------private field

}
