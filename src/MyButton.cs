using System;
using UnityEngine;
using System.Collections;

public class MyButton : MonoBehaviour
{
	/// <summary>
	/// The tk2d item this button answers to; Awake fills it from the same GameObject when left
	/// unset, and every raycast in Update and EndTouch is compared against it by reference.
	/// </summary>
	public tk2dUIItem uiItem;
	private tk2dBaseSprite sprite;
	public string spriteName;
	public string spritePressedName;
	/// <summary>
	/// Set by BeginTouch and cleared by EndTouch; the release, drag-cancel and slide-off handling
	/// in Update runs only while it is true.
	/// </summary>
	private bool isTouching = false;
	public GameObject target;
	public string onClickName;
	public GameObject pressed;
	public GameObject unPressed;
	/// <summary>
	/// Screen position of the latest press on this item; BeginTouch posts it with the click-effect
	/// notification.
	/// </summary>
	private Vector3 touchPosition;
	public bool isHavePictureChange = false;
	/// <summary>
	/// Static, so once EndTouch sets it after a guided click, Update returns at once on every
	/// MyButton instance until other code clears it.
	/// </summary>
	public static bool isFreeze = false;

	// Use this for initialization
	void Awake () {
		if (uiItem == null) {
			uiItem = GetComponent<tk2dUIItem>();
			if (uiItem == null)
			{
				Debug.LogError("No UI Item!!!!!!!!!");
			}
		}

		// When a sprite is present and isHavePictureChange is false, empty names default to the
		// current frame and that name plus "Press", so a frame "Play" gives "PlayPress".
		sprite = GetComponent<tk2dBaseSprite>();
		if (sprite != null && isHavePictureChange == false) {
			if(isHavePictureChange == true)
			{
				return;
			}
			if(spriteName == null || spriteName.Trim().Length == 0){
				spriteName = sprite.CurrentSprite.name;
			}
			if(spritePressedName == null || spritePressedName.Trim().Length == 0)
			{
				spritePressedName = spriteName + "Press";
			}	
		}

		if(target == null)
		{
			target = this.gameObject;
		}

		// onClickName is read without a null check, so it must at least be an empty string here.
		if(onClickName.Length == 0)
		{
			if(isHavePictureChange == true)
			{
				return;
			}
			Debug.LogWarning("ThisName = '" + gameObject.name + "'  :   My Button OnClick No Method!!!!!");
		}
	}
	
	private void ButtonDown()
	{
		// The sprite is fetched again on each call, so a sprite added or removed after Awake is
		// picked up. Without a sprite, the pressed and unPressed objects are toggled instead, and
		// both must be assigned unless isHavePictureChange is set.
		sprite = GetComponent<tk2dBaseSprite>();

		if(sprite != null)
		{
			int id = sprite.GetSpriteIdByName(spritePressedName);
			if(sprite.spriteId !=id)
			{
				sprite.spriteId = id;
			}
		}else
		{
			if(isHavePictureChange == true)
			{
				return;
			}
			pressed.SetActive(true);
			unPressed.SetActive(false);
		}
	}
	
	private void ButtonUp()
	{

		// Mirrors ButtonDown: it restores spriteName, or shows unPressed and hides pressed.
		sprite = GetComponent<tk2dBaseSprite>();

		if(sprite != null)
		{

			int id = sprite.GetSpriteIdByName(spriteName);
			
			if(sprite.spriteId != id)
			{
				sprite.spriteId = id;
			}
		}else
		{
			if(isHavePictureChange == true)
			{
				return;
			}
			pressed.SetActive(false);
			unPressed.SetActive(true);
		}
	}

	/// <summary>
	/// Returns true when this GameObject's name is not in the fixed list; for such names it also
	/// passes the name to Cheats and logs the current guide index and step.
	/// </summary>
	private bool GuideSpecialCheckisFail()
	{
		bool isFail = false;
		int guideIndex = ServiceFactory.SharedFactory.GetGuideService ().GetGuideIndex ();
		if (name != "1-ConversationContioner" &&
		    name != "1_DieRushController " &&
		    name != "0_ToolRebirthController" &&
		    name != "PlayingPause" &&
		    name != "1_DiamondRebirthController" &&
		    name != "7-hide" &&
		    name != "Icon" &&
		    name != "1_Icon" &&
		    name != "ReturnGame" &&
		    name != "BackToMenu" &&
		    name != "GuideButton" &&
		    name != "1-cancel_G" &&
		    name != "2-confirm_G" &&
		    name != "1-Show_G" &&
		    name != "EndButton_G" &&
		    name != "1-signInbutton" &&
		    name != "ensure_G" &&
		    name != "2-ConfirmButton_G" &&
		    name != "1-ensure_G" &&
		    name != "2-cancel_G") {
			Cheats (name);
			Debug.Log ("新手引导不要乱求点 Index=" + ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() + " Step=" + ServiceFactory.SharedFactory.GetGuideService().GetGuideStep() + " YouClickedButtonName=" + name);
			isFail = true;

		}
		return isFail;
	}

