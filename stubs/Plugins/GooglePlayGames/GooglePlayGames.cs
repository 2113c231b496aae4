// Stand-in for the Google Play Games plug-in: the scripts only name its namespaces; sign-in goes through UnityEngine.Social.
namespace GooglePlayGames
{
}

namespace GooglePlayGames.BasicApi
{
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
}
