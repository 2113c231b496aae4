/*
 * Declares a MonoBehaviour that has no fields or methods of its own.
 */
using UnityEngine;


using Melmemex.Purchase;

using JsonFx.Json;

namespace Melmemex.Network
{
    public class RH_GoogleIABManager : MonoBehaviour
    {
    }
}
