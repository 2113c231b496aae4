/*
 * Drives the download scene. It checks its UI references, sets the manager's main state to
 * DOWNLOAD, waits for the asset bundle helper, then starts downloading all assets and subscribes
 * to progress and state events. Progress updates move the slider and write the download's own
 * percentage into the label. When the download closes, its result decides whether the helper still
 * needs an update, and the FirstLoading scene is loaded again.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;
using JsonFx.Json;
using Melmemex.Maincore.Helpers;
using Melmemex.Network;

namespace Melmemex.UI
{
    public class RH_CP_DownloadScene : MonoBehaviour
    {
        public UILabel percentLabel;

        public UISlider slider;

        // 서버 URL 임시
        string tempURL = "http://server.melveno.example:8080/MelmemexStationTest/";

        RHSMainManager mainMgr;
        RHStringHandler stringHandler;

        DownloadStateInfo downInfo;

        IEnumerator Start()
        {
            if (percentLabel == null || slider == null)
            {
                // Missing UI references stop the scene at once with the object's name, before
                // InitUI would touch them.
                throw new System.NotImplementedException(this.name);
            }

            this.InitUI();

            // 메인 메니저 로드 확인
            if (mainMgr == null)
            {
                mainMgr = RHSMainManager.Instance;
            }
            mainMgr.mainState = MAIN_STATE.DOWNLOAD;

            // 스트링 핸들러 로드 확인
            if (stringHandler == null)
            {
                stringHandler = mainMgr.dataManager.stringHandler;
            }

            // 어셋 핼퍼 준비될때까지 기다림
            while (!mainMgr.assetBundleHelper.isInitialized)
            {
                yield return null;
            }

            // 다운로드 시작
            downInfo = mainMgr.assetBundleHelper.DownloadAllAsset(OnDownloadClosed);

            // 다운로드 상황을 받아옴
            downInfo.Downloader.progressChangeEvent += OnDownloadProgressChanged;

            // 다운로드 상태 확인
            downInfo.DownloadStateChangedEvent += OnDownloadStateChanged;
        }

        void OnDownloadStateChanged(DOWNLOAD_STATE state)
        {
            switch (state)
            {
                case DOWNLOAD_STATE.Downloading :
                    PrintDebug(downInfo.currentDownloadingFaileName);
                    break;
            }
            PrintDebug(state);
        }

        /// <summary>
        /// A false result sets isNeedToUpdate to true, so the FirstLoading scene loaded next asks
        /// for the data download again; a true result clears the flag.
        /// </summary>
        void OnDownloadClosed(bool result)
        {
            PrintDebug(result);

            // 메모리 잡고 있는 다운 정보 버림.
            downInfo = null;

            //GarbageCollect
            GC.Collect();

            RHSMainManager.Instance.assetBundleHelper.isNeedToUpdate = !result;
            Application.LoadLevel("FirstLoading");
        }

        void OnDownloadProgressChanged(float value)
        {
            // Ignores progress once OnDownloadClosed has cleared downInfo.
            if (this.slider == null || this.downInfo == null || this.percentLabel == null)
            {
                return;
            }
            this.slider.sliderValue = value;
            // The label shows downInfo.ProgressPercent rather than the slider value passed in,
            // e.g. "42%".
            this.percentLabel.text = string.Format("{0}%", this.downInfo.ProgressPercent);
        }

        void DrawPopupDownFailed()
        {
        }

        void InitUI()
        {
            slider.sliderValue = 0.0f;
            percentLabel.text = "0%";
        }

        void PrintDebug(object message)
        {
        }
    }
}
