/*
 * Exposes the static user ID that the save helper prefixes to storage keys.
 */
using UnityEngine;
using RHUtil.IO;

namespace Melmemex.Maincore.Helpers
{
    public class RH_UserInfo : MonoBehaviour
    {
        public static string UserID
        {
            get
            {
                return "TEST";
            }
        }
    }
}
