/*
 * Animates an HP bar toward logicMgr.HP, but only while the game state is PLAYING, SEQUENCE or
 * LOAD_COMPLETE. At Start it widens the bar's three sprites by sizePerLevel in local x scale.
 * While the shown value moves it tints the inner sprite by direction, and it restores the original
 * colour on arrival.
 */
using UnityEngine;

public class RHUI_LifeSlider : MonoBehaviour {

	public RH_GameLogic		logicMgr;
	public UISlider 		sliderUI;
	public UISprite			outterSlider;
	public UISprite			innerSlider;
	public UISprite			backSlider;

	public Color			lifeDecreaseColor;
	public Color			lifeIncreaseColor;

	public float 		sliderAniSpeed= 2.0f;
	public int 		sizePerLevel = 15;
	
	private float outterSize;
	private float innerSize;
	private float backSize;
	
	private float preLife;
    private Color colorOrigin;

	/// <summary>
	/// Cached in Awake so that Update does not fetch the singleton every frame.
	/// </summary>
	private RHSMainManager mainMgr;
	
	// Use this for initialization

	void Awake()
	{
		mainMgr = RHSMainManager.Instance;
	}
	
	void Start ()
	{
		// Adds sizePerLevel to the x scale, so with the default 15 a sprite at x scale 200 becomes
		// 215.
		outterSize = ScaleRelatively( outterSlider.transform, sizePerLevel );
		innerSize = ScaleRelatively( innerSlider.transform, sizePerLevel );
		backSize = ScaleRelatively( backSlider.transform, sizePerLevel );

        colorOrigin = innerSlider.color;
	}
	
	// Update is called once per frame
	void Update ()
	{
        if ((mainMgr.gameState == GAME_STATE.PLAYING ||
            mainMgr.gameState == GAME_STATE.SEQUENCE ||
            mainMgr.gameState == GAME_STATE.LOAD_COMPLETE))
        {
            if (preLife != logicMgr.HP)
            {
                UpdateSlider();
            }
        }
	}
	void UpdateSlider ()
	{
		if ( preLife < logicMgr.HP)
		{
			// At the default speed of 2 per second, a drop from 100 to 90 HP takes 5 seconds;
			// preLife starts at 0, so the bar first fills from empty.
			preLife += sliderAniSpeed *Time.deltaTime;

            innerSlider.color = lifeIncreaseColor;

			if (preLife >= logicMgr.HP)
			{
				preLife = logicMgr.HP;
                innerSlider.color = colorOrigin;
			}
		}
		else
		{
			preLife -= sliderAniSpeed * Time.deltaTime;
            innerSlider.color = lifeDecreaseColor;
			if( preLife <= logicMgr.HP )
			{
				preLife = logicMgr.HP;
                innerSlider.color = colorOrigin;
			}
		}

		sliderUI.sliderValue = LifeToSliderValue( preLife );
	}
	float ScaleRelatively( Transform target, int targetSize )
	{
		Vector3 scaleTemp = target.localScale;
		scaleTemp.x += targetSize;
		target.localScale = scaleTemp;
		
		return scaleTemp.x;
	}

	float LifeToSliderValue( float life )
	{
		// Gives the slider fraction, e.g. 50 of a 100 max HP gives 0.5.
		return life / logicMgr.GetMaxHP();
	}
}
