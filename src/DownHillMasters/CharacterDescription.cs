using UnityEngine;

namespace DownHillMasters
{
    public class CharacterDescription : MonoBehaviour
    {
        [SerializeField]
        private LocalizeLabel nameLabel;
        [SerializeField]
        private LocalizeLabel jobLabel;
        [SerializeField]
        private LocalizeLabel ageLabel;

        [SerializeField]
        private LocalizeLabel descriptionLabel;

        [SerializeField]
        private TweenPosition tweenPosition;

        /// <summary>
        /// 캐릭터 정보가 바뀔 경우 바뀌는 부분
        /// </summary>
        public void Init_CharacterDescription(int namKey, int job, string age, string description)
        {
            // nameLabel 이름 변경
            nameLabel.TextKey = namKey;
            // jobLabel 직업 변경
            jobLabel.TextKey = job;
            ageLabel.text = age;
            descriptionLabel.text = description;

            // 캐릭터 설명 다시 애니메이션 동작
            tweenPosition.ResetToBeginning();
            // Restarting from the beginning replays the slide-in every time the character changes.
            tweenPosition.PlayForward();
        }
    }

}
