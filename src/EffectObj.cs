using UnityEngine;

/// <summary>
/// A fired effect, removed by DeadSelf.
/// </summary>
public class EffectObj : MonoBehaviour
{
    public void DeadSelf()
    {
        Destroy(gameObject);
    }
}
