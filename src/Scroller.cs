/*
 * Moves a Target transform while the pointer drags over this object, along x, y or both as chosen
 * in Scrolling. OnPointerDown records the press point, OnDrag eases Target toward the drag offset
 * on each drag event, and OnPointerUp clears the press point. Update pushes Target back when its x
 * passes the limits and sets the flags OnDrag checks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;




public class Scroller : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {

	SpriteRenderer mySprite;

	public enum typesOfScrolling{Horizontal, Vertical, Both};

	public Vector2 initMousePos, FinalMousePos;

	[Header("Assign type of Scrolling")]
	public typesOfScrolling Scrolling;
	public Transform Target;
	/// <summary>
	/// The Lerp factor is sensitivity * Time.deltaTime: at 10 and 0.016 s per frame, each drag
	/// event covers 16% of the remaining gap.
	/// </summary>
	public float sensitivity=10f;
	/// <summary>
	/// Drag offset from the press point in screen pixels; dist.y is updated on every drag, dist.x
	/// only in Horizontal and Both modes.
	/// </summary>
	public Vector2 dist = Vector2.zero;

	[Header("Enter Values if Restriction",order=1)]
	[Space(-5,order=2)]
	[Header("Is needed in movement",order=3)]
	public Vector2 lowerScrollLimits;
	public Vector2 higherScrollLimits;

	private bool dontAllowX;
	private bool dontAllowY;






	void Start () {
		mySprite = GetComponent<SpriteRenderer> ();

	}
	
	public void OnPointerDown(PointerEventData pointerData)
	{
		FinalMousePos = Vector2.zero;
		initMousePos = pointerData.position;

	}

	public void OnDrag(PointerEventData pointerData)
	{
		

		FinalMousePos = pointerData.position;
		dist.y = FinalMousePos.y - initMousePos.y ;

		if (Scrolling == typesOfScrolling.Vertical) {

			// Limits count as set when the two x limits differ; then, unless dontAllowY is set,
			// Target moves only while its y lies in [lower.y, higher.y).
			if (lowerScrollLimits.x != higherScrollLimits.x && !dontAllowY) {
				if (Target.localPosition.y >= lowerScrollLimits.y) {
					if (Target.localPosition.y < higherScrollLimits.y) {
						// Example: y 0, dist.y 200 and factor 0.16 give a new y of 32.
						Target.localPosition = new Vector3 (Target.localPosition.x, Mathf.Lerp (Target.localPosition.y, dist.y, sensitivity * Time.deltaTime), Target.localPosition.z); 
					}
				}
			} else{
				Target.localPosition = new Vector3 (Target.localPosition.x, Mathf.Lerp (Target.localPosition.y, dist.y, sensitivity * Time.deltaTime), Target.localPosition.z);

		}



		}else if (Scrolling == typesOfScrolling.Horizontal) {

			dist.x = FinalMousePos.x - initMousePos.x;

			if (lowerScrollLimits.x != higherScrollLimits.x && !dontAllowX) {
					if (Target.localPosition.x >= lowerScrollLimits.x) {
						if (Target.localPosition.x < higherScrollLimits.x) {
							// Eases toward the current x plus the offset, not toward the offset
							// itself as the unlimited branch does.
							Target.localPosition = new Vector3 (Mathf.Lerp (Target.localPosition.x, Target.localPosition.x + dist.x, sensitivity * Time.deltaTime), Target.localPosition.y, Target.localPosition.z);

						}
					}
				} else {
					Target.localPosition = new Vector3 (Mathf.Lerp (Target.localPosition.x, dist.x, sensitivity * Time.deltaTime), Target.localPosition.y, Target.localPosition.z);

			}

		}else if (Scrolling == typesOfScrolling.Both) {
			
				dist = FinalMousePos - initMousePos;

				if (lowerScrollLimits.x != higherScrollLimits.x) {
					if (Target.localPosition.x >= lowerScrollLimits.x) {
						if (Target.localPosition.x < higherScrollLimits.x) {
							if (Target.localPosition.y >= lowerScrollLimits.y) {
								if (Target.localPosition.y < higherScrollLimits.y) {
									// Assigning a Vector2 sets localPosition.z to 0.
									Target.localPosition = Vector2.Lerp (Target.localPosition, dist, sensitivity * Time.deltaTime);
								}
							}
						}
					}
				} else{
					Target.localPosition = Vector2.Lerp (Target.localPosition, dist, sensitivity * Time.deltaTime);

			}
		}


	}



	public void OnPointerUp(PointerEventData pointerData)
	{
		initMousePos = Vector2.zero;

	}



	/// <summary>
	/// Outside the x limits, Target eases toward a point 100 units inside them: lower x 0 and x -20
	/// ease toward 100. dontAllowX marks passing the lower x limit, dontAllowY passing the higher
	/// one.
	/// </summary>
	void Update(){
		if (lowerScrollLimits.x != higherScrollLimits.x) {
			if (Target.localPosition.x < lowerScrollLimits.x) {
				Target.localPosition = new Vector3 (Mathf.Lerp (Target.localPosition.x, lowerScrollLimits.x + 100, sensitivity * Time.deltaTime), Target.localPosition.y, Target.localPosition.z);
				dontAllowX = true;
			}else{
				dontAllowX = false;
			}
			if (Target.localPosition.x > higherScrollLimits.x) {
				Target.localPosition = new Vector3 (Mathf.Lerp (Target.localPosition.x, higherScrollLimits.x - 100, sensitivity * Time.deltaTime), Target.localPosition.y, Target.localPosition.z);
				dontAllowY = true;
			}else {
				dontAllowY = false;
			}
		}
	}

}
