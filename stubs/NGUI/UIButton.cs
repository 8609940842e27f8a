// Replacement for the NGUI plug-in (not in any registry): UIButton, a UIButtonColor whose normal sprite name is shown by the target's UISprite.
public class UIButton : UIButtonColor
{
	string mNormalSprite;
	UISprite mSprite;

	protected override void OnInit()
	{
		base.OnInit();
		mSprite = tweenTarget.GetComponent<UISprite>();
		if (mSprite != null) mNormalSprite = mSprite.spriteName;
	}

	public string normalSprite
	{
		get
		{
			if (!mInitDone) OnInit();
			return mNormalSprite;
		}
		set
		{
			if (!mInitDone) OnInit();
			mNormalSprite = value;
			if (mSprite != null) mSprite.spriteName = value;
		}
	}
}
