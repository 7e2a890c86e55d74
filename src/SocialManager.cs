/*
 * Keeps one scene-persistent object that signs the player in to Google Play Games and, separately,
 * into Firebase. Awake activates the Play Games platform so that Start's
 * Social.localUser.Authenticate goes through it, and whichever way sign-in ends, the title scene
 * is told to load the next scene. Init_Firebase turns a Play Games auth code into a Firebase
 * credential and signs in asynchronously, logging the outcome. The two sign-out methods each end
 * only their own session.
 */
using System;
using UnityEngine;


// Google GPGS 연동을 위해 추가
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.Networking;

using Firebase.Auth;


public class SocialManager : MonoBehaviour
{
    public static SocialManager Instance = null;

    public delegate void ProgressEvent();
    public event ProgressEvent signEvent;

    private Action<bool> signInCallback = null;

    private string authCode;

    void Awake()
    {
        Instance = this;

        // Survives scene loads, so Instance stays usable after the title scene has moved on.
        DontDestroyOnLoad (this.gameObject);
        
        // 앱 실행시 가장 먼저 GPGS 초기화
        Init_PlayGameService();
    }

    void Start ()
    {
        // Runs after Awake, so the platform is already activated when authentication starts.
        Progress_SignIn();
    }

    // 구글 Play Game Service 초기화
    void Init_PlayGameService()
    {
        Debug.Log("GPGS initialize start");
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        Debug.Log("GPGS initialize finish");
    }

    // 로그인 처리 담당 함수
    void Progress_SignIn()
    {
        Debug.Log("sign in check start");

        Debug.Log("sign in process start");
        // Both outcomes load the next scene, so a failed or declined sign-in does not hold the
        // game on the title screen; only the log differs.
        Social.localUser.Authenticate((bool success) => 
        {
            if (success)
            {
                Debug.Log("sign in success");

                Debug.Log("scene start");

                /// 로그인 처리 완료후 씬 이동 처리 (로그인 팝업 뜬 사이 씬이동 할 수 있기 때문)
                FindObjectOfType<TitleScene>().Progress_LoadNextScene();
            }
            else
            {
                Debug.Log("sign in fail");

                Debug.Log("scene start");

                FindObjectOfType<TitleScene>().Progress_LoadNextScene();
            }
        });
    }

    public void Progress_SignOut()
    {
        // Sign-out is skipped when no Play Games user is authenticated.
        if(PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.SignOut();
        }
    }

    // Firebase 초기화
    public void Init_Firebase(string _authCode)
    {
        Debug.Log("Init firebase instance");
        FirebaseAuth auth = FirebaseAuth.DefaultInstance;

        Debug.Log("assignment credential");
        Credential credential = PlayGamesAuthProvider.GetCredential(_authCode);

        auth.SignInWithCredentialAsync(credential)
            .ContinueWith(task => {
                // Cancel and fault only log and return, so the caller gets no signal either way.
                if (task.IsCanceled)
                {
                    Debug.LogError("SignInWithCredentialAsync was canceled.");
                    return;
                }
                if (task.IsFaulted)
                {
                    Debug.LogError("SignInWithCredentialAsync encountered an error: " + task.Exception);
                    return;
                }
                FirebaseUser newUser = task.Result; 
                
                Debug.LogFormat("User signed in successfully: {0} ({1})",
                    newUser.DisplayName, newUser.UserId);
            });

            Get_FirebaseUserId(auth);
    }

    public string Get_FirebaseUserId(FirebaseAuth auth)
    {
        // CurrentUser is null when no Firebase user is signed in, and the method then returns a
        // null ID.
        FirebaseUser user = auth.CurrentUser;
        string uID = null;

        if(user != null)
        {
            uID = user.UserId;
        }

        return uID;
    }

    public void Progress_FirebaseLogout()
    {
        FirebaseAuth.DefaultInstance.SignOut();
    }
}
