// The start: plays the engine's part for the title scene. It builds the scene's objects as the
// engine would load them, runs frames, taps the screen once the title asks for it, and prints what
// the game does until the next scene has loaded.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    static TitleScene titleScene;
    static UILabel loadingLabel;

    public static int Main()
    {
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("[host] scene loaded: " + scene.name + " (" + mode + ")");
        SceneManager.RegisterSceneBuilder("Title", Build_TitleScene);
        SceneManager.LoadScene("Title");

        string lastLabel = null;
        bool tapped = false;
        for (int frame = 0; frame < 600; frame++)
        {
            Engine.Step();
            if (titleScene == null)
            {
                break;
            }
            if (loadingLabel.text != lastLabel)
            {
                lastLabel = loadingLabel.text;
                Console.WriteLine("[host] loading label: " + lastLabel);
            }
            if (!tapped && lastLabel == "Tap Screen")
            {
                Console.WriteLine("[host] tap (Button_LoadNextScene)");
                titleScene.Button_LoadNextScene();
                tapped = true;
            }
        }
        Engine.Step();

        Console.WriteLine("[host] active scene: " + SceneManager.GetActiveScene().name);
        string savePath = ItemDB.Get_SavePath();
        if (titleScene != null || !File.Exists(savePath) || new FileInfo(savePath).Length == 0)
        {
            Console.WriteLine("[host] the title did not hand over to the next scene");
            return 1;
        }
        Console.WriteLine("[host] save written: " + savePath + " (" + new FileInfo(savePath).Length + " bytes)");
        return 0;
    }

    /// <summary>
    /// The title scene's objects: the sign-in manager, and the title wired to its loading bar,
    /// loading label and exit panel.
    /// </summary>
    static void Build_TitleScene()
    {
        new GameObject("SocialManager").AddComponent<SocialManager>();

        GameObject titleObj = new GameObject("TitleScene");
        titleObj.SetActive(false);
        titleScene = titleObj.AddComponent<TitleScene>();

        UISlider loadingBar = new GameObject("LoadingBar").AddComponent<UISlider>();
        GameObject labelObj = new GameObject("LoadingLabel");
        loadingLabel = labelObj.AddComponent<UILabel>();
        labelObj.AddComponent<TweenAlpha>();
        GameObject exitPanel = new GameObject("ExitPanel");
        exitPanel.SetActive(false);

        Set_Field(titleScene, "loadingBar", loadingBar);
        Set_Field(titleScene, "loadingLabel", loadingLabel);
        titleScene.exitObj = exitPanel;
        titleObj.SetActive(true);
    }

    static void Set_Field(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
