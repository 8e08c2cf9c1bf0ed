using UnityEngine;
using UnityEngine.EventSystems;

public class TestOver : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

	/// <summary>
	/// Shared by all instances, so whichever enter or exit came last decides it.
	/// </summary>
	public static bool isOver = false;


	//called when mouse is over sprite
	public void OnPointerEnter (PointerEventData eventData)
	{
		isOver = true;
	}

	//called when mouse is not over sprite anymore
	public void OnPointerExit (PointerEventData eventData)
	{
		isOver = false;
	}
}
