/*
 * Runs one level of a scoring game. Start reads the level number from MadLevel, fills the labels
 * and shows a banner. Each frame, Update calls the Level_N method for that index, which shows
 * progress toward a fixed target. Once the target is passed, Level_N sets levelCompleted and
 * starts the success sequence. That sequence and the fail sequence each disable controls, wait
 * three seconds and show a panel. On success, 250 is added to the saved TotalScore and the level
 * is marked done, which Next needs before it loads the following level.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;
using UnityEngine;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Static handle to the first GameManager whose Start runs; later instances leave it unchanged.
	/// </summary>
	public static GameManager ins;
	
	public bool completed;
	public int levelIndex;
	
    /// <summary>
    /// Progress counters, each read by one Level_N method; nothing in this class raises them.
    /// </summary>
    [HideInInspector]
	public int CarPoints;
    [HideInInspector]
    public int StreetLightPoints;
    [HideInInspector]
    public int WallPoints;
    [HideInInspector]
    public int SignBoradsPoints;
    [HideInInspector]
    public int TreePoints;
    [HideInInspector]
    public int TrashBinPoints;
    [HideInInspector]
    public int FencePoints;
    [HideInInspector]
    public int ContainerPoints;
    [HideInInspector]
    public int BarrelsPoints;
    [HideInInspector]
    public int BoxesPoints;
    [HideInInspector]
    public int RoadBarrierPoints;
    [HideInInspector]
    public int PipeLinesPoints;
    [HideInInspector]
    public int MailPoints;
    [HideInInspector]
    public int HydrantsPoints;
    [HideInInspector]
    public int GasBottels;
    public int CivilianCounter;

	public Text _Target;
	
	public bool levelCompleted;
	
	[Header("GameObject")]
	
	public GameObject _successPanel;
	public GameObject _failPanel;
	public GameObject _pausePanel;
	public Canvas Uic;
	public int totalScore;
	public Text successscore;
	public Text failScore;
	public Text pauseScore;
	public Text successTargettext;
	public Text insStart;
	public Text levlnameSuccess;
	public Text LevlnameFail;
	public Text failTotal;
	public Text successTotal;
	
	/// <summary>
	/// Both arrays are indexed by levelIndex, so each needs an entry for every level that can be
	/// loaded, or Start throws IndexOutOfRangeException.
	/// </summary>
	public string[] _levelsInstruction;
	public int[] TotalDummy;
	
	void Start()
	{
		
		// Resets the time scale because Pause leaves it at 0, and the restart and home handlers
		// load scenes without restoring it.
		Time.timeScale= 1;
		

		if(ins == null)
		{
			ins  = this;
		}

		 // int.Parse throws if the arguments are not a plain integer. The value is zero-based, so
		 // index 0 is shown as Level 1.
		 levelIndex = int.Parse(MadLevelManager.MadLevel.arguments);
		insStart.text=_levelsInstruction[levelIndex];
		
		 levlnameSuccess.text="Level "+ (levelIndex +1);
		 LevlnameFail.text="Level "+ (levelIndex +1);


		     failTotal.text= TotalDummy[levelIndex].ToString();
		     successTotal.text= TotalDummy[levelIndex].ToString();
		ConsoliAds.Instance.ShowBanner(4);


	}
	

	void Update()
	{
		// After a Level_N method sets levelCompleted, no branch matches again, so the success
		// coroutine starts only once per level.
		if(levelIndex == 0  && levelCompleted ==false)
		{
			Level_1 ();
		}
		if (levelIndex == 1 &&  levelCompleted ==false) 
		{
			Level_2 ();
		}
		if (levelIndex == 2 &&  levelCompleted ==false)
		{
			Level_3 ();
		}
		if (levelIndex == 3 &&  levelCompleted ==false)
		{
			Level_4 ();
		}
		if (levelIndex == 4 &&  levelCompleted ==false)
		{
			Level_5 ();
		}
		if (levelIndex == 5 &&  levelCompleted ==false)
		{
			Level_6 ();
		}
		if (levelIndex == 6 &&  levelCompleted ==false)
		{
			Level_7 ();
		}
		if (levelIndex == 7 &&  levelCompleted ==false)
		{
			Level_8 ();
		}
		if (levelIndex == 8 &&  levelCompleted ==false)
		{
			Level_9 ();
		}
		if (levelIndex == 9 &&  levelCompleted ==false)
		{
			Level_10 ();
		}
		if (levelIndex == 10 &&  levelCompleted ==false)
		{
			Level_11 ();
		}
		if (levelIndex == 11 &&  levelCompleted ==false)
		{
			Level_12 ();
		}
		if (levelIndex == 12 &&  levelCompleted ==false)
		{
			Level_13 ();
		}
		if (levelIndex == 13 &&  levelCompleted ==false)
		{
			Level_14 ();
		}
		if (levelIndex == 14 &&  levelCompleted ==false)
		{
			Level_15 ();
		}
		
	}
	
	/// <summary>
	/// Passing false hides the canvas Uic and sets GaneTimer.ins.isstopTime to true; passing true
	/// reverses both.
	/// </summary>
	public void SetControll(bool yes)
	{
		Uic.enabled= yes;
		GaneTimer.ins.isstopTime=!yes;
	}
	
	
	
	/// <summary>
	/// Starts the coroutine by its string name, so the string must match the method name.
	/// </summary>
	public void CanLevelUp( bool yes)
	{
		
		if(yes)
		{
			
			StartCoroutine("Wait_Success");
			yes  =false;
		}
	
	}
	
	IEnumerator Wait_Success()
	{
		SetControll(false);
		
		// WaitForSeconds runs on scaled time, so while Time.timeScale is 0 the panel does not
		// appear.
		yield return new WaitForSeconds(3);
		_successPanel.SetActive(true);
		
		// Reads the saved total, adds 250 and stores it back; a saved 1000 makes the panel show
		// 1250, and an unset key starts from 0.
		totalScore= PlayerPrefs.GetInt("TotalScore");
		PlayerPrefs.SetInt("TotalScore", totalScore+250);
		
		totalScore= PlayerPrefs.GetInt("TotalScore");
		successscore.text= totalScore.ToString();
		// Sets completed, which WaitForAnimation checks before it loads anything.
		MarkLevelCompleted();
		
	}

	public void CanLevelFail(bool yes)
	{
		if(yes)
		{
			
			StartCoroutine("Wait_Fail");
			
			yes  =false;
		}
	
	}
	
	IEnumerator Wait_Fail()
	{
		SetControll(false);
		yield return new WaitForSeconds(3);
		_failPanel.SetActive(true);	
		// Failure shows the saved total without adding to it.
		totalScore= PlayerPrefs.GetInt("TotalScore");
		failScore.text= totalScore.ToString();
		
	}
	
	/// <summary>
	/// Later levels follow the same pattern with other counters and targets. Here, 120 car points
	/// shows "120 / 250", and once points pass 250 the label reads "250 / 250" and the level is
	/// won.
	/// </summary>
	void Level_1()
	{
		if(CarPoints <250)
		{
			_Target.text= CarPoints+ " / 250";
		}
		
		if(CarPoints >250)
		{
			_Target.text= "250 / 250";
			levelCompleted=true;
			CanLevelUp(true);
			
		}
	}
	void Level_2()
	{
		if(StreetLightPoints <150)
		{
			_Target.text= StreetLightPoints+ " / 150";
		}
		
		if(StreetLightPoints > 150)
		{
			_Target.text= "150 / 150";
			CanLevelUp(true);
			levelCompleted=true;
		}
		
		
 
	}
	
		void Level_3()
	{
		if(WallPoints <280)
		{
			_Target.text= WallPoints+ " / 280";
		}
		
		if(WallPoints > 280)
		{
			_Target.text= "280 / 280";
			CanLevelUp(true);
			levelCompleted=true;
		}
	}
		void Level_4()
	{
		if(SignBoradsPoints <180)
		{
			_Target.text= SignBoradsPoints+ " / 180";
		}
		
		if(SignBoradsPoints > 180)
		{
			_Target.text= "180 / 180";
			CanLevelUp(true);
			levelCompleted=true;
		}
	}
		void Level_5()
	{
		if(TreePoints <380)
		{
			_Target.text= TreePoints+ " / 380";
		}
		
		if(TreePoints > 380)
		{
			_Target.text= "380 / 380";
			CanLevelUp(true);
			levelCompleted=true;
		}
	}
		void Level_6()
	{
		if(TrashBinPoints <200)
		{
			_Target.text= TrashBinPoints+ " / 200";
		}
		
		if(TrashBinPoints > 200)
		{
			_Target.text= "200 / 200";
			CanLevelUp(true);
			levelCompleted=true;
		}
	}
		void Level_7()
	{
		if(FencePoints <300)
		{
			_Target.text= FencePoints+ " / 300";
		}
		
		if(FencePoints > 300)
		{
			_Target.text= "300 / 300";
			CanLevelUp(true);
			levelCompleted=true;
		}
	}
		void Level_8()
	{
		if(ContainerPoints <250)
		{
			_Target.text= ContainerPoints+ " / 250";
		}
		
		if(ContainerPoints > 250)
		{
			_Target.text= "250 / 250";
			CanLevelUp(true);
			levelCompleted=true;
		}
	}
		void Level_9()
	{
		if(BarrelsPoints <180)
		{
			_Target.text= BarrelsPoints+ " / 180";
		}
		
		if(BarrelsPoints > 180)
		{
			_Target.text= "180 / 180";
			CanLevelUp(true);
			levelCompleted=true;
		}
	}
		void Level_10()
	{
		if(BoxesPoints <160)
		{
			_Target.text= BoxesPoints+ " / 160";
		}
		
		if(BoxesPoints > 160)
		{
			_Target.text= "160 / 160";
			CanLevelUp(true);
			levelCompleted=true;
		}
	}
		void Level_11()
	{
		if(RoadBarrierPoints <260)
		{
			_Target.text= RoadBarrierPoints+ " / 260";
			// Only this level also copies the live count into the fail panel's score label.
			failScore.text=RoadBarrierPoints.ToString();
		}
		
		if(RoadBarrierPoints > 260)
		{
			_Target.text= "260 / 260";
			CanLevelUp(true);
			levelCompleted=true;
		}
	}
		void Level_12()
	{
		if(PipeLinesPoints <360)
		{
			_Target.text= PipeLinesPoints+ " / 360";
		}
		
		if(PipeLinesPoints > 360)
		{
			_Target.text= "360 / 360";
			CanLevelUp(true);
			levelCompleted=true;
		}
	}
		void Level_13()
	{
		if(MailPoints <200)
		{
			_Target.text= MailPoints+ " / 200";
		}
		
		if(MailPoints > 200)
		{
			_Target.text= "200 / 200";
			CanLevelUp(true);
			levelCompleted=true;
		}
	}
		void Level_14()
	{
		if(HydrantsPoints <290)
		{
			_Target.text= HydrantsPoints+ " / 290";
		}
		
		if(HydrantsPoints > 290)
		{
			_Target.text= "290 / 290";
			CanLevelUp(true);
			levelCompleted=true;
		}
	}
	
	
	void Level_15()
	{
		if(CivilianCounter <5)
		{
			_Target.text= CivilianCounter+ " / 5";
		}
		
		// Unlike the other levels, this target is reached at exactly 5 because the test uses >=.
		if(CivilianCounter >=5)
		{
			_Target.text= "5 / 5";
			CanLevelUp(true);
			levelCompleted=true;
		}
	}
	
	
	
	
	/// <summary>
	/// Delays the level change by 2.2 seconds through WaitForAnimation.
	/// </summary>
	public void Next()
	{
		StartCoroutine("WaitForAnimation");
	}
	
	
	/// <summary>
	/// Hides the banner, disables controls and freezes scaled time; Resume undoes all of these
	/// except the banner.
	/// </summary>
	public void Pause() {
		ConsoliAds.Instance.HideBanner();
		SetControll(false);
		_pausePanel.SetActive(true);
		Time.timeScale=0;
	}

	public void Resume() {
		SetControll(true);
		_pausePanel.SetActive(false);
		Time.timeScale=1;
	}
	
	
	public void PauseHome()
	{
		
		UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
	}
	public void PauseRestart()
	{
        // Shows an interstitial before reloading MainScene.
        ConsoliAds.Instance.HideBanner();
        ConsoliAds.Instance.ShowInterstitial(3);
		UnityEngine.SceneManagement.SceneManager.LoadScene("MainScene");
	
	}
	
	
	private void MarkLevelCompleted() {
		// Saves completion of the current level in the MadLevel profile, then sets the local flag.
		MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
		completed = true;
	}
	
	IEnumerator WaitForAnimation() {
		yield return new WaitForSeconds(2.2f);
		
		// Prefers continuing through a MadLevel extension; otherwise it loads the next level in
		// the group, and does nothing when there is none.
		if (completed) {
			if (MadLevelManager.MadLevel.hasExtension && MadLevelManager.MadLevel.CanContinue()) {
				MadLevelManager.MadLevel.Continue();
			} else if (MadLevelManager.MadLevel.HasNextInGroup(MadLevelManager.MadLevel.Type.Level)) {
				MadLevelManager.MadLevel.LoadNextInGroup(MadLevelManager.MadLevel.Type.Level);
			}
		}
	}
}
