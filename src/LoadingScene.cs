/*
 * Loads the solo or ghost play scene additively, chosen by TableManager's play mode, and once it
 * has fully loaded waits fadeInDuration plus showDuration, fades out and makes that scene the
 * active one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingScene : BaseScene {
    string s_NextSceneName;

    void Awake(){
        if( TableManager.GetInstance().Get_PlayMode() == PLAY_MODE.PLAY_SOLO_MODE )
            s_NextSceneName = KeyEnum.GetKeyValue<KEY_SCENE_LIST>( KEY_SCENE_LIST.KEY_SOLO_PLAY_SCENE );
        else
            s_NextSceneName = KeyEnum.GetKeyValue<KEY_SCENE_LIST>( KEY_SCENE_LIST.KEY_GHOST_PLAY_SCENE ); 

        StartCoroutine(AsyncNextScene());
    }

    //----------------------------------------------------------------------
    public override void ChangeScene() {

        // Calls the method named by KEY_FADE_OUT on this object after that delay.
        Invoke (KeyEnum.GetKeyValue<KEY_METHOD_LIST>(KEY_METHOD_LIST.KEY_FADE_OUT),
            fadeInDuration + showDuration);

    }

    void Update() {
    }


    //----------------------------------------------------------------------
    public void FadeOut() {

        FadeOut(fadeOutDuration
            ,KeyEnum.GetKeyValue<KEY_METHOD_LIST>( KEY_METHOD_LIST.KEY_LOAD_NEXT_SCENE));
    }

    public void LoadNextScene() {

        Scene scene = SceneManager.GetSceneByName ( s_NextSceneName );
        // If the scene is not loaded yet, nothing changes and the name is kept.
        if ( scene.IsValid () ) {
            SceneManager.SetActiveScene( scene );
            s_NextSceneName = null;
        }
    }


    //----------------------------------------------------------------------
    IEnumerator AsyncNextScene() {

        AsyncOperation _async = SceneManager.LoadSceneAsync( s_NextSceneName, LoadSceneMode.Additive );
        // Activation is allowed so isDone can become true; ChangeScene starts only after that.
        _async.allowSceneActivation = true; 

        while (!_async.isDone) {
            yield return null;
        }

        ChangeScene ();
    }
}
