/*
 * Counts a match clock down from gameInMinutes and SecondsGame and writes it to a text label as
 * minutes:seconds. When both reach zero it stops the clock and, unless the level is already
 * completed, asks GameManager to fail the level.
 */
using UnityEngine;
using UnityEngine.UI;

public class GaneTimer : MonoBehaviour {

	public static GaneTimer ins;
	public float SecondsGame;
	public int gameInMinutes;
	public Text _timetext;
	public bool isstopTime;
	// Use this for initialization
	void Start () {
		if (ins == null) {
			ins = this;
		}
	}

	// Update is called once per frame
	void Update () {
		TimeCount ();
	}

	void TimeCount(){

		if (isstopTime == false) {
			SecondsGame -= Time.deltaTime;
		}
		if (gameInMinutes > 0 && SecondsGame < 1)
		{
			gameInMinutes--;
			// After a rollover the first frame shows 61, and later frames count down from 60.
			SecondsGame = 61;
		}

		int seconds = Mathf.FloorToInt(SecondsGame);

		if (seconds > 9) {
			_timetext.text = "0" + gameInMinutes + ":" + seconds;
		} 

		if (seconds <= 9) {
			_timetext.text = "0" + gameInMinutes + ":0" + seconds;
		} 

		if (seconds <= 9 && gameInMinutes < 1) {
			_timetext.text = "0" + gameInMinutes + ":0" + seconds;

		} 

		if (gameInMinutes == 0 && SecondsGame <1) {
			if(GameManager.ins.levelCompleted == false){
				GameManager.ins.CanLevelFail (true);
			}
			isstopTime = true;
		}
	}
}
