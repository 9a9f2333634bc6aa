/*
 * Extension methods for UI Text and Image: localized text lookup, one-second DOTween fades,
 * instant alpha changes and a scrambled check mark. Each method first calls DOComplete, so a tween
 * still running on that component jumps to its end before the new change starts. Fades are
 * returned as Tweener so callers can chain OnComplete.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public static class Extension  {

    public static void SetText(this Text text,TextID textId)
    {
        // The enum's integer value, as a decimal string, is the lookup key; e.g. a TextID whose
        // value is 5 looks up "5".
        text.text = LanguageManager.Instance.GetText(((int)textId).ToString());
    }

    public static Tweener ShowImage(this Image image)
    {
        image.DOComplete();
        return image.DOFade(1f,1f);
    }
    public static Tweener HideImage(this Image image)
    {
        image.DOComplete();
        return image.DOFade(0f, 1f);
    }
    public static Tweener ShowImage(this Image image, bool raycastTarget)
    {
        image.DOComplete();
        // The raycast flag changes at once, not when the fade ends, so a hiding image stops
        // catching clicks immediately.
        image.raycastTarget = raycastTarget;
        return image.DOFade(1f, 1f);
    }
    public static Tweener HideImage(this Image image, bool raycastTarget)
    {
        image.DOComplete();
        image.raycastTarget = raycastTarget;
        return image.DOFade(0f, 1f);
    }


    public static void HideRawImage(this RawImage image)
    {
        image.DOComplete();
        // The object is deactivated only when the fade completes; deactivating it now would skip
        // the fade.
        image.DOFade(0f, 1f).OnComplete(() =>
        {
            image.gameObject.SetActive(false);
        });
    }

    public static void InVisiable(this Image image)
    {
        image.DOComplete();
        // Color is a struct, so the copy is edited and assigned back; only alpha changes.
        Color c = image.color;
        c.a = 0f;
        image.color = c;
    }
    public static void Visiable(this Image image)
    {
        image.DOComplete();
        Color c = image.color;
        c.a = 1f;
        image.color = c;
    }


    public static Tweener PasswordRight(this Text text)
    {
        text.DOComplete();
        // Replaces the text with a check mark over half a second, scrambling with all character
        // kinds; true enables rich text.
        return text.DOText("✓",0.5f,true,ScrambleMode.All);
    }

    public static Tweener HideText(this Text text)
    {
        text.DOComplete();
        return text.DOFade(0f, 1f);
    }
    public static Tweener ShowText(this Text text)
    {
        text.DOComplete();
        return text.DOFade(1f, 1f);
    }

    public static void InVisiable(this Text text)
    {
        text.DOComplete();
        Color c = text.color;
        c.a = 0f;
        text.color = c;
    }
    public static void Visiable(this Text text)
    {
        text.DOComplete();
        Color c = text.color;
        c.a = 1f;
        text.color = c;
    }
}
