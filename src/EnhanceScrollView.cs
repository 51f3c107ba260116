using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cat carousel: the items follow a drag and settle on the nearest cat at its end, or on a
/// tapped cat; the settled index is the loading script's cat_id.
/// </summary>
public class EnhanceScrollView : MonoBehaviour
{
	public float cellWidth = 600f;
	private UDragEnhanceView[] items;
	private float center;
	private loading load;

	void Start()
	{
		items = GetComponentsInChildren<UDragEnhanceView>(true);
		load = GameObject.Find("GameMusic").GetComponent<loading>();
		for (int i = 0; i < items.Length; i++) {
			int index = i;
			items[i].SetScrollView(this);
			items[i].GetComponent<Button>().onClick.AddListener(() => SetSelect(index));
		}
		SetSelect(load.cat_id);
	}

	public void OnDragEnhanceViewMove(Vector2 delta)
	{
		center = Mathf.Clamp(center - delta.x / cellWidth, 0, items.Length - 1);
		UpdateItems();
	}

	public void OnDragEnhanceViewEnd()
	{
		SetSelect(Mathf.RoundToInt(center));
	}

	void SetSelect(int index)
	{
		center = index;
		UpdateItems();
		load.cat_id = index;
	}

	void UpdateItems()
	{
		for (int i = 0; i < items.Length; i++) {
			items[i].transform.localPosition = new Vector3((i - center) * cellWidth, 0, 0);
		}
	}
}
