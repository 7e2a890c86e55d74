/*
 * Locks the home screen, then two frames later disables the street buttons and shows the tutorial
 * arrow on the button of type arrowBtType.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Tutorial
{
	public class HomeSceneStreet06 : MonoBehaviour
	{
		public HOME_BT_TYPE arrowBtType;

		void Start()
		{
			HomeScene.Instance.ScreenLock = true;

			StartCoroutine(Progress_ButtonActive());
		}

		IEnumerator Progress_ButtonActive()
		{
			yield return null;
			yield return null;
			HomeScene.Instance.Progress_HomeTutoStreetButtonDisable();
			HomeScene.Instance.Progress_StreetButtonArrowActive(arrowBtType);
		}
	}
}
