using UnityEngine;

/// <summary>
/// Base of the scene scripts: the fade timings, and a fade-out that calls the next step by name.
/// </summary>
public class BaseScene : MonoBehaviour
{
    public float fadeInDuration = 0.5f;
    public float showDuration = 0.5f;
    public float fadeOutDuration = 0.5f;

    public virtual void ChangeScene()
    {
    }

    public void FadeOut(float duration, string nextMethodName)
    {
        Invoke(nextMethodName, duration);
    }
}
