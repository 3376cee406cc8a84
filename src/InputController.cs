/*
 * Turns world touches into callbacks on objects in the selectable layer while no shop, map or main
 * menu is open. A touch that begins on such an object selects it only if that object's
 * ITouchListener accepts it; the matching end is then sent to the same object and the selection is
 * cleared.
 */
using UnityEngine;

public class TouchInfo
{
	public Vector2 Position;

	public int FingerID;
}

public class InputController : MonoBehaviourSingleton<InputController>
{
	private int SelectableMask;

	private GameObject SelectObject;

	private Vector2 TouchStarted = Vector2.zero;

	public ShopTown ShopTownMenu;

	public ShopCar ShopCarMenu;

	public ShopMoney ShopMoney;

	public GameObject MainMenu;

	public UIMap UIMapMenu;

	private void Start()
	{
		// Mask with only the selectable layer's bit set; layer 8 would give 256.
		SelectableMask = 1 << GAMELayers.L_Selectable;
	}

	private void Update()
	{
		if (!IsUIBeh())
		{
			TouchInfo touchInfo = new TouchInfo();
			touchInfo.FingerID = -1;
			touchInfo.Position = Input.mousePosition;
			Touch[] touches = Input.touches;
			foreach (Touch touch in touches)
			{
				switch (touch.phase)
				{
				case TouchPhase.Began:
					touchBegunLogic(touchInfo, Camera.main.ScreenPointToRay(touch.position));
					break;
				case TouchPhase.Canceled:
				case TouchPhase.Ended:
					touchEndLogic(touchInfo, Camera.main.ScreenPointToRay(touch.position));
					break;
				}
				// This break leaves the loop after the first entry, so each frame only the first
				// touch is handled, and Moved or Stationary phases do nothing.
				break;
			}
		}
	}

	private void touchBegunLogic(TouchInfo info, Ray ray)
	{
		// Hits within 100 units on the selectable layer; the first entry's object is asked through
		// TouchBegan and kept as the selection only if it returns true.
		RaycastHit[] hits = Physics.RaycastAll(ray, 100f, SelectableMask);
		if (hits.Length > 0 && hits[0].collider != null && TouchBegan(info, hits[0].collider.gameObject))
		{
			SelectObject = hits[0].collider.gameObject;
			TouchStarted = info.Position;
		}
	}

	private void TouchMovedLogic(TouchInfo info)
	{
	}

	/// <summary>
	/// The end goes to the object chosen at the start, wherever the touch ends; the ray is not
	/// used.
	/// </summary>
	private void touchEndLogic(TouchInfo info, Ray ray)
	{
		if (SelectObject != null)
		{
			TouchEnded(info, SelectObject);
		}
		SelectObject = null;
	}

	public bool TouchBegan(TouchInfo info, GameObject go)
	{
		// The object must have a component implementing ITouchListener.
		ITouchListener touchListener = go.GetComponent(typeof(ITouchListener)) as ITouchListener;
		return touchListener.OnTouchBegan(info);
	}

	public bool TouchMoved(TouchInfo info, GameObject go)
	{
		ITouchListener touchListener = go.GetComponent(typeof(ITouchListener)) as ITouchListener;
		return touchListener.OnTouchMoved(info);
	}

	public bool TouchEnded(TouchInfo info, GameObject go)
	{
		ITouchListener touchListener = go.GetComponent(typeof(ITouchListener)) as ITouchListener;
		return touchListener.OnTouchEnded(info);
	}

	public void Init()
	{
	}

	/// <summary>
	/// True while any shop, the map or the main menu object is active; Update then ignores touches.
	/// </summary>
	public bool IsUIBeh()
	{
		return ShopTownMenu.IsOpen || ShopCarMenu.IsOpen || ShopMoney.IsOpen || UIMapMenu.IsUse() || MainMenu.activeSelf;
	}
}
