using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RHIntro_Temp : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
	    
        
        //GameCenter 등록
        InitGameCenter();

        //단말 로컬에 저장되어 있는 데이터로 초기화가 완료될때까지는 기다림
        while(RHSMainManager.Instance.isInitialized == false)
            yield return null;

        yield return new WaitForSeconds(2.5f);

        AsyncOperation async = Application.LoadLevelAdditiveAsync("Title_MelmeMexStation");
        yield return async;

        Time.timeScale = 1.0f;

        yield return new WaitForSeconds( 1.2f );

        Destroy(gameObject);
    }
    private void InitGameCenter()
    {
    }
}
