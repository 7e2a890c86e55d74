// Stand-in for namespaces the scripts import but use nothing from (UnityEngine.Networking, GooglePlayGames.BasicApi, DG.Tweening).
// An empty namespace declaration is enough for `using X;` to compile, so these stay empty.
namespace UnityEngine.Networking
{
}

namespace GooglePlayGames.BasicApi
{
}

namespace DG.Tweening
{
}
