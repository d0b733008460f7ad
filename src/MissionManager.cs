/*
 * Tracks a ladder of 30 mission levels, each with three numbered goals, and mirrors the level and
 * each goal's progress into CachedData. Start loads the saved level and counts. UpdateMission then
 * sets each goal's target and text, and advances at once if the saved counts already meet all
 * three. Game code reports progress through SetMission. Mission1, Mission2 and Mission3 add
 * points, show a completion message and, once all three goals are met, run NextLevel, which after
 * a three second pause saves the next level and zeroes the counts. MissionList writes the current
 * goals and remaining counts into the mission screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MissionManager : MonoBehaviour{
	/// <summary>
	/// Current mission level; goals are defined for 1 to 30 only.
	/// </summary>
	[SerializeField]int _currentLevel;
	/// <summary>
	/// Progress toward each goal, kept equal to the value saved through CachedData.SetMission1, 2
	/// and 3; a goal is met when its count reaches the matching _requirment value.
	/// </summary>
	[SerializeField]public int _mission1Earned;
	[SerializeField]public int _mission2Earned;
	[SerializeField]public int _mission3Earned;
	/// <summary>
	/// Gate checked by SetMission; NextLevel clears it while a level-up is pending.
	/// </summary>
	[SerializeField]public bool _canProgress = true;
	[SerializeField]GameObject _missionMessagePanel,_levelUp;
	[SerializeField]Text _missionMessage,_missionLevel;
	[SerializeField]GameObject _list1,_list2,_list3;
	[SerializeField]Text _list1Text,_list2Text,_list3Text;
	[SerializeField]GameObject _logo1,_logo2,_logo3,_check1,_check2,_check3;

	/// <summary>
	/// Target counts per goal, set by UpdateMission. A target of 0 counts as met from the start, as
	/// with goal 3 on level 27.
	/// </summary>
	public int _requirment1,_requirment2,_requirment3;
	/// <summary>
	/// Goal texts; an empty text hides that row in MissionList.
	/// </summary>
	string _message1 = string.Empty;
	string _message2 = string.Empty;
	string _message3 = string.Empty;

	/// <summary>
	/// Unscaled seconds elapsed in NextLevel's wait, set back to 0 once the wait ends.
	/// </summary>
	float _timer;

	public static MissionManager instance;

	void Start(){
		instance = this;
		CachedData cache = CachedData.instance;
		_currentLevel = cache.MISSIONLEVEL;

		// A missing or zero saved level starts the player at level 1 and saves that.
		if(_currentLevel <= 0){
			_currentLevel = 1;
			cache.SetLevel (1);
		}

		_mission1Earned = cache.EARNEDMISSION1;
		_mission2Earned = cache.EARNEDMISSION2;
		_mission3Earned = cache.EARNEDMISSION3;
		_timer = 0;
		UpdateMission ();
	}

	/// <summary>
	/// Loads targets and texts for _currentLevel; for a level outside 1 to 30 no block matches and
	/// the previous values stay.
	/// </summary>
	void UpdateMission(){
		if(_currentLevel == 1){
			_requirment1 = 100;
			_requirment2 = 1;
			_requirment3 = 1;

			_message1 = "Bike 100 meter";
			_message2 = "Go Under a board";
			_message3 = "Perform an extreme act";
		}

		if(_currentLevel == 2){
			_requirment1 = 550;
			_requirment2 = 2;
			_requirment3 = 1;

			_message1 = "Bike 550 meter";
			_message2 = "Perform 2 extreme act";
			_message3 = "Perform tricks while on air";
		}

		if(_currentLevel == 3){
			_requirment1 = 2;
			_requirment2 = 10;
			_requirment3 = 1;

			_message1 = "Get 2 treasure chests";
			_message2 = "Lean back 10 times";
			_message3 = "Use 1 helmet";
		}

		if(_currentLevel == 4){
			_requirment1 = 5;
			_requirment2 = 5;
			_requirment3 = 1000;
			
			_message1 = "Get 5 Soda cans";
			_message2 = "Go Under 5 boards";
			_message3 = "Earn 1000 Score in one game";
		}

		if(_currentLevel == 5){
			_requirment1 = 2500;
			_requirment2 = 5;
			_requirment3 = 10;

			_message1 = "Collect 2500 Coins";
			_message2 = "Jump 5 times";
			_message3 = "Use 10 helmets";
		}

		if(_currentLevel == 6){
			_requirment1 = 1;
			_requirment2 = 5;
			_requirment3 = 2;

			_message1 = "Use 1 helmet";
			_message2 = "Pick up 5 Magnets";
			_message3 = "Use ramp to perform tricks in mid-air 2 times";
		}

		if(_currentLevel == 7){
			_requirment1 = 2;
			_requirment2 = 3000;
			_requirment3 = 1;

			_message1 = "Pick up 2 pocket stars";
			_message2 = "Earn 3000 score";
			_message3 = "Use 1 plaster";
		}

		if(_currentLevel == 8){
			_requirment1 = 5;
			_requirment2 = 40;
			_requirment3 = 1;

			_message1 = "Use ramp to perform tricks in mid-air 5 times in one game";
			_message2 = "Pickup 40 coins using magnet";
			_message3 = "Fail in first 15 seconds of game ";
		}

		if(_currentLevel == 9){
			_requirment1 = 1;
			_requirment2 = 2;
			_requirment3 = 30;

			_message1 = "Pick a soda can while wearing a helmet";
			_message2 = "Pickup 2 screws";
			_message3 = "Jump 30 times in one game";
		}

		if(_currentLevel == 10){
			_requirment1 = 5;
			_requirment2 = 12;
			_requirment3 = 2;

			_message1 = "Perform tricks while on air for 5 times";
			_message2 = "Pick up 12 power ups";
			_message3 = "Step on 2 cars";
		}

		if(_currentLevel == 11){
			_requirment1 = 10;
			_requirment2 = 10;
			_requirment3 = 500;

			_message1 = "Destroy 10 objects while boosting";
			_message2 = "Perform tricks 10 times while in the middle lane";
			_message3 = "Collect 500 coins";
		}

		if(_currentLevel == 12){
			_requirment1 = 10;
			_requirment2 = 30;
			_requirment3 = 5;

			_message1 = "Get 10 Soda cans";
			_message2 = "Go Under 30 boards";
			_message3 = "Pickup 5 magnets";
		}

		if(_currentLevel == 13){
			_requirment1 = 5;
			_requirment2 = 160;
			_requirment3 = 2;

			_message1 = "Use ramp to perform tricks in mid-air 5 times";
			_message2 = "Pickup 160 coins using magnet";
			_message3 = "Pickup 2 magnets in one game";
		}

		if(_currentLevel == 14){
			_requirment1 = 4;
			_requirment2 = 40;
			_requirment3 = 400;

			_message1 = "Pickup 4 treasure chests";
			_message2 = "Lean back 40 times in one game";
			_message3 = "Collect 400 coins in one game";
		}

		if(_currentLevel == 15){
			_requirment1 = 100000;
			_requirment2 = 10;
			_requirment3 = 10;
			
			_message1 = "Earn 100,000 score";
			_message2 = "Pick up 10 soda cans";
			_message3 = "Use ramp to perform tricks in mid-air 10 times";
		}

		if(_currentLevel == 16){
			_requirment1 = 1;
			_requirment2 = 2;
			_requirment3 = 5;
			
			_message1 = "Beat your own score";
			_message2 = "Pickup 2 pocket star in one game";
			_message3 = "Go above 5 vehicles";
		}

		if(_currentLevel == 17){
			_requirment1 = 2000;
			_requirment2 = 4000;
			_requirment3 = 15;
			
			_message1 = "Score 2000 in one game";
			_message2 = "spend 4000 coins";
			_message3 = "pickup 15 Magnets";
		}

		if(_currentLevel == 18){
			_requirment1 = 2;
			_requirment2 = 5;
			_requirment3 = 5;
			
			_message1 = "pick up 2 soda can in one game";
			_message2 = "Use ramp to perform tricks in mid-air 5 times in one game";
			_message3 = "Destroy 5 obstacles using helmet";
		}

		if(_currentLevel == 19){
			_requirment1 = 5;
			_requirment2 = 3;
			_requirment3 = 5;
			
			_message1 = "use 5 helmets";
			_message2 = "Pick 3 magnets in one game";
			_message3 = "open 5 treasure chests";
		}

		if(_currentLevel == 20){
			_requirment1 = 250000;
			_requirment2 = 40;
			_requirment3 = 25;
			
			_message1 = "Earn 250,000 score";
			_message2 = "Jump 40 times in one game";
			_message3 = "Pickup 25 powerups";
		}

		if(_currentLevel == 21){
			_requirment1 = 5;
			_requirment2 = 20;
			_requirment3 = 200;
			
			_message1 = "Use 5 ramps";
			_message2 = "Use 20 helmets";
			_message3 = "Pickup 200 coins using magnet";
		}

		if(_currentLevel == 22){
			_requirment1 = 80;
			_requirment2 = 4000;
			_requirment3 = 5;
			
			_message1 = "Go Under 80 boards";
			_message2 = "spend 4000 coins";
			_message3 = "Pick 5 magnets in one game";
		}

		if(_currentLevel == 23){
			_requirment1 = 8;
			_requirment2 = 20;
			_requirment3 = 15;
			
			_message1 = "use 8 helmets";
			_message2 = "step on 20 trucks";
			_message3 = "Pick up 15 soda cans";
		}

		if(_currentLevel == 24){
			_requirment1 = 8;
			_requirment2 = 200;
			_requirment3 = 10;
			
			_message1 = "Pickup 8 treasure chest";
			_message2 = "Lean back 200 times in the center lane";
			_message3 = "Use 10 ramps";
		}

		if(_currentLevel == 25){
			_requirment1 = 15000;
			_requirment2 = 1500;
			_requirment3 = 5;
			
			_message1 = "Collect 15000 coins";
			_message2 = "Earn 1500 Score in one game";
			_message3 = "step on 5 trucks in one game";
		}

		if(_currentLevel == 26){
			_requirment1 = 50;
			_requirment2 = 500000;
			_requirment3 = 200;
			
			_message1 = "Jump 50 times in one game";
			_message2 = "Earn 500,000 score";
			_message3 = "Pick up 200 coins while doing tricks";
		}

		if(_currentLevel == 27){
			_requirment1 = 3;
			_requirment2 = 30;
			_requirment3 = 0;
			
			_message1 = "Get 3 screws from treasure chests";
			_message2 = "Use 30 helmets";
			_message3 = string.Empty;
		}

		if(_currentLevel == 28){
			_requirment1 = 60;
			_requirment2 = 12;
			_requirment3 = 300;
			
			_message1 = "Jump 60 times in one game";
			_message2 = "use 12 helmets";
			_message3 = "Pick up 300 coins while doing tricks";
		}

		if(_currentLevel == 29){
			_requirment1 = 700;
			_requirment2 = 10;
			_requirment3 = 5;
			
			_message1 = "Collect 700 coins in one game";
			_message2 = "Roll up in mid-air 10 times";
			_message3 = "Collect 5 pocket star while doing left tricks";
		}

		if(_currentLevel == 30){
			_requirment1 = 10;
			_requirment2 = 3;
			_requirment3 = 400;
			
			_message1 = "step on 10 trucks in one game";
			_message2 = "pick up 3 soda can in one game";
			_message3 = "Pickup 400 coins using magnet";
		}

		// Covers saved counts that already meet every target: the level advances, the counts are
		// zeroed and the method recurses to load the new goals. The recursion ends because no
		// level has all three targets at 0, so zeroed counts fail this test.
		if (_mission1Earned >= _requirment1 && _mission2Earned >= _requirment2 && _mission3Earned >= _requirment3) {
			_currentLevel++;
			CachedData.instance.SetLevel(_currentLevel);
			CachedData.instance.SetMission1(0);
			CachedData.instance.SetMission2(0);
			CachedData.instance.SetMission3(0);
			_mission1Earned = 0;
			_mission2Earned = 0;
			_mission3Earned = 0;
			UpdateMission ();
		}
		// Runs with the level finally loaded, clearing partial counts of its per-game goals.
		ResetOneGameMission ();
	}

	/// <summary>
	/// Zeroes unfinished progress on the goals whose text says "in one game", so those goals must
	/// be reached within a single run; level 14, for example, clears goals 2 and 3. Goals already
	/// met keep their counts.
	/// </summary>
	public void ResetOneGameMission(){
		if (_currentLevel == 4) {
			ClearMissionProgress (3);
		}

		if (_currentLevel == 8) {
			ClearMissionProgress (1);
		}

		if (_currentLevel == 9) {
			ClearMissionProgress (3);
		}

		if (_currentLevel == 13) {
			ClearMissionProgress (3);
		}

		if (_currentLevel == 14) {
			ClearMissionProgress (2);
			ClearMissionProgress (3);
		}

		if (_currentLevel == 16) {
			ClearMissionProgress (2);
		}

		if (_currentLevel == 17) {
			ClearMissionProgress (1);
		}

		if (_currentLevel == 18) {
			ClearMissionProgress (1);
			ClearMissionProgress (2);
		}

		if (_currentLevel == 19) {
			ClearMissionProgress (2);
		}

		if (_currentLevel == 20) {
			ClearMissionProgress (2);
		}

		if (_currentLevel == 22) {
			ClearMissionProgress (3);
		}

		if (_currentLevel == 25) {
			ClearMissionProgress (2);
			ClearMissionProgress (3);
		}

		if (_currentLevel == 26) {
			ClearMissionProgress (1);
		}

		if (_currentLevel == 28) {
			ClearMissionProgress (1);
		}

		if (_currentLevel == 29) {
			ClearMissionProgress (1);
		}

		if (_currentLevel == 30) {
			ClearMissionProgress (1);
			ClearMissionProgress (2);
		}
	}
	
	/// <summary>
	/// mission picks the goal, 1 to 3; other values do nothing. The saved value is zeroed together with
	/// the field so a reload does not restore the partial count.
	/// </summary>
	void ClearMissionProgress(int mission){
		// Only an unmet goal is cleared, so a goal already ticked stays done.
		if (mission == 1 && _mission1Earned < _requirment1) {
			_mission1Earned = 0;
			CachedData.instance.SetMission1 (0);
		}

		if (mission == 2 && _mission2Earned < _requirment2) {
			_mission2Earned = 0;
			CachedData.instance.SetMission2 (0);
		}

		if (mission == 3 && _mission3Earned < _requirment3) {
			_mission3Earned = 0;
			CachedData.instance.SetMission3 (0);
		}
	}

	/// <summary>
	/// Adds point to goal number mission. The loop over 1 to 30 means a call counts only when level
	/// equals _currentLevel and lies in that range. For example, SetMission(4, 3, 250) on level 4
	/// adds 250 to goal 3, while the same call on level 5 is ignored.
	/// </summary>
	public void SetMission(int level,int mission,int point){
		if (_canProgress) {
			for (int i=1; i<31; i++) {
				if (_currentLevel == i && level == i) {
					if (mission == 1) {
						Mission1 (point, _requirment1, _message1);
					}
					if (mission == 2) {
						Mission2 (point, _requirment2, _message2);
					}
					if (mission == 3) {
						Mission3 (point, _requirment3, _message3);
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds points only while the goal is unmet, so the count can overshoot once: 90 plus 20 gives
	/// 110 against a target of 100, and later points are dropped. Mission2 and Mission3 follow the
	/// same steps for their goals.
	/// </summary>
	void Mission1(int point, int requirment, string message)
	{
		if (_mission1Earned < requirment)
		{
			_mission1Earned += point;
			// Saved at once so progress survives a restart.
			CachedData.instance.SetMission1(_mission1Earned);
			if (_mission1Earned >= requirment)
			{
				_missionMessagePanel.SetActive(true);
				_missionMessage.text = message;
			}
			// Checks all three goals after each addition; the call that completes the set starts
			// the level-up.
			if (_mission1Earned >= _requirment1 && _mission2Earned >= _requirment2 && _mission3Earned >= _requirment3)
			{
				// StartCoroutine runs NextLevel up to its first yield before returning. By then
				// _canProgress is already false, so later SetMission calls are ignored and no
				// second coroutine starts.
				StartCoroutine(NextLevel(_requirment1, _requirment2, _requirment3, _currentLevel + 1));
			}
		}
	}

	void Mission2(int point, int requirment, string message)
	{
		if (_mission2Earned < requirment)
		{
			_mission2Earned += point;
			CachedData.instance.SetMission2(_mission2Earned);
			if (_mission2Earned >= requirment)
			{
				_missionMessagePanel.SetActive(true);
				_missionMessage.text = message;
			}
			if (_mission1Earned >= _requirment1 && _mission2Earned >= _requirment2 && _mission3Earned >= _requirment3)
			{
				StartCoroutine(NextLevel(_requirment1, _requirment2, _requirment3, _currentLevel + 1));
			}
		}
	}

	void Mission3(int point, int requirment, string message)
	{
		if (_mission3Earned < requirment)
		{
			_mission3Earned += point;
			CachedData.instance.SetMission3(_mission3Earned);
			if (_mission3Earned >= requirment)
			{
				_missionMessagePanel.SetActive(true);
				_missionMessage.text = message;
			}
			if (_mission1Earned >= _requirment1 && _mission2Earned >= _requirment2 && _mission3Earned >= _requirment3) {
				StartCoroutine (NextLevel (_requirment1, _requirment2, _requirment3, _currentLevel + 1));
			}
		}
	}

	/// <summary>
	/// After the wait, moves to nextLevel, saves it, zeroes all three counts in memory and in
	/// CachedData, shows the level-up panel and loads the new goals through UpdateMission.
	/// </summary>
	IEnumerator NextLevel(int targetScore1, int targetScore2, int targetScore3, int nextLevel)
	{
		_canProgress = false;

		while (_timer < 3.0f) {
			// Unscaled time keeps the wait running even when Time.timeScale is 0.
			_timer += Time.unscaledDeltaTime;
			yield return null;
		}
		_timer = 0;
		// Rechecks against the targets captured at the start, in case the counts changed during
		// the wait.
		if (_mission1Earned >= targetScore1 && _mission2Earned >= targetScore2  && _mission3Earned >= targetScore3) {
			_currentLevel = nextLevel;
			_levelUp.SetActive (true);
			CachedData.instance.SetLevel (nextLevel);

			CachedData.instance.SetMission1 (0);
			CachedData.instance.SetMission2 (0);
			CachedData.instance.SetMission3 (0);

			_mission1Earned = 0;
			_mission2Earned = 0;
			_mission3Earned = 0;

			_canProgress = false;
			UpdateMission ();
		}
	}

	/// <summary>
	/// Fills the mission screen for the current level: one row per non-empty goal text, a check
	/// mark for each met goal, and an icon plus remaining count for the rest.
	/// </summary>
	public void MissionList(){
		int remaining = 0;
		_missionLevel.text = "Level " + _currentLevel;
		_list1.SetActive (false);
		_list2.SetActive (false);
		_list3.SetActive (false);



		// Level 27 has an empty third text, so its row stays hidden.
		if(_message1.Length > 0){
			_list1.SetActive (true);
		}
		if(_message2.Length > 0){
			_list2.SetActive (true);
		}
		if(_message3.Length > 0){
			_list3.SetActive (true);
		}

		// Plain texts go in first; the remaining counts below are appended to them.
		_list1Text.text = _message1;
		_list2Text.text = _message2;
		_list3Text.text = _message3;


        if (_mission1Earned >= _requirment1)
        {
            _check1.SetActive(true);
            _logo1.SetActive(false);
        }
        else
        {
			// For example, a target of 100 with 40 earned shows "Bike 100 meter, 60 to go". Goals
			// with a target of 1 get no count appended.
			remaining = _requirment1 - _mission1Earned;
			if(_requirment1 > 1){
				_list1Text.text = _list1Text.text + ", " + remaining + " to go";
			}
            _check1.SetActive(false);
            _logo1.SetActive(true);
        }

        if (_mission2Earned >= _requirment2)
        {
            _check2.SetActive(true);
            _logo2.SetActive(false);
        }
        else
        {
			remaining = _requirment2 - _mission2Earned;
			if(_requirment2 > 1){
				_list2Text.text = _list2Text.text + ", " + remaining + " to go";
			}
            _check2.SetActive(false);
            _logo2.SetActive(true);
        }

        if (_mission3Earned >= _requirment3)
        {
            _check3.SetActive(true);
            _logo3.SetActive(false);
        }
        else
        {
			remaining = _requirment3 - _mission3Earned;
			if(_requirment3 > 1){
				_list3Text.text = _list3Text.text + ", " + remaining + " to go";
			}
            _check3.SetActive(false);
            _logo3.SetActive(true);
        }
	}
}
