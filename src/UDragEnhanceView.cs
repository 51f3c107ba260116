/*
 * Forwards drag events on an item to its EnhanceScrollView and disables the item's Button for the
 * length of the drag, so releasing a drag is not taken as a click. SetScrollView must be called
 * first, because it caches the Button that OnBeginDrag and OnEndDrag use without a null check.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UDragEnhanceView : EventTrigger {
    private EnhanceScrollView enhanceScrollView;
	private Button clickbtn;


    public void SetScrollView(EnhanceScrollView view)
	{
        enhanceScrollView = view;
		clickbtn = gameObject.GetComponent<Button> ();
	}
   
    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
		clickbtn.enabled = false;
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        if (enhanceScrollView != null)
        {
            enhanceScrollView.OnDragEnhanceViewMove(eventData.delta);
        }
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        if (enhanceScrollView != null)
        {
            enhanceScrollView.OnDragEnhanceViewEnd();
        }
		clickbtn.enabled = true;
    }
}
