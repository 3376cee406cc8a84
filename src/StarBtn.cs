/*
 * Star rating row. Awake finds the children named star1 to star5. RefreshBtns switches off the
 * first child of every star, then switches on the first child of the first level stars; level 3
 * lights star1 to star3.
 */
using UnityEngine;

public class StarBtn : MonoBehaviour {

	private GameObject star1;
	private GameObject star2;
	private GameObject star3;
	private GameObject star4;
	private GameObject star5;

	private System.Collections.Generic.List<GameObject> starsArr = new System.Collections.Generic.List<GameObject>();

	void Awake () 
	{
		star1 = transform.FindChild("star1").gameObject;
		star2 = transform.FindChild("star2").gameObject;
		star3 = transform.FindChild("star3").gameObject;
		star4 = transform.FindChild("star4").gameObject;
		star5 = transform.FindChild("star5").gameObject;

		starsArr.Add(star1);
		starsArr.Add(star2);
		starsArr.Add(star3);
		starsArr.Add(star4);
		starsArr.Add(star5);
	}

	public void RefreshBtns(int level)
	{
		star1.transform.GetChild(0).gameObject.SetActive(false);
		star2.transform.GetChild(0).gameObject.SetActive(false);
		star3.transform.GetChild(0).gameObject.SetActive(false);
		star4.transform.GetChild(0).gameObject.SetActive(false);
		star5.transform.GetChild(0).gameObject.SetActive(false);

		// A level of 0 or below leaves every star off. A level above 5 runs past starsArr and
		// throws.
		for(int i = 0; i < level; i ++)
			starsArr[i].transform.GetChild(0).gameObject.SetActive(true);

	}
}
