// Stand-in for NGUI, the UI kit of the game's screens: plain widgets that hold what the scripts set.
// Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public float fillAmount = 1;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
}

public class TweenScale : MonoBehaviour
{
    public Vector3 from = Vector3.one;

    // Puts the object's scale back to where the tween starts.
    public void ResetToBeginning() => transform.localScale = from;
}
