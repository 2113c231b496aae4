/*
 * A mutable record of one download run. RH_Downloader writes to it and callers poll it. Only
 * writes through CurrentState raise DownloadStateChangedEvent. Fields set directly notify nobody.
 */
using UnityEngine;

using Melmemex.AssetBundle;

namespace Melmemex.Network
{
    public class DownloadStateInfo
    {
        RH_Downloader downloader = null;
        /// <summary>
        /// Returns the downloader given to the constructor, or null if none was given. Both
        /// branches give the same result.
        /// </summary>
        public RH_Downloader Downloader
        {
            get
            {
                if (downloader != null)
                {
                    return downloader;
                }
                else
                {
                    return null;
                }
            }
        }

        public string currentDownloadingFaileName = string.Empty;
        public string currentProgressingURL = string.Empty;

        public float progress = 0.0f;
        public bool isProgressing = false;

        public float totalMbSize;
        public float downloadedMbSize;
        public System.Int64 totalByteSIze;

        public DOWNLOAD_STATE currentState;
        /// <summary>
        /// Every write through this property fires the event with the new value, even if the value
        /// did not change. Assigning the currentState field directly skips the event.
        /// </summary>
        public DOWNLOAD_STATE CurrentState
        {
            set
            {
                currentState = value;
                if (DownloadStateChangedEvent != null)
                {
                    DownloadStateChangedEvent(value);
                }
            }
            get
            {
                return currentState;
            }
        }

        public string errorString = string.Empty;

        public int ProgressPercent
        {
            get
            {
                // Expects progress in the range 0 to 1 and truncates the result, so 0.456 becomes
                // 45.
                return (int)(progress * 100);
            }
        }

        public event System.Action<DOWNLOAD_STATE> DownloadStateChangedEvent;

        public DownloadStateInfo(RH_Downloader downloader = null)
        {
            this.downloader = downloader;

        }

    }
}
