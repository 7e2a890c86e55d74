// Stand-in for the Racing Game Starter Kit (RGSK): OpponentControl is only a field type in the game.
namespace RGSK;

public class OpponentControl : UnityEngine.MonoBehaviour
{
}
