/*
 * Animates a fever bar toward logicMgr.fever at sliderAniSpeed units per second. While the bar
 * moves it tints the inner sprite by direction, and it restores the original colour once the shown
 * value matches.
 */
using UnityEngine;

public class RHFeverSlider : MonoBehaviour {

	public RH_GameLogic		logicMgr;
	public UISlider 		sliderUI;
	public UISprite			outterSlider;
	public UISprite			innerSlider;
	public UISprite			backSlider;

    public Color        FeverDecreaseColor;
    public Color        FeverIncreaseColor;
	
	public float 		sliderAniSpeed = 150;
	
	/// <summary>
	/// Starts at 0, so in the first frames the bar fills from empty up to the current fever.
	/// </summary>
	private float preFever;
    private Color colorOrigin;

	// Use this for initialization
	void Start () {
        colorOrigin = innerSlider.color;
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (preFever != logicMgr.fever)
		{
			UpdateSlider ();
		}
        else
        {
            innerSlider.color = colorOrigin;
        }
	}
	void UpdateSlider ()
	{
		if ( preFever < logicMgr.fever)
		{
			// At the default speed of 150 and 60 fps this moves about 2.5 units per frame, so
			// going from 0 to 300 takes 2 seconds; the clamp below stops overshoot.
			preFever += sliderAniSpeed * Time.deltaTime;

            innerSlider.color = FeverIncreaseColor;
			if (preFever >= logicMgr.fever)
			{
				preFever = logicMgr.fever;
			}
		}
		else
		{
			preFever -= sliderAniSpeed * Time.deltaTime;
            innerSlider.color = FeverDecreaseColor;
			if( preFever <= logicMgr.fever )
			{
				preFever = logicMgr.fever;
			}
		}

		sliderUI.sliderValue = FeverToSliderValue( preFever );
	}
	float FeverToSliderValue( float fever )
	{
		// Dividing by GetMaxFever gives the slider fraction, e.g. 150 of 300 gives 0.5.
		return fever / logicMgr.GetMaxFever();
	}
}
