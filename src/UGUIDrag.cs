/*
 * Makes a UI element follow the pointer while keeping the point where it was grabbed. The first
 * position sample of a drag stores the offset between the element and the pointer's point on the
 * element's plane, and later samples place the element at pointer plus offset. The element needs a
 * Collider, which is off during the drag, and a RectTransform.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UGUIDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
	//是否拖拽
	bool isDrag = false;
	Vector3 offset = Vector3.zero;

	public void OnBeginDrag(PointerEventData eventData)
	{
		// With isDrag false, SetDragObjPostion stores the offset instead of moving the element.
		// For example, an element at (5,0,0) with the pointer at (3,0,0) gives an offset of
		// (2,0,0).
		isDrag = false;
		//开始拖拽的时候，将这个组件关闭
		GetComponent<Collider>().enabled = false;
		//设置坐标
		SetDragObjPostion(eventData);
	}

	public void OnDrag(PointerEventData eventData)
	{
		isDrag = true;
		//设置坐标的时候，不会产生偏移
		SetDragObjPostion(eventData);
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		//结束拖拽的时候，碰撞器开启
		GetComponent<Collider>().enabled = true;

		//得到当前的位置，重新赋值一下z轴
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 0);
		//设置坐标
		SetDragObjPostion(eventData);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
	}


	/// <summary>
	/// 设置坐标
	/// </summary>
	/// <param name="eventData"></param>
	void SetDragObjPostion(PointerEventData eventData)
	{
		RectTransform rt = GetComponent<RectTransform>();

		//eventData.position 拖拽的时候，获取屏幕二维坐标
		//eventData.pressEventCamera 当前的Enent System的Camera 这里是UICamera
		Vector3 pos;
		//将屏幕坐标转换为世界坐标，获得当前对象的RectTransform，当前坐标，当前的摄像机，输出坐标
		if (RectTransformUtility.ScreenPointToWorldPointInRectangle (rt, eventData.position, eventData.pressEventCamera, out pos))
		{
			if (isDrag)
			{
				// Without the stored offset, the element's pivot would snap to the pointer.
				rt.position = pos + offset;
			}
			else
			{
				offset = rt. position - pos;
			}
		}
	}
}
