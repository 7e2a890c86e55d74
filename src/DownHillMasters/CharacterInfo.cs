using UnityEngine;

namespace DownHillMasters
{
    public class CharacterInfo : MonoBehaviour
    {
        UserData userData;

        // 캐릭터 초상화 색상 변경을 위한 UISprite
        [SerializeField]
        private UISprite[] disableColorSprite;

        // 처음 선택하는 캐릭터 아이콘 Off
        [SerializeField]
        private GameObject newInfo;
        
        // 캐릭터 레벨
        [SerializeField]
        private GameObject levelPanel;
        [SerializeField]
        private UILabel levelLabel;
        
        /// <summary>
        /// Locked portraits are drawn at half brightness.
        /// </summary>
        private UnityEngine.Color disableColor = new UnityEngine.Color(0.5f,0.5f,0.5f);
        
        // 캐릭터 보유에 따른 버튼 변경
        [SerializeField]
        private KEY_CHARACTER_LIST character = KEY_CHARACTER_LIST.KEY_CHARACTER_STEVE;

        // 캐릭터 획득시간
        [Header("다음 캐릭터를 얻을 수 있는 남은 시간")]
        [SerializeField]
        private UILabel countDownLabel;

        CharacterDB characterDB;
        // Use this for initialization
        void Start()
        {
            ItemDB.Get_Instance();
            ItemDB.Set_Load();
            // userData is read every frame in Update, so it must be assigned here before that.
            userData = ItemDB.userData;

            Init_CharacterInfo();
        }

        void Update()
        {
            // 캐릭터를 획득하지 못한 경우
            if (userData.Check_HaveCharacter(character) == false)
            {
                // 남은 캐릭터 획득 시간을 Label에 할당
                countDownLabel.text = ItemDB.Get_UserData().Get_LeftNextCharacterSelectTime();

                // 캐릭터를 획득 할 수 있는 경우
                if (userData.Check_CanGetCharacter() == true)
                {
                    Init_CanCharacterSelect();
                }
            }
        }

        public void Progress_SelectCharacter()
        {
            // 캐릭터를 보유하고 있거나 캐릭터 시간이 지난 경우 작동
            if (userData.Check_HaveCharacter(character) == true || userData.Check_CanGetCharacter() == true)
            {
                SoundMgr.Instance.PlayOneShot(SoundMgr.Instance.clickSound);

                // 토글 On
                GetComponent<UIToggle>().Set(true, true);
                // Fires the button's click handlers as if the player had tapped it.
                GetComponent<UIButton>().CallClick();
            }
        }

        #region Init_CharacterInformation

        /// <summary>
        /// 캐릭터 아이콘 정보 초기화
        /// </summary>
        void Init_CharacterInfo()
        {
            // 보유한 캐릭터가 없는 경우
            if (ItemDB.Check_UserHaveCharacter() == false)
            {
                // 캐릭터 정보 초기화
                Init_NoneHaveCharacter();
            }
            // 보유한 캐릭터가 있을 경우
            else if (ItemDB.Check_UserHaveCharacter() == true)
            {
                // 유저가 캐릭터를 소유하고 있는 경우
                if (userData.Check_HaveCharacter(character) == true)
                {
                    // 캐릭터 기본 정보 가져오기
                    characterDB = ItemDB.Get_CharacterDB(character);

                    // 캐릭터 레벨 초기화
                    Init_Level(characterDB.Get_Level() + "");

                    // 새로운 캐릭터 획득 표시 초기화
                    Init_NewIcon(characterDB.Check_BoxOpenFinish());
                }
                else // 보유하지 않은 캐릭터일 경우
                    Init_CantSelectCharacter();
            }
        }

        /// <summary>
        /// 보유중인 캐릭터가 하나도 없는 경우
        /// 유저가 맨 처음 캐릭터를 획득하는 경우
        /// </summary>
        void Init_NoneHaveCharacter()
        {
            // 새로운 캐릭터를 획득 비활성화
            Init_NewIcon(false);

            // 레벨이 다른 인항일 경우
            Init_Level(Get_LevelString(1));
        }

        /// <summary>
        /// 획득하지 않음 캐릭터
        /// </summary>
        void Init_CantSelectCharacter()
        {
            // 새로운 캐릭터를 획득을 비활성화
            Init_NewIcon(false);

            // 레벨을 표시하지 못하게 함
            Init_Level("-1");

            // 콜라이더 비활성화 
            GetComponent<BoxCollider>().enabled = false;

            // 초상화 어둡게 변경
            Progress_PortraitSetting(false);

            // 획득 가능한 시간 Label 활성화
            countDownLabel.gameObject.SetActive(true);

        }

        /// <summary>
        /// 캐릭터를 획득 할 수 있는 경우
        /// </summary>
        void Init_CanCharacterSelect()
        {
            // 새로운 캐릭터를 획득을 비활성화
            Init_NewIcon(false);

            // 레벨을 표시하지 못하게 함
            Init_Level("-1");

            // 콜라이더 활성화 
            GetComponent<BoxCollider>().enabled = true;

            // 초상화 밝게 변경
            Progress_PortraitSetting(true);

            // 획득 가능한 시간 Label 비활성화
            countDownLabel.gameObject.SetActive(false);
        }

        /// <summary>
        /// 새로운 캐릭터를 획득 하였음을 표시 해주는 아이콘 켜고 끄기
        /// </summary>
        void Init_NewIcon(bool active)
        {
            newInfo.SetActive(active);
        }

        /// <summary>
        /// 캐릭터 레벨 표시
        /// </summary>
        void Init_Level(string level)
        {
            // "-1" hides the level panel but the label text is still set, so it reads "LV.-1"
            // behind the hidden panel.
            if (level == "-1")
            {
                levelPanel.SetActive(false);
            }

            levelLabel.text = string.Format("LV.{0}", level);
        }

        /// <summary>
        /// 캐릭터 초상화 설정
        /// </summary>
        void Progress_PortraitSetting(bool active)
        {
            // 선택 불가능 할 경우
            if (active == false)
            {
                for (int i = 0; i < disableColorSprite.Length; i++)
                {
                    disableColorSprite[i].color = disableColor;
                }
            }
            else
            {
                for (int i = 0; i < disableColorSprite.Length; i++)
                {
                    disableColorSprite[i].color = UnityEngine.Color.white;
                }
            }
        }

        #endregion

        string Get_LevelString(int level)
        {
            // Pads a single digit to two, so 1 becomes "01" and 12 stays "12".
            if( level.ToString().Length == 1)
                return "0" + level.ToString();
            
            return level.ToString();
        }
    }
}
