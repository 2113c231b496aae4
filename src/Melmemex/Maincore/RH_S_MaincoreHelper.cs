/*
 * Keeps one helper MonoBehaviour per type, each on its own inactive child GameObject. AddHelper
 * registers helpers and records their order. After Initialize, CoInit waits until the main manager
 * reports initialized, then activates every helper in that order. So each helper's Awake and
 * OnEnable run only at that point and in that order. Afterwards finishedEvent fires and
 * isInitialized becomes true. GetHelperComponent is the lookup other helpers use to find each
 * other.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Melmemex.Maincore.Helpers;

namespace Melmemex.Maincore
{
    public class RH_S_MaincoreHelper : Singleton<RH_S_MaincoreHelper>
    {
        public RHSMainManager mainMgr;

        protected Dictionary<System.Type, MonoBehaviour> componentsDict = new Dictionary<System.Type, MonoBehaviour>();

        protected Queue<System.Type> initializeOrder = new Queue<System.Type>();

        public Dictionary<System.Type, MonoBehaviour> ComponentDict
        {
            get
            {
                return componentsDict;
            }
        }

        public event System.Action finishedEvent;

        public bool isInitialized { get; private set; }

        protected RH_S_MaincoreHelper()
        {
        }
        void Start()
        {
            isInitialized = false;
            this.hideFlags = HideFlags.DontSave;
        }

        /// <summary>
        /// Example: AddHelper of RH_PurchaseHelper creates an inactive child named
        /// "(Helper)RH_PurchaseHelper". Registering the same type again logs a warning and returns
        /// null.
        /// </summary>
        public T AddHelper<T>() where T : MonoBehaviour
        {
            if (this.gameObject != null)
            {
                if (componentsDict.ContainsKey(typeof(T)) == false)
                {
                    GameObject obj = new GameObject();
                    obj.SetActive(false);
                    obj.transform.parent = this.transform;
                    obj.name = "(Helper)" + typeof(T).ToString().Replace("Melmemex.Maincore.Helpers.", string.Empty);
                    componentsDict[typeof(T)] = obj.AddComponent<T>();

                    initializeOrder.Enqueue(typeof(T));

                    return componentsDict[typeof(T)] as T;
                }
                else
                {
                    Debug.LogWarning(typeof(T).ToString() + " Tried to register. but it have registered already.");
                }
            }

            return null;
        }

        public T GetHelperComponent<T>() where T : MonoBehaviour
        {
            // Also returns null when the helper's object was destroyed, because Unity's null check
            // treats it as null.
            if (ComponentDict.ContainsKey(typeof(T)) && ComponentDict[typeof(T)] != null)
            {
                return ComponentDict[typeof(T)] as T;
            }

            return null;
        }

        public void Initialize(RHSMainManager mainMgr)
        {
            StartCoroutine(CoInit(mainMgr));
        }

        /// <summary>
        /// All queued helpers are activated in one frame. finishedEvent fires before isInitialized
        /// is set, so its listeners still read false.
        /// </summary>
        IEnumerator CoInit(RHSMainManager mainMgr)
        {
            while (mainMgr.isInitialized == false)
            {
                yield return null;
            }

            while (initializeOrder.Count > 0)
            {
                componentsDict[initializeOrder.Dequeue()].gameObject.SetActive(true);
            }

            if (finishedEvent != null)
            {
                finishedEvent();
            }

            isInitialized = true;
        }
    }
}
