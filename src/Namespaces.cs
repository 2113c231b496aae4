/*
 * Namespaces that the scripts' usings name but that hold none of the game's types. Declared
 * empty so the usings resolve.
 */

// RH_AssetBundleHelper, RH_MainFlowMaster
namespace Melmemex.Character
{
}

// RH_MainFlowMaster
namespace Melmemex.RHP2.Interfaces
{
}

// RH_Util
namespace RHResource.Util
{
}

// RHGameSave
namespace PrineTro.Util
{
}

// RH_SocialGameService
namespace PrineTro.IAP
{
}

// RHGameSave
namespace RhDevelopersCollaboration.AssetBundle
{
}

namespace RhDevelopersCollaboration.Json
{
}

namespace RhDevelopersCollaboration.Util.UnityEngine
{
}