	private void BeginTouch()
	{
		// A name outside the list goes on only when the guide check service accepts this
		// GameObject.
		if(GuideSpecialCheckisFail() == true)
		{
			if(ServiceFactory.SharedFactory.GetGuideCheckService().GuideCheckIsTrue(gameObject) == false)
			{
				return;
			}
		}
		Hashtable eventData = new Hashtable();
		eventData[ScreenTouchEffect.POSITION_KEY] = touchPosition;
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SHOW_CLICK_EFFECT, eventData);
		isTouching = true;
		ButtonDown();
	}
	private void EndTouch(Vector3 position, bool shouldClick = true)
	{
		Debug.Log ("there?" + ServiceFactory.SharedFactory.GetGuideCheckService().GuideCheckIsTrue(gameObject) + "  --  " + GuideSpecialCheckisFail());
		if(ServiceFactory.SharedFactory.GetGuideCheckService().GuideCheckIsTrue(gameObject) == false)
		{
			if(GuideSpecialCheckisFail() == true)
			{
				Debug.Log ("新手引导不要乱求点");
				return;
			}
		}
		isTouching = false;
		ButtonUp();
		// The click fires only if the release point still hits this same item and shouldClick is
		// true. A drag-cancelled release passes false, so the visual resets but no message is
		// sent.
		tk2dUIItem othUIItem = tk2dUIManager.Instance.RaycastForUIItem(position);
		if(uiItem == othUIItem && shouldClick)
		{
			// For names outside the list, it advances the guide step, hides the finger page, and
			// starts the finger moving again unless the guide index is now -1.
			if (GuideSpecialCheckisFail() == true)
			{
				Debug.Log ("Click Success");
				isFreeze = true;
				ServiceFactory.SharedFactory.GetGuideService().SetGuideStepToNext();
				Debug.Log ("GuideIndexIndexNow=" + ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex ());
				NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_HIDE_GUIDE_FINGER_PAGE);
				if(ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex () != -1)
				{
					NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_START_MOVE_FINGER);
				}
			}
			DoSendMessage(onClickName);
		}
	}
	
	private bool IsScrollViewDragging()
	{
		// Any scroll view that is dragging counts, not only one that holds this button.
		foreach(UIScrollView scrollView in ScrollViewContainer.scrollViews)
		{
			if (scrollView.isDragging) {
				Debug.LogError("拖动");
				return true;
			}
		}
		return false;
	}
	
	void Update () {
		if(isFreeze)
		{
			return;
		}
		// Ends the press without clicking once a scroll view starts dragging, so scrolling over a
		// button does not trigger it.
		if(isTouching && IsScrollViewDragging())
		{
			EndTouch(Input.mousePosition, false);
		}

		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			switch(touch.phase)
			{
			case TouchPhase.Began:
				// A touch begin only records touchPosition; isTouching is set only through the
				// mouse-down branch below.
				if(!isTouching)
				{
					tk2dUIItem ss = tk2dUIManager.Instance.RaycastForUIItem(touch.position);
					if(ss == uiItem)
					{
						touchPosition = touch.position;
					}
				}
				break;
			case TouchPhase.Ended:
				if(isTouching){
					EndTouch(touch.position);
				}
				break;
			case TouchPhase.Canceled:
				if(isTouching){
					EndTouch(touch.position);
				}
				break;
			}
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			tk2dUIItem ss = tk2dUIManager.Instance.RaycastForUIItem(Input.mousePosition);
			if(ss == uiItem)
			{
				touchPosition = Input.mousePosition;
				BeginTouch();
			}
		}
		
		if(isTouching && Input.GetMouseButtonUp(0))
		{
			EndTouch(Input.mousePosition);
		}
		
		// While the press is held, the look follows the pointer: sliding off the item shows the
		// released look, and sliding back shows the pressed look again.
		if(isTouching)
		{
			tk2dUIItem ss = tk2dUIManager.Instance.RaycastForUIItem(Input.mousePosition);
			if(uiItem == ss)
			{
				ButtonDown();
			}
			else if(ss != uiItem)
			{
				ButtonUp();
			}
		}
	}
	
	private void DoSendMessage(string methodName)
	{
		if(target != null && methodName.Length > 0)
		{
			// With RequireReceiver, Unity logs an error when nothing on target has a method named
			// methodName; the button itself is passed as the argument.
			target.SendMessage(methodName, this, SendMessageOptions.RequireReceiver);
		}
	}
		public void Test()
		{
			Debug.Log ("hello");
		}
//秘籍输入
	void Cheats(string str)
	{
		// Each known button name adds an entry to GeneralControler's cheat sequence, and the start
		// name clears the list.
		if (str == "EventButtom") {
			GeneralControler.CheatsAdd_0();
		}
		else if (str == "RecruitButtom") {
			GeneralControler.CheatsAdd_1();
		}
		else if (str == "StartButtom") {
			GeneralControler.cheatsList.Clear();
			Debug.Log("<color=white>输入秘籍清空:</color> ");
		}
	}
}
