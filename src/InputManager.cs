using System;
using UnityEngine;

/// <summary>
/// The one input object: ESC runs the action last given to Init_ESCAction.
/// </summary>
public class InputManager : MonoBehaviour
{
    static InputManager instance;

    Action escAction;

    public static InputManager Instance()
    {
        if (instance == null)
        {
            GameObject inputObj = new GameObject("InputManager");
            instance = inputObj.AddComponent<InputManager>();
            DontDestroyOnLoad(inputObj);
        }
        return instance;
    }

    public void Init_ESCAction(Action action)
    {
        escAction = action;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && escAction != null)
        {
            escAction();
        }
    }
}
