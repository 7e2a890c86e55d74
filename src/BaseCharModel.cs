using UnityEngine;
using System.Collections.Generic;

public class BaseCharModel : MonoBehaviour
{
	Animator animator;
	public List<Animator> probAnimatorList = new List<Animator>();

	public BaseCharModel()
	{
	}

	public void SetAnimator()
	{
		animator = GetComponent<Animator>();
	}

	public void Progress_AddEquipmentPartsByItemData(string setupPath, string materialPath)
	{
		AssemblyCharacter.Process_CharacterAssembly(this.gameObject, setupPath, materialPath, 0);
	}

    public void Progress_PlayAnimation(string strAniName)
    {
        // Nothing plays until SetAnimator has been called; props are skipped too.
        if (animator == null)
            return;

        // Restarts the state on layer 0 from normalized time 0, so replaying the current animation
        // starts it over instead of being ignored.
        animator.Play(strAniName, 0, 0.0f);

        // Props are driven with the same state name so they stay in step with the body; each prop
        // animator needs a state of that name on layer 0.
        for (int i = 0; i < probAnimatorList.Count; ++i)
        {
            probAnimatorList[i].Play(strAniName, 0, 0.0f);
        }
    }

    public GameObject Progress_CharacterAttachObj(string attachPrefebName, string attachName)
    {
        GameObject resourceObj = Resources.Load(attachPrefebName) as GameObject;
        GameObject instance = GameObject.Instantiate(resourceObj);
        instance.name = attachName;

        // Parented, then zeroed in local space, so the prop sits exactly on the character root.
        instance.transform.parent = this.gameObject.transform;
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localRotation = Quaternion.Euler(Vector3.zero);

        // Only a prop with an Animator is driven by Progress_PlayAnimation.
        Animator propAnimator = instance.GetComponent<Animator>();
        if (propAnimator != null)
            probAnimatorList.Add(propAnimator);

        return instance;
    }

    /// GameObject의 하이라키 구조를 탐색하면서 해당 이름을 가진 Object를 찾아서 리턴하는 함수
    /// *Unity의 모든오브젝트의 Parent가 최종 Scene의 최상단의 Object이고, 모든 오브젝트는 최상단의 Object의 차일드이기 때문에 어떤 Object의 차일드이든 찾을수있음.
    /// Scene : SceneNotLoadedIntoMemory(A) / lServer / Canvas / Image
    /// Image를 찾는다면 리턴은 Image의 Transfomer
    Transform Get_FindChildByName(string childName, Transform root)
	{
		// Depth-first, checking the node itself before its children; returns the first match, so
		// with duplicate names the earlier branch wins.
		if (root.name == childName)
		{
			return root.transform;
		}

		foreach (Transform child in root)
		{
			Transform found = Get_FindChildByName(childName, child);

			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

}
