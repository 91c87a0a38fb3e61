/*
 * Lays out copies of a prefab as a grid of equal cells inside a parent RectTransform, giving each
 * copy normalized anchors that cover its cell. Cells fill row by row from x = 0. RIGHT_UP puts row
 * 0 at the bottom and RIGHT_DOWN puts it at the top. A non-negative totalAmount stops the filling
 * early and leaves the remaining array cells null.
 */
using UnityEngine;

public class UIGrid 
{
	public enum FillDirection
	{
		RIGHT_DOWN,
		RIGHT_UP
	}
	
	private readonly GameObject[,] objects;
	private readonly RectTransform parentContainer;
	
	/// <summary>
	/// Creates a grid of the given size using the given prefab as template. 
	/// </summary>
	/// <param name="horizontalCellCount">Horizontal cell count.</param>
	/// <param name="verticalCellCount">Vertical cell count.</param>
	/// <param name="parentContainer">Parent container.</param>
	/// <param name="prefab">Prefab.</param>
	/// <param name="fillDirection">Fill direction.</param>
	/// <param name="totalAmount">Total amount.</param>
	public UIGrid( int horizontalCellCount, int verticalCellCount, RectTransform parentContainer, GameObject prefab, FillDirection fillDirection, int totalAmount = -1 )
	{
		this.parentContainer = parentContainer;
		objects = new GameObject[horizontalCellCount, verticalCellCount];
		
		//Prepare iteration variables.
		float cellWidth = 1f / horizontalCellCount;
		// Anchors are fractions of the parent, so a 4 by 2 grid gives cells 0.25 wide and 0.5
		// tall.
		float cellHeight = 1f / verticalCellCount;
		float halfCellWidth = cellWidth / 2;
		float halfCellHeight = cellHeight / 2;
		int count = 0;

		for ( int y = 0 ; y < verticalCellCount ; ++y )
		{
			for ( int x = 0 ; x < horizontalCellCount ; ++x )
			{
				// The break only leaves the inner loop, but every later row hits the same test at
				// once, so creation stops for good.
				if ( totalAmount > -1 && count >= totalAmount )
				{
					break;
				}

				GameObject inst = MonoBehaviour.Instantiate(prefab);
				inst.transform.SetParent( parentContainer );
				                    
				Vector2 anchor = Vector2.zero;
				
				switch ( fillDirection )
				{
					case FillDirection.RIGHT_UP:
						anchor = new Vector2( halfCellWidth + (x * cellWidth) , halfCellHeight + (y * cellHeight));
					break;

					case FillDirection.RIGHT_DOWN:
						// Flips the row order. With 2 rows, y = 0 gets a center of 0.75 and y = 1
						// gets a center of 0.25.
						anchor = new Vector2( halfCellWidth + (x * cellWidth) , halfCellHeight + ((verticalCellCount - y - 1) * cellHeight));
					break;
					
					default:
						anchor = new Vector2( halfCellWidth + (x * cellWidth) , halfCellHeight + (y * cellHeight));
					break;
				}

				// The min and max anchors span exactly the cell around its center. For example, x
				// = 1 in a 4-wide grid gives x anchors from 0.25 to 0.5.
				Vector2 anchor_min = new Vector2(anchor.x - halfCellWidth, anchor.y - halfCellHeight);
				Vector2 anchor_max = new Vector2(anchor.x + halfCellWidth, anchor.y + halfCellHeight);

				RectTransform rt = inst.GetComponent<RectTransform>();
				rt.anchorMin = anchor_min;
				rt.anchorMax = anchor_max;
				rt.StretchToAnchoredPosition();
				// SetParent keeps world scale by default, so the scale is reset to one after
				// reparenting.
				rt.localScale = Vector3.one;

				objects[x, y] = inst;
				count += 1;
			}
		}
	}

	public GameObject Get( int x, int y )
	{
		return objects[x, y];
	}

	public GameObject[,] GetAll()
	{
		return objects;
	}
}
