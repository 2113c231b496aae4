/*
 * On every enable, RH_CP_VolumeOptionApply sets its AudioSource's volume from the SFX setting,
 * either replacing the volume or scaling the one it first had. The static Volume class reads the master
 * and SFX levels from the player's saved volume settings through the RHSMainManager singleton.
 */
using UnityEngine;
using Melmemex.Audio;

namespace Melmemex.Audio
{
	/// <summary>
	/// 볼륨 옵션에서 볼륨의 값을 오디오 소스에 적용한다.
	/// </summary>
	[RequireComponent(typeof(AudioSource))]
	[AddComponentMenu("Melmemex/Audio/Volume Apply")]
	public class RH_CP_VolumeOptionApply : MonoBehaviour
	{
		public AudioSource	source;
		public bool			relativeVolumeApply;
		float				baseVolume = -1f;
		
		void			OnEnable()
		{
			// Falls back to the sibling AudioSource that RequireComponent guarantees.
			if(source == null)
				source = gameObject.GetComponent<AudioSource>();
			
			//상대적
			if(relativeVolumeApply)
			{
				// Multiplies the volume the source had at the first enable. For example, 0.8 with
				// SFX 0.5 gives 0.4, on every enable.
				if(baseVolume < 0f)
					baseVolume = source.volume;
				source.volume = baseVolume * Volume.SFX;		
			}
			else
			{
				source.volume = Volume.SFX;
			}
		}
	}
	
	// 볼륨의 값을 갖고 있는 클래스.
	public static class Volume
	{
		private static	float 		master;
		private static	float		sfx;
		private static bool			initialized = false;	
		
		public static float 		Master 
		{
			get 
			{
				// While initialized is false, every read refreshes the cached value from the
				// player's volume settings.
				if(!initialized)
				{
					master		= RHSMainManager.Instance.dataManager.playerData.playerInformation.volumeSettingInfo.master;		
				}
				
				return master;
			}
		}
		
		public static float 		SFX
		{
			get 
			{
				if(!initialized)
				{
					sfx		= RHSMainManager.Instance.dataManager.playerData.playerInformation.volumeSettingInfo.sfx;		
				}
				
				return sfx;
			}
		}
	}
}
