/*
 * Component that holds two inspector-set audio clips, purchaseAudioClip and ChallengeCompleat.
 */
using UnityEngine;

namespace Melmemex.Components
{
    [AddComponentMenu("Melmemex/Components/Audio Holder")]
    public class RH_CP_AudioClipHolder : MonoBehaviour
    {
		public AudioClip				purchaseAudioClip;
		public AudioClip				ChallengeCompleat;
    }
}
