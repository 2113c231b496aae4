// Stand-in for UnityEngine.MonoBehaviour (Unity 4 API): plain, deterministic; see README.md.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's MonoBehaviour, this stub has no CancelInvoke, so a call set up by Invoke or
    /// InvokeRepeating has no member here to cancel it by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.IsInvoking(this, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return Engine.StartCoroutine(this, methodName, value);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, null);
        }
    }
}
