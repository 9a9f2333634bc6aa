/*
 * Plays the button sound whenever this UI object receives a pointer click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIPlaySound : MonoBehaviour,IPointerClickHandler{
    public void OnPointerClick(PointerEventData eventData)
    {
      SoundManager.Instance.PlayButtonEffect();
    }
}
