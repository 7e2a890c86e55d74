/*
 * Maps the arrow keys and left Control onto the first player's on-screen button handlers, so the
 * keyboard drives the same press and release calls as the touch buttons. Start caches the
 * PlayUIManager singleton, and Update polls the keys every frame.
 */
using UnityEngine;
using DHTutorial;

public class EditorInput : MonoBehaviour
{
	PlayUIManager playUIManager;

	void Awake()
    {
		 gameObject.SetActive(true);
    }

	private void Start()
    {
		playUIManager = PlayUIManager.Instance;
    }
	
	private void Update()
    {
		if(DownHillRider.Instance.Check_GameMode(RIDING_GAME_MODE.TUTORIAL))
        {
        }
        // Press fires only on the frame the key goes down and release only on the frame it comes
        // up, so each call happens once per key stroke.
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            playUIManager.Get_PlayerUI(0).LeftBtnPress();
        }
        else if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            playUIManager.Get_PlayerUI(0).LeftBtnRelease();
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            playUIManager.Get_PlayerUI(0).RightBtnPress();
        }
        else if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            playUIManager.Get_PlayerUI(0).RightBtnRelease();
        }

        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            playUIManager.Get_PlayerUI(0).BrakeBtnPress();
        }
        else if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            playUIManager.Get_PlayerUI(0).BrakeBtnRelease();
        }

		// Boost
        if (Input.GetKey(KeyCode.UpArrow))
        {
        	playUIManager.Get_PlayerUI(0).BoostBtnPress();
        } 

		// Jump
        if (Input.GetKeyDown(KeyCode.LeftControl))
        {
        	playUIManager.Get_PlayerUI(0).JumpBtnPress();
        } 
        else if (Input.GetKeyUp(KeyCode.LeftControl))
        {
        	playUIManager.Get_PlayerUI(0).JumpBtnRelease();
        }  
    }
}
