/*
 * Keeps a stepped UISlider and a static signed step in sync, with steps running from -center to
 * +center around the middle notch. On enable, the stored nowStep is clamped and pushed to the
 * slider. Each slider change converts the value back to a step.
 */
using UnityEngine;

public class RHUI_Sync : MonoBehaviour
{
    public UISlider slider;

    public static int nowStep;
    public static float value=0;
    int totalStep;        //총 step의 갯수

    public void SetSyncStep( int step )
    {
        nowStep = step;
    }

    void OnEnable()
    {
        slider = gameObject.GetComponent<UISlider>();
        totalStep = slider.numberOfSteps;

        SetSyncValue( nowStep );
    }

    void OnSliderChange()
    {
        value = slider.sliderValue;

        nowStep = ConverStepFromValue( value );
    }

    //총 step 갯수 7개인 경우에는 index는 ( 0 , 1, 2, 3, 4, 5, 6 ) 이며, 3 is center
    void SetSyncValue( int step )
    {
        int center = totalStep / 2;

        if( step > 0 && step > center )
        {
            step = center;
        }
        else if( step < 0 && step < center * -1 )
        {
            step = center * -1;
        }
        int nowIdx = step + center;

        // E.g. 7 steps: center 3 and unit 1/6, so step 5 clamps to 3, giving index 6 and value
        // 1.0.
        float stepUnit = 1.0f / ( totalStep - 1 );
        float nowPosition = stepUnit * nowIdx;

        nowStep = step;
        slider.sliderValue = nowPosition;
        OnSliderChange();
    }

    int ConverStepFromValue( float value )
    {
        float idxUnit = 1.0f / ( totalStep - 1 );
        // Compared in hundredths, and the first notch at or above the value wins; e.g. value 0.5
        // with 7 steps gives index 3 and step 0.
        int sliderValue = (int)( value * 100.0f );
        int middleIdx = 0;

        // caculate Idx, idx is Middle value
        for(int i = 0; i < totalStep; ++i )
        {
            float curSliderValue = idxUnit * i;
            int intCurSliderValue = (int)( curSliderValue * 100.0f );
            if( intCurSliderValue >= sliderValue )
            {
                middleIdx = i;
                break;
            }
        }

        // caculate Step Value
        return middleIdx - totalStep / 2;
    }
}
