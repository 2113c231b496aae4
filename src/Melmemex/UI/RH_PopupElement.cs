namespace Melmemex.UI
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Lobby 씬에서 사용할 팝업창들을 가지고 있는 스크립터블 객체입니다.
    /// </summary>
    [Serializable]
    public class RH_PopupElement : ScriptableObject
    {
        [SerializeField]
        private GameObject popupWindowCamera;
        [SerializeField]
        private List<PopupWindowInfo> popupWindowInfoList;

        public GameObject PopupWindowCamera
        {
            get
            {
                if (popupWindowCamera != null)
                {
                    return popupWindowCamera;
                }

                return null;
            }
        }

        public List<PopupWindowInfo> PopupWindowInfoList
        {
            get
            {
                return this.popupWindowInfoList;
            }
        }
    }

    /// <summary>
    /// 팝업창 메시지 전송에 사용할 팝업창 클래스입니다.
    /// </summary>
    public class PopupWindowContentsInfo
    {
        /// <summary>
        /// 해당 팝업창의 타입
        /// </summary>
        public PopupWindowType type;
        /// <summary>
        /// 해당 팝업창의 메시지
        /// </summary>
        public string message;
        /// <summary>
        /// 팝업창의 확인버튼 문자열 
        /// </summary>
        public string okButtonString;
        /// <summary>
        /// 팝업창의 콜백 함수
        /// </summary>
        public Action<PopupWindowResult> callBackFunc;

        public override string ToString()
        {
            return string.Format("[PopupWindowContentsInfo]\nType : {3}, Message : {0}, ButtonMessage : {1}, callBackFunc : {2}", message, okButtonString, callBackFunc != null ? callBackFunc.ToString() : "none", type);
        }
    }
}
