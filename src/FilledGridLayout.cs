/*
 * Sets the cell size of the GridLayoutGroup every frame so the children fill this object's rect.
 * The length along the start axis is split among the children, and each cell gets the full cross
 * length.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (GridLayoutGroup))]
[ExecuteInEditMode]
public class FilledGridLayout : MonoBehaviour
{
	RectTransform rectTransform;
	GridLayoutGroup gridLayoutGroup;

    Vector2 m_LastKnownScreenSize;

	int childCount;

	void Start ()
	{
		gridLayoutGroup = GetComponent<GridLayoutGroup>();
		rectTransform = GetComponent<RectTransform>();
	}

	void Update ()
	{
		UpdateChildren();
	}

	void UpdateChildren(){
		// A single child takes the whole rect, with no spacing deducted.
		if(transform.childCount == 1)
			SetChildrenSize(rectTransform.rect.width, rectTransform.rect.height);
		else{
			// Spacing is subtracted once per child on both axes. With a 500-wide rect, spacing 10,
			// three children and a horizontal start axis, cells are (500 - 30) / 3 = 156.67 wide
			// and the full height minus 30 tall.
			float x = rectTransform.rect.width - gridLayoutGroup.spacing.x * transform.childCount;
			float y = rectTransform.rect.height - gridLayoutGroup.spacing.y * transform.childCount;
			SetChildrenSize(x / (gridLayoutGroup.startAxis == GridLayoutGroup.Axis.Horizontal ? transform.childCount: 1), y / (gridLayoutGroup.startAxis == GridLayoutGroup.Axis.Vertical ? transform.childCount: 1));
		}
	}

	bool HasUpdatedScreen ()
	{
		bool updatedScreen = m_LastKnownScreenSize.x != Screen.width || m_LastKnownScreenSize.y != Screen.height;
		m_LastKnownScreenSize.Set(Screen.width, Screen.height);
		return updatedScreen;
	}

	void SetChildrenSize (Vector2 newSize)
	{
		gridLayoutGroup.cellSize = newSize;
	}

	void SetChildrenSize (float newSizeX, float newSizeY)
	{
		SetChildrenSize (new Vector2(newSizeX, newSizeY));
	}
}
