using UnityEngine;

[System.Serializable]
public class MRInfo
{
	public AudioClip musicClip;
	public float BPM;
}


public class CAudio : MonoBehaviour {

	public AudioClip[] musicAudioClips; //배경음
	public string[] songIDList;
	public SongInfo[] songInfos;

	public AudioSource musicAudioSource;
	
	/* 
	 *  @brief 비트는 한박자이며, 비트의 주기는 곡마다 다르므로 곡의 해당하는 곡의 BPM에 따라 자동 계산하며, 비트의 주기를 계산 하는 공식은 아래와 같다.
	 * 
	 * 	비트의 주기 = 스테이지의 BGM의 BPM 값을 가져와서 60 / BPM 을 해주면, 비트의 주기가 나옴.
	 *  
	 * 	예시. 1박자 비트의 주기를 구할 때, BPM 값 120의 주기는 => 60 / 120 = 0.5 임. 즉 0.5의 주기값을 가짐.
	 * 
	 * */

	public float BPM; // 현재 곡의 BPM을 저장하는 변수
	
	public double musicStartedTime;

	public void StoreMR(int sceneNumber)
	{
		if(sceneNumber != 0) //클리어 화면일 때 비우기.
		{
			musicAudioClips[sceneNumber-1] = null;
		}
		musicAudioSource.clip = musicAudioClips[sceneNumber];
		BPM = songInfos[sceneNumber].bpm;
	}

	public void PlayMR()
	{
		musicAudioSource.Play();
		musicStartedTime = AudioSettings.dspTime;
	}

	public void StopMR()
	{
		musicAudioSource.Stop();
	}

	public float GetMusicPlayedTime()
	{
		if(musicAudioSource)
			return musicAudioSource.time;
		return 0f;
	}

	// 음악의 총 러닝타임을 가져오는 함수
	public float getMusicLength()
	{
		if(musicAudioSource)
			return musicAudioSource.clip.length;
		else
			return 0f;
	}

	// 음악의 현재 샘플값을 가져오는 함수
	public float getMusicCurrentSample()
	{
		return musicAudioSource.timeSamples;
	}

	public int getCurrentBeat()
	{
		return (int)(musicAudioSource.time/CurrentBpmToTime());
	}

	public BeatInfo GetBeatInfo()
	{
		BeatInfo resultBeatInfo = new BeatInfo();
		
		resultBeatInfo.Beat = getCurrentBeat();
		resultBeatInfo.beatTime = GetMusicPlayedTime() - (CurrentBpmToTime() * resultBeatInfo.Beat);
		
		return resultBeatInfo;
	}

	// 현재 곡의 BPM을 초로 변환하는 함수. BPM에 맞는 비트의 주기를 반환.
	// 비트의 주기 = 스테이지의 BGM의 BPM 값을 가져와서 60 / BPM 을 해주면, 비트의 주기가 나옴.
	// 예시. 1박자 비트의 주기를 구할 때, BPM 값 120의 주기는 => 60 / 120 = 0.5 임. 즉 0.5의 주기값을 가짐.
	public float CurrentBpmToTime()
	{
		return 60 / BPM;
	}

	// 현재 곡의 BPM을 초로 변환하는 함수. BPM에 맞는 비트의 주기를 반환.
	// 비트의 주기 = 스테이지의 BGM의 BPM 값을 가져와서 60 / BPM 을 해주면, 비트의 주기가 나옴.
	// 예시. 1박자 비트의 주기를 구할 때, BPM 값 120의 주기는 => 60 / 120 = 0.5 임. 즉 0.5의 주기값을 가짐.
	public double CurrentBpmToTimeDouble()
	{
		return 60 / (double)BPM;
	}

	
	public void OnRetire()
	{
		musicAudioSource.Stop();
	}

	public void ChangeVolume(float volumn)
	{
		musicAudioSource.volume = volumn;
	}

	public void SceneStarted()
	{
		PlayMR();
	}
}
