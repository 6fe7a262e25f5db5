using UnityEngine;
using System.Collections;

/// <summary>
/// Vehicle picker. Each entry in CarSelectionCamra is one vehicle view, and only the view at
/// CurrentcarIndex is expected to be active.
/// </summary>
public class CarSelectionScript : MonoBehaviour {
	//charcter views for carselection
	public GameObject[] CarSelectionCamra;
	//initial plane with index 0
	private int CurrentcarIndex;
	//loading screen image
	public GameObject Loading_image;
	public GameObject ObjectiveDialogue;
	//check where the message dialogue should be shown
	public GameObject MainCanves;
	//premimum plane
	public GameObject Btn1;
	//premium plane
	public GameObject Btn2;

	public GameObject Dailouge;
	//diaog of carotourus
	public GameObject Dialouge2;

	public GameObject LockDialogues_Btn;
//initial values
	void Start () 
	{
		// The script never activates view 0 itself, so the scene must start with only that view
		// active.
		CurrentcarIndex = 0;
		//if the unlocking key matchs the required corrosponding values then the respective plane will be open to play
		if(PlayerPrefs.GetInt("unlocking_no_pref") >= 3)
		{
			// A progress value of 3 or more writes a persistent unlock, so the vehicle stays
			// unlocked even if the progress value later drops.
			PlayerPrefs.SetString ("lion_black", "unlocked");
			PlayerPrefs.Save();
			Btn1.SetActive(false);

		}
	
	}

	#region car switching
	//oncliking on next button
	public void SwitchCar()
	{	
		CurrentcarIndex++;
		//switchhes every camera as long as it in the planes len
		if(CurrentcarIndex < CarSelectionCamra.Length)
		{
			CarSelectionCamra[CurrentcarIndex].SetActive(true);
			CarSelectionCamra[CurrentcarIndex-1].SetActive(false);
			Dailouge.SetActive(false);
			Dialouge2.SetActive(false);
			Lock_Btn_State();
		}
		else
		{
			// Moving past the last view wraps to 0. Every view is switched off first, so exactly
			// one ends up active.
			for(int i=0;i<CarSelectionCamra.Length;i++)
			{
					CarSelectionCamra[i].SetActive(false);
			}
			CurrentcarIndex = 0;
			CarSelectionCamra[CurrentcarIndex].SetActive(true);
			Dailouge.SetActive(false);
			Dialouge2.SetActive(false);
			Lock_Btn_State();
		}

		Debug.Log("naaaaaa" + CarSelectionCamra[CurrentcarIndex].name);
	
	}
	//this is used to switch backward the cameras
	public void ReversSwitchCar()
	{
		// Moving backward stops at 0 and does not wrap.
		if(CurrentcarIndex > 0)
		{
		CurrentcarIndex--;
		CarSelectionCamra[CurrentcarIndex].SetActive(true);
		CarSelectionCamra[CurrentcarIndex+1].SetActive(false);
			Debug.Log("jhghjk" + CurrentcarIndex);
			Dailouge.SetActive(false);
			Dialouge2.SetActive(false);
			Lock_Btn_State();
		}
	}
	//setting our locked planes
public void Lock_Btn_State()
{
	// The lock button is tied to the view's GameObject name, while Next_Car_Selection checks index
	// 1. Renaming or reordering the views separates the two.
	if(CarSelectionCamra[CurrentcarIndex].name.Equals("LionBlack") && PlayerPrefs.GetString("lion_black") !="unlocked")
	{
		LockDialogues_Btn.SetActive(true);
	}
	else
	{
		LockDialogues_Btn.SetActive(false);
	}
}
	#endregion 

#region button
	/// <summary>
	/// Only indices 0 and 1 can start a level. Index 1 starts only once "lion_black" is unlocked.
	/// </summary>
	public void Next_Car_Selection()
	{
			if(CurrentcarIndex == 0)
			{
			PlayerPrefs.SetInt("SelectedCArs",CurrentcarIndex);
			PlayerPrefs.Save();
						Loading_image.SetActive(true);
				MainCanves.SetActive(false);

				StartCoroutine(Delay_ForAd());

		}
		else if(CurrentcarIndex == 1)
			{
				if(PlayerPrefs.GetString("lion_black").Equals ("unlocked"))
				{
				PlayerPrefs.SetInt("SelectedCArs",CurrentcarIndex);
				PlayerPrefs.Save();
						MainCanves.SetActive(false);
						Loading_image.SetActive(true);
						
						StartCoroutine(Delay_ForAd());
					}
					else
					{
			Dailouge.SetActive(true);
					}
			}
		
		// Written on every call, whatever the index or lock state, unlike "SelectedCArs".
		PlayerPrefs.SetInt("SelectedLion",CurrentcarIndex);
		PlayerPrefs.Save();

	}

	IEnumerator Delay_ForAd()
	{
		// The short wait lets the loading image render before the interstitial and the level load.
		yield return new WaitForSeconds(0.4f);
		AdNetwork.Show_Interstitials_Iron_nd_AdMob ();
		
		Application.LoadLevel("Levels 1");
	}
	
	
	public void Goes_Free_Mode()
	{
		Application.LoadLevel("FreeMode");
		Loading_image.SetActive (true);
	}
	
	public void Goes_Career_Mode()
	{
		Application.LoadLevel("SceneChooseScreen");
		Loading_image.SetActive (true);
	}

//oncliking of these buttons check them whether it should be unlocked or opened for dialogue
	public void LockDialogue_Btn()
	{

		// This check reads "Comp_Lock", a different key from the "lion_black" unlock used
		// elsewhere.
		if(CurrentcarIndex == 1) //second carose 0-index
		{
			if(PlayerPrefs.GetString("Comp_Lock").Equals("Comp_Azad"))
			{
				
			}
			else
			{
				Dailouge.SetActive(true);
			}
			
		}

	    if(CurrentcarIndex == 2) //third carose 0-index
		{
			if(PlayerPrefs.GetString("Carotourus_Lock").Equals("carotourus_azad"))
			{
				
			}
			else
			{
				Dialouge2.SetActive(true);
			}

	  }
   
}
	//openes dialogue when locked
	public void Cancel_Btn()
	{
		Dailouge.SetActive(true);
		Dialouge2.SetActive(true);
	}
	//goes back
	public void backebtn()
	{
		Application.LoadLevel("MainMenu");		
	}


	#endregion
}
