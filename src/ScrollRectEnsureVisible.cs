using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The monster carousel's scroller. UI positions are screen pixels, so centring an item moves the
/// content sideways by the item's distance to the middle of the screen.
/// </summary>
public class ScrollRectEnsureVisible : MonoBehaviour {

    public RectTransform content;
    public Image centerMonsterMainImage;

    public void CenterOnItem(RectTransform item) {
        float offset = Screen.width / 2 - item.position.x;
        content.position = content.position + new Vector3(offset, 0f, 0f);
    }
}
