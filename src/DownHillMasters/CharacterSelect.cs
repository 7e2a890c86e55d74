/*
 * Runs the character select screen: a button press turns its object name into an index, which
 * drives the animator groups, the description panel and the start button through
 * Progress_SelectCharacter. The home scene starts loading in Start with activation held back.
 * Starting the game saves the choice, blocks input, waits, fades out and only then lets that load
 * finish. ESC is rebound back and forth between opening and closing the exit popup, and a
 * first-visit tutorial popup and arrows follow the saved tutorial flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

namespace DownHillMasters
{
    public class CharacterSelect : BaseScene
    {
        UserData userData;

        /// <summary>
        /// Indexed by the character index 0 to 2 from Get_CharacterIndex, so element order must
        /// match that mapping.
        /// </summary>
        [Header("선택 가능한 캐릭터 부분")]
        [SerializeField]
        private AnimatoresHave[] selectAnimatorList;

        /// <summary>
        /// Same index order as selectAnimatorList; each entry supplies the job key, age and
        /// description text for the description panel.
        /// </summary>
        [Header("선택 가능한 캐릭터 부분")]
        [SerializeField]
        private CharacterDescriptionString[] chracterDescriptionString;

        /// <summary>
        /// Holds the enum's default until a character is picked; Progress_GameStart does nothing
        /// while this equals NONE.
        /// </summary>
        private KEY_CHARACTER_LIST selectCharacter;

        /// <summary>
        /// Turned on when the scene change begins, so no further taps reach the screen during the
        /// wait and fade.
        /// </summary>
        [SerializeField]
        private GameObject inputBlock;

        [Header("캐릭터 선택 버튼들")]
        [SerializeField]
        private CharacterInfo[] characterInfos;

        // 캐릭터 설명 부분
        [Header("캐릭터 설명 부분")]
        [SerializeField]
        private CharacterDescription characterInfo;

        // 게임 시작 버튼
        [Header("게임 시작 버튼")]
        [SerializeField]
        private UIButton gameStart;

        // 종료 팝업
        [Header("게임 종료 팝업")]
        [SerializeField]
        private GameObject exitPopup;

        // 튜토리얼 팝업 - 처음에만
        [Header("튜토리얼 팝업")]
        [SerializeField]
        private GameObject tutorialPopup;

        // 튜토리얼 게임시작 화살표
        [SerializeField]
        private GameObject tutorialGameStartArrow;

        // 튜토리얼 10 ~ 100 화살표
        [SerializeField]
        private GameObject[] tutorialCharacterArrows; 

        /// <summary>
        /// Set by the first step of Progress_LoadHomeAsync, which StartCoroutine runs at once
        /// inside Start, so it is assigned before any button can reach Progress_LoadNextScene.
        /// </summary>
        AsyncOperation homeAsync;

        /// <summary>
        /// Read once in Awake; later changes to the saved tutorial flag do not update the popup or
        /// the start arrow on this screen.
        /// </summary>
        bool selectTutorialFinish;

        // Use this for initialization
        void Awake()
        {
            TableManager.GetInstance();

            ItemDB.Set_Load();
            ItemDB.Get_Instance();

            ItemDB.Init_CharBasicDataInsert();

            userData = ItemDB.userData;
            selectTutorialFinish = userData.Check_TutoFinishedCharacterSelect();
            // The tutorial popup shows only while the character select tutorial has not been
            // finished.
            tutorialPopup.gameObject.SetActive(!selectTutorialFinish);
        }

        void Start()
        {
            // The start button begins greyed out and untouchable until a character is selected.
            Progress_GameStartButtonSetting(false);

            // ESC opens the exit popup; Button_ExitPopup and Button_ExitCancle swap this binding
            // on each use.
            InputManager.Instance().Init_ESCAction(Button_ExitPopup);

            StartCoroutine(Progress_LoadHomeAsync());
        }

        void Update()
        {
            // Number keys 1 to 6 each pass a negative value to Set_CharacterTime: -1, -10, -30,
            // -60, -120 and -3600 in turn.
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                ItemDB.Get_UserData().Set_CharacterTime(-1);
            }
            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                ItemDB.Get_UserData().Set_CharacterTime(-10);
            }
            if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                ItemDB.Get_UserData().Set_CharacterTime(-30);
            }
            if (Input.GetKeyDown(KeyCode.Alpha4))
            {
                ItemDB.Get_UserData().Set_CharacterTime(-60);
            }
            if (Input.GetKeyDown(KeyCode.Alpha5))
            {
                ItemDB.Get_UserData().Set_CharacterTime(-120);
            }
            if (Input.GetKeyDown(KeyCode.Alpha6))
            {
                ItemDB.Get_UserData().Set_CharacterTime(-3600);
            }
        }

        void Progress_SelectCharacter(int index)
        {
            // An index outside 0 to 2 leaves character as NONE, yet the array lookups below still
            // use index directly, so every array needs an element at that index.
            var character = KEY_CHARACTER_LIST.NONE;
            switch (index)
            {
                case 0:
                    character = KEY_CHARACTER_LIST.KEY_CHARACTER_STEVE;
                    break;
                case 1:
                    character = KEY_CHARACTER_LIST.KEY_CHARACTER_MARIE;
                    break;
                case 2:
                    character = KEY_CHARACTER_LIST.KEY_CHARACTER_DEVITO;
                    break;
            }

            // Tapping the character that is already selected changes nothing, so its animation is
            // not restarted; for example with MARIE selected, index 1 returns here.
            if (index == Get_CharacterIndex(selectCharacter))
                return;

            // 이전 선택하고 있었던 캐릭터 Animation 초기화
            if (Get_CharacterIndex(selectCharacter) >= 0)
                selectAnimatorList[Get_CharacterIndex(selectCharacter)].Play("return");

            // selectCharacter 변경
            selectCharacter = character;

            // 선택된 에니매이션 Ani_Start
            selectAnimatorList[index].Play("Select");

            // characterInfo Progress_Select 전달
            characterInfo.Init_CharacterDescription((int)character, chracterDescriptionString[index].Get_JobKey() ,chracterDescriptionString[index].Get_Age() , chracterDescriptionString[index].Get_Description());

            // 튜토리얼 GameStart 버튼 표시
            tutorialGameStartArrow.SetActive( !selectTutorialFinish );
            // Every per-character tutorial arrow is hidden once any character has been picked.
            for (int i = 0; i < tutorialCharacterArrows.Length; i++)
                tutorialCharacterArrows[i].SetActive(false);

            // Each new selection enables the start button.
            Progress_GameStartButtonSetting(true);
        }

        /// <summary>
        /// 게임 스타트 버튼
        /// </summary>
        void Progress_GameStartButtonSetting(bool active)
        {
            // 활성화 유무에 따른 표시하는 상태 변경
            UIButtonColor.State state = active ?
                (UIButtonColor.State.Normal) : (UIButtonColor.State.Disabled);
            // Both the drawn state and the BoxCollider are switched, so a button that looks
            // disabled also takes no touches.
            gameStart.SetState(state, true);

            // 활성화 유무에 따른 터치 유무 변경
            gameStart.GetComponent<BoxCollider>().enabled = active;
        }

        // 게임 시작
        public void Progress_GameStart()
        {
            // 캐릭터가 선택되지 않은 경우 
            if (selectCharacter == KEY_CHARACTER_LIST.NONE)
                return;

            // 선택한 캐릭터 Global저장
            GlobalDataManager.GetInstance().Set_CharacterEnum = selectCharacter;
            // The character data from ItemDB.Get_CharacterDB() is recorded as opened and the
            // per-level stat table rebuilt before the selection is stored and the scene change
            // starts.
            userData.Progress_AddOpenCharacter(ItemDB.Get_CharacterDB());
            ItemDB.Init_CharacterStatTablePerLevel();

            ItemDB.Set_SelectCharacter(selectCharacter);
            SoundMgr.Instance.PlayOneShot(SoundMgr.Instance.charSelectSound);
            Progress_ChangeScene();
        }

        public void Progress_ChangeScene()
        {
            // 입력을 받지 못하게함
            inputBlock.SetActive(true);
            // Progress_FadeOut is called by name after fadeInDuration + showDuration; renaming
            // that method breaks this call without a compile error.
            Invoke("Progress_FadeOut",
                fadeInDuration + showDuration);
        }

        public void Progress_FadeOut()
        {
            // The base FadeOut calls Progress_LoadNextScene by name when the fade ends.
            FadeOut(fadeOutDuration, "Progress_LoadNextScene");
        }

        public void Progress_LoadNextScene()
        {
            // Releases the home scene preloaded since Start, which was held at 0.9 progress until
            // now.
            homeAsync.allowSceneActivation = true;
        }

        IEnumerator Progress_LoadHomeAsync()
        {
            homeAsync = SceneManager.LoadSceneAsync(KeyEnum.GetKeyValue < KEY_SCENE_LIST >(KEY_SCENE_LIST.KEY_HOME_SCENE));
            homeAsync.allowSceneActivation = false;
            
            // With activation disabled Unity stops progress at 0.9, so this loop only waits for
            // the load and never activates the scene itself.
            while(homeAsync.progress < 0.9f)
            {
                yield return null;
            }
        }
        #region Button_Event

        /// <summary>
        /// Inverse of the switch in Progress_SelectCharacter; NONE or any other value gives -1,
        /// which is how "nothing selected" is detected there.
        /// </summary>
        public int Get_CharacterIndex(KEY_CHARACTER_LIST character)
        {
            switch (character)
            {
                case KEY_CHARACTER_LIST.KEY_CHARACTER_STEVE:
                    return 0;
                case KEY_CHARACTER_LIST.KEY_CHARACTER_MARIE:
                    return 1;
                case KEY_CHARACTER_LIST.KEY_CHARACTER_DEVITO:
                    return 2;
            }

            return -1;
        }

        public void Event_SelectCharacter(int index)
        {
            // Goes through that CharacterInfo, which acts only if the character is owned or can be
            // obtained, and then turns on its toggle and fires its button click.
            characterInfos[index].Progress_SelectCharacter();
        }

        public void Button_SelectCharacter(GameObject obj)
        {
            // The button's GameObject name must be the index digit, such as "2" for DEVITO; a
            // non-numeric name makes int.Parse throw.
            int index = int.Parse(obj.name);
            Progress_SelectCharacter(index);
        }

        public void Button_GameStart()
        {
            // While not all tutorials are finished, tutorial version 2 is stored before the game
            // starts.
            if (ItemDB.Check_TutorialFinished_All() == false)
            {
                ItemDB.Set_TutorialVersion(2);
            }

            Progress_GameStart();
        }

        public void Button_ExitPopup()
        {
            // 만약 튜토리얼이라면 작동하지 않음 - 캐릭터 선택 튜토리얼 진행중에는 뒤로가기로 넘어가지 못함
            if (ItemDB.Check_TutorialFinished_CharacterSelect() == false)
                return;

            SoundMgr.Instance.PlayOneShot(SoundMgr.Instance.clickSound);
            exitPopup.SetActive(true);
            // ESC now closes the popup instead of opening it again.
            InputManager.Instance().Init_ESCAction(Button_ExitCancle);
        }

        public void Button_ExitCancle()
        {
            SoundMgr.Instance.PlayOneShot(SoundMgr.Instance.clickSound);
            exitPopup.SetActive(false);
            // Gives ESC back its opening role.
            InputManager.Instance().Init_ESCAction(Button_ExitPopup);
        }

        public void Button_ApplicationQuitOk()
        {
            Application.Quit();
        }
        #endregion
    }

    [System.Serializable]
    public class AnimatoresHave
    {
        public string name;
        public Animator[] selectAnimators;

        /// <summary>
        /// Plays the same state on every animator of the group, for example "Select" on every
        /// animator of one character.
        /// </summary>
        public void Play( string clipName )
        {
            for( int i = 0; i < selectAnimators.Length; i++ )
            {
                selectAnimators[i].Play( clipName );
            }
        }
    }

    [System.Serializable]
    public class CharacterDescriptionString
    {
        public string sName;
        /// <summary>
        /// Localization key that CharacterDescription assigns to jobLabel.TextKey, while sAge and
        /// sDescription are shown as plain text.
        /// </summary>
        public int jobKey;
        public string sAge;
        public string sDescription;

        public string Get_Name() { return sName; }
        public int Get_JobKey() { return jobKey; }
        public string Get_Age() { return sAge; }
        public string Get_Description() { return sDescription; }

    }
}
