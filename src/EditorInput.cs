using UnityEngine;
using DHTutorial;

public class EditorInput : MonoBehaviour
{
	PlayUIManager playScene;

	void Awake()
    {
		 gameObject.SetActive(true);
    }

	private void Start()
    {
		// Taken in Start rather than Awake so the manager instance exists by then.
		playScene = PlayUIManager.Instance;
    }
	
	private void Update()
    {
		// The tutorial check has an empty body, so keys act the same in every mode.
		if(DownHillRider.Instance.Check_GameMode(RIDING_GAME_MODE.TUTORIAL))
        {
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // All keys go to player UI 0 only.
            playScene.Get_PlayerUI(0).LeftBtnPress();
        }
        else if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            playScene.Get_PlayerUI(0).LeftBtnRelease();
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            playScene.Get_PlayerUI(0).RightBtnPress();
        }
        else if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            playScene.Get_PlayerUI(0).RightBtnRelease();
        }

        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            playScene.Get_PlayerUI(0).BrakeBtnPress();
        }
        else if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            playScene.Get_PlayerUI(0).BrakeBtnRelease();
        }

		// Boost
        if (Input.GetKey(KeyCode.UpArrow))
        {
        	playScene.Get_PlayerUI(0).BoostBtnPress();
        } 

		// Jump
        if (Input.GetKeyDown(KeyCode.LeftControl))
        {
        	playScene.Get_PlayerUI(0).JumpBtnPress();
        } 
        else if (Input.GetKeyUp(KeyCode.LeftControl))
        {
        	playScene.Get_PlayerUI(0).JumpBtnRelease();
        }  
    }
}
